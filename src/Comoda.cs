/*
 * Rates a chest of drawers by one inspector flag for rounded handles: without it the chest is
 * Parcial, with it Total. The window shows the drawer advice text in partial-pass or pass style
 * according to the same flag. Ropero reuses all of this under another name.
 */
using System;

using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
public class Comoda : Entidad
{
    private const String TEXTO_ACCESIBILIDAD = "Es conveniente que los cajones tengan un asa de bordes redondeados en lugar de pomo, que puedan abrirse con una sola mano y que, además, dispongan de un tope para que no puedan caer y rodamientos para que la fuerza empleada sea mínima."; 
    public bool bordesRedondos = false;

    public override String getNombre()
    {
        return "Cómoda";
    }
    
    public override bool tieneVentanaAccesibilidad()
    {
        return true;
    }


    public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        if (!bordesRedondos)
        {
            GUIBuilder.createSemiPassLabel(TEXTO_ACCESIBILIDAD, ventanaSize.width);
        }
        else
        {
            GUIBuilder.createPassLabel(TEXTO_ACCESIBILIDAD, ventanaSize.width);
        }
        return true;
    }
    

    public override ACCESIBILIDAD checkAccesibilidad()
    {
        // The base result is ignored, so the level depends only on bordesRedondos.
        base.checkAccesibilidad();
        if (!bordesRedondos)
        {
            return ACCESIBILIDAD.Parcial;
        }

        return ACCESIBILIDAD.Total;
    }
}
