/*
 * Rates a bed by two inspector flags for a headboard and a footboard. With neither flag set the
 * bed is Parcial, and with at least one it is Total. The window draws the same advice text either
 * way, switching only between partial-pass and pass styling. It then adds a fixed pass note about
 * clear routes to the door.
 */
using System;


using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
public class Cama : Entidad
{
    private const String TEXTO_ACCESIBILIDAD = "El Cabecero y Piecero resultan muy útiles a muchas personas con movilidad reducida, porque les permite agarrarse a ellos para acostarse o levantarse y cambiar de posición en la propia cama";
    
    public bool cabecero = false;
    public bool piecero = false;

    public override String getNombre()
    {
        return "Cama";
    }

    public override bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        GUIBuilder.beginPanel();
        // This uses the same condition as checkAccesibilidad, so the label style always matches
        // the level that method returns.
        if (!cabecero && !piecero)
        {
            GUIBuilder.createSemiPassLabel(TEXTO_ACCESIBILIDAD, ventanaSize.width);
        }
        else
        {
            GUIBuilder.createPassLabel(TEXTO_ACCESIBILIDAD, ventanaSize.width);
        }
        GUIBuilder.endPanel();

        GUIBuilder.beginPanel();
        GUIBuilder.createPassLabel("Se aconseja disponer de itinerarios libres de obstáculos entre la cama y la entrada de la habitación", ventanaSize.width);
        GUIBuilder.endPanel();

        return true;
    }

    public override ACCESIBILIDAD checkAccesibilidad()
    {
        // The base result is discarded, so only the two flags decide the level.
        base.checkAccesibilidad();
        if (!cabecero && !piecero)
        {
            return ACCESIBILIDAD.Parcial;
        }

        return ACCESIBILIDAD.Total;
    }
}
