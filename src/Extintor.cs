/*
 * Fire extinguisher rated by its height above the floor. It is Total when the height from
 * EntidadUtil lies within the general universal range from generalXML, inclusive at both ends, and
 * Nula otherwise. The window shows that height with pass or fail styling, followed by the allowed
 * range.
 */
using System;

using UnityEngine;
using SimuldivGUI;
using SimuldivCommon;

[AddComponentMenu("")]
public class Extintor : Entidad
{
    public override String getNombre()
    {
        return "Extintor";
    }

    public override bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        float altura = EntidadUtil.calcularAlturaObjeto(this.gameObject, typeof(Suelo));
        GUIBuilder.createAccesField("Altura:", altura, (altura >= generalXML.alturaUniversalMin && altura <= generalXML.alturaUniversalMax), ventanaSize.width);
        GUIBuilder.createInfoField("(Altura mínima " + MetricsUtil.getUnit(generalXML.alturaUniversalMin) + ", máxima " + MetricsUtil.getUnit(generalXML.alturaUniversalMax) + ")", ventanaSize.width);
        
        return true;
    }

    public override ACCESIBILIDAD checkAccesibilidad()
    {
        base.checkAccesibilidad();
        float altura = EntidadUtil.calcularAlturaObjeto(this.gameObject, typeof(Suelo));
        // These comparisons are strict, so a height exactly equal to either limit still passes,
        // matching the window's >= and <= test.
        if(altura < generalXML.alturaUniversalMin || altura > generalXML.alturaUniversalMax)
        {
            return ACCESIBILIDAD.Nula;
        }
        return ACCESIBILIDAD.Total;
    }
}
