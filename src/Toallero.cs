/*
 * Checks that a towel rail's top edge, measured above Suelo objects only, does not exceed
 * xml.alturaMax, both in the window and in checkAccesibilidad. The rule set is static, so every
 * instance shares one copy. That copy is loaded by the first cargaNormativa call, which must come
 * before any drawing or checking.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[AddComponentMenu("")]
public class Toallero : Entidad
{
    private static ToalleroXML xml;

    public Toallero()
    {
    }

    public override void cargaNormativa()
    {
        base.cargaNormativa();
        if (xml == null)
        {
            xml = new ToalleroXML();
            xml.loadXML();
        }
    }

    public override String getNombre()
    {
        return "Toallero";
    }

    override public bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    override public bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        // The window ignores noScroll and opens no scroll view of its own.
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        float altura = EntidadUtil.calcularAlturaObjeto(this.gameObject, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Superior);
        GUIBuilder.createAccesField("Altura:", altura, (altura <= xml.alturaMax), ventanaSize.width);
        GUIBuilder.createInfoField("(Altura Máxima " + MetricsUtil.getUnitValue(xml.alturaMax) + " " + MetricsUtil.getUnitName(xml.alturaMax) + ")", ventanaSize.width);

        return true;
    }

    public override ACCESIBILIDAD checkAccesibilidad()
    {
        base.checkAccesibilidad();
        float altura = EntidadUtil.calcularAlturaObjeto(this.gameObject, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Superior);
        // A top height exactly at alturaMax passes, and the result is only ever Nula or Total.
        if (altura > xml.alturaMax)
        {
            return ACCESIBILIDAD.Nula;
        }

        return ACCESIBILIDAD.Total;
    }
}
