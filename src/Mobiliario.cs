/*
 * Base class for furniture rated by the measured height of an element above the floor, with limits
 * that depend on the selected user profile. cargaNormativa loads the furniture limits once and
 * picks the element to measure. The window and the check then read the same profile and apply the
 * same inclusive range. MovilidadReducida and TallaBaja each have their own limits, and any other
 * profile is Total.
 */
using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;



[AddComponentMenu("")]
public class Mobiliario : Entidad
{
    /// <summary>
    /// This field is static, so the limits are loaded by the first instance and shared by all
    /// furniture subclasses.
    /// </summary>
    private static MobiliarioXML xml;
    /// <summary>
    /// Holds the object whose height is measured; if left empty in the inspector, cargaNormativa
    /// fills it in.
    /// </summary>
    public GameObject elementoAccesible;

    public override void cargaNormativa()
    {
        base.cargaNormativa();
        if (xml == null)
        {
            xml = new MobiliarioXML();
            xml.loadXML();
        }

        if(elementoAccesible == null)
        {
            // Falls back to the GameObject of the largest mesh returned by MeshUtil.
            // cargaNormativa therefore has to run before any height is measured.
            this.elementoAccesible = MeshUtil.getBiggestMesh(this.gameObject).gameObject;
        }
    }

    public override string getNombre()
    {
        return "Mobiliario";
    }

    public override bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();

        if (perfil == PERFILES.MovilidadReducida)
        {
            float altura = EntidadUtil.calcularAlturaObjeto(this.elementoAccesible, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Superior);
            GUIBuilder.createAccesField("Altura:", altura, (altura >= xml.alturaMinMR && altura <= xml.alturaMaxMR), ventanaSize.width);
            GUIBuilder.createInfoField("(altura mínima " + MetricsUtil.getUnit(xml.alturaMinMR) + ", máxima " + MetricsUtil.getUnit(xml.alturaMaxMR) + ")", ventanaSize.width);
        }
        else if (perfil == PERFILES.TallaBaja)
        {
            float altura = EntidadUtil.calcularAlturaObjeto(this.elementoAccesible, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Superior);
            GUIBuilder.createAccesField("Altura:", altura, (altura >= xml.alturaMinTB && altura <= xml.alturaMaxTB), ventanaSize.width);
            GUIBuilder.createInfoField("(altura mínima " + MetricsUtil.getUnit(xml.alturaMinTB) + ", máxima " + MetricsUtil.getUnit(xml.alturaMaxTB) + ")", ventanaSize.width);
        }
        else
        {
            GUIBuilder.createLabel("Este mueble no tiene restricciones de accesibilidad para el perfil seleccionado.", ventanaSize.width);
        }
        return true;
    }
    
    public override ACCESIBILIDAD checkAccesibilidad()
    {
        base.checkAccesibilidad();
        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();

        if (perfil == PERFILES.MovilidadReducida)
        {
            float altura = EntidadUtil.calcularAlturaObjeto(this.elementoAccesible, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Superior);
            // Values on the limits pass. For example, with limits 0.70 and 0.80, a height of 0.80
            // stays Total and one of 0.81 returns Nula.
            if (altura < xml.alturaMinMR || altura > xml.alturaMaxMR)
            {
                return ACCESIBILIDAD.Nula;
            }
        }
        else if (perfil == PERFILES.TallaBaja)
        {
            float altura = EntidadUtil.calcularAlturaObjeto(this.elementoAccesible, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Superior);
            if (altura < xml.alturaMinTB || altura > xml.alturaMaxTB)
            {
                return ACCESIBILIDAD.Nula;
            }
        }
        return ACCESIBILIDAD.Total;
    }
}
