/*
 * Models a turn-around area in a corridor. It loads the shared corridor limits once, then sets a
 * Ficticia child to require a width and a depth of at least the turning diameter, with obstacle
 * checking on. Window drawing, the accessibility level and the gizmo are all delegated to that
 * child, so a missing child gives a false window result and a Nula level.
 */
using System;

using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
public class CambioSentido : Zona
{
    /// <summary>
    /// This field is static, so the limits are parsed once and shared by every CambioSentido
    /// instance; Pasillo keeps its own separate static copy.
    /// </summary>
    private static PasilloXML xml;
    private Ficticia ficticia;

    public override void cargaNormativa()
    {
        base.cargaNormativa();
        if(xml == null)
        {
            xml = new PasilloXML();
            xml.loadXML();
        }

        // cargaNormativa must run before drawing or checking, because until then ficticia stays
        // null and the zone reports Nula.
        ficticia = this.GetComponentInChildren<Ficticia>();

        if(ficticia != null)
        {
            ficticia.checkAnchoMin = true;
            ficticia.anchoMin = xml.cambioSentidoDiametroMin;
            ficticia.checkProfundidadMin = true;
            ficticia.profundidadMin = xml.cambioSentidoDiametroMin;
            ficticia.checkObstaculos = true;
        }
        
    }

    public override String getNombre()
    {
        return "Cambio de Sentido";
	}

	public override bool tieneVentanaAccesibilidad()
    {
        return true;
    }
    
    public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
	{
        if(ficticia != null)
        {
            return ficticia.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);
        }

        return false;
	}
    
    public override ACCESIBILIDAD checkAccesibilidad()
	{
        if(ficticia != null)
        {
            return ficticia.checkAccesibilidad();
        }

        return ACCESIBILIDAD.Nula;
	}
    
    public override void OnDrawGizmos()
    {
        if (!SimuldivPrefs.isOcultarZonas())
        {
            EntidadUtil.dibujaCajaAccesibilidad(ficticia);
        }
    }
}
