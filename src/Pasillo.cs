/*
 * Corridor zone that loads the shared corridor limits once. It sets a Ficticia child to check a
 * minimum width, a maximum depth taken from the corridor's length limit, and obstacles. Drawing,
 * the level and the gizmo are delegated to that child; with no child found, the window returns
 * false and the level is Nula.
 */
using System;

using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
[ExecuteInEditMode]
public class Pasillo : Zona
{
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

        // The child is re-fetched on each load, so a replaced child is configured again.
        ficticia = this.GetComponentInChildren<Ficticia>();

        if(ficticia != null)
        {
            ficticia.checkAnchoMin = true;
            ficticia.anchoMin = xml.anchoMin;
            ficticia.checkProfundidadMax = true;
            // The corridor's length limit is applied as a maximum depth, whereas CambioSentido
            // sets minimums on both width and depth.
            ficticia.profundidadMax = xml.largoMax;
            ficticia.checkObstaculos = true;
        }
        
    }

    public override String getNombre()
    {
        return "Pasillo";
	}

	public override bool tieneVentanaAccesibilidad()
    {
        return true;
    }
    
    public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
	{
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);
        if(ficticia != null)
        {
            return ficticia.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);
        }

        return false;
	}
    
    public override ACCESIBILIDAD checkAccesibilidad()
	{
        base.checkAccesibilidad();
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
