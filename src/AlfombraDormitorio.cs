/*
 * Represents a rug whose accessibility check always returns Parcial, whatever its placement. Its
 * window adds a partial-pass warning, then a panel of advice on fixing rugs to the floor, below
 * what the base window draws.
 */
using System;

using UnityEngine;
using static SimuldivUsuarios;
using SimuldivCommon;
using SimuldivGUI;

[AddComponentMenu("")]
public class AlfombraDormitorio : Entidad
{
    private const String INFO_TEXT = "Es conveniente fijar las alfombras al suelo con una red antideslizante de goma o con cinta adhesiva de doble cara, para evitar que se mueva y provoque un resbalón o un tropiezo.";

    public override String getNombre()
    {
        return "Alfombra";
    }

    public override bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        GUIBuilder.createSemiPassLabel("La accesibilidad de la zona no es total si se utilizan alfombras", ventanaSize.width);
        GUIBuilder.beginPanel();
        GUIBuilder.createLabel(INFO_TEXT, ventanaSize.width);
        GUIBuilder.endPanel();

        return true;
    }

    /// <summary>
    /// This has no inputs, so a rug always lowers the level. The room zones also detect rugs on
    /// their own, by exact type name.
    /// </summary>
    public override ACCESIBILIDAD checkAccesibilidad()
    {
        return ACCESIBILIDAD.Parcial;
    }
}
