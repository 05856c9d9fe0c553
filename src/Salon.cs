/*
 * Living-room zone rated by an inspector flag for a non-slip floor and by rugs among the objects
 * inside zone 3. Either a slippery floor or any AlfombraSalon gives Parcial; with both absent the
 * zone is Total. The window shows the floor verdict above a scroll view that holds the rug warning
 * and the list of contained objects.
 */
using System;
using System.Collections.Generic;


using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[ExecuteInEditMode]
[AddComponentMenu("")]
public class Salon : Zona
{
    /// <summary>
    /// This is matched against the exact runtime type name, so a plain AlfombraDormitorio placed in
    /// this room is not counted.
    /// </summary>
    private const String ALFOMBRA_CLASS_NAME = "AlfombraSalon";

    private const int ID_ZONA = 3;

    private Vector2 scrollEntidades;

    public bool sueloAntideslizante = false;

    public override string getNombre()
    {
        return "Salón";
    }
    
    public override int getIdZona()
    {
        return ID_ZONA;
    }
    
    public override bool isEspacioLibre()
    {
        return true;
    }
    

    public override bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        // The floor verdict is drawn before the scroll view opens, so it stays fixed while the
        // object list scrolls.
        if(!sueloAntideslizante)
        {
            GUIBuilder.beginPanel();
            GUIBuilder.createSemiPassLabel("Se recomienda que el suelo del Salón esté compuesto por de un material antideslizante", ventanaSize.width);
            GUIBuilder.endPanel();
        }
        else
        {
            GUIBuilder.beginPanel();
            GUIBuilder.createPassLabel("El suelo del Salón está compuesto por un material antideslizante", ventanaSize.width);
            GUIBuilder.endPanel();
        }

        // The outer scroll position is written back to the caller, while the inner list keeps its
        // own position in scrollEntidades.
        scroll = GUIBuilder.BeginScrollView(scroll);

        List<Entidad> entidadesZona = PhysicsUtil.getEntidadesZona(this, ID_ZONA);
        if (tieneAlfombra(entidadesZona))
        {
            GUIBuilder.beginPanel();
            GUIBuilder.createSemiPassLabel("El salón tiene una o varias alfombras, la accesibilidad del salón no es total", ventanaSize.width);
            GUIBuilder.endPanel();
        }

        GUIBuilder.beginPanel();
        scrollEntidades = PhysicsUtil.dibujarEntidadesZona(this, ID_ZONA, scrollEntidades, ventanaSize.width);
        GUIBuilder.endPanel();
        
        GUIBuilder.EndScrollView();
        
        return true;
    }
    

    private bool tieneAlfombra(List<Entidad> entidadesZona)
    {
        bool alfombra = false;
        foreach (Entidad entidad in entidadesZona)
        {
            if (entidad.GetType().Name == ALFOMBRA_CLASS_NAME)
            {
                alfombra = true;
                break;
            }
        }
        return alfombra;
    }

    public override ACCESIBILIDAD checkAccesibilidad()
    {
        // The floor test returns first, so the zone query is skipped when the floor is slippery.
        // Both failures give the same Parcial result.
        if (!sueloAntideslizante)
        {
            return ACCESIBILIDAD.Parcial;
        }

        List<Entidad> entidadesZona = PhysicsUtil.getEntidadesZona(this, ID_ZONA);
        if (tieneAlfombra(entidadesZona))
        {
            return ACCESIBILIDAD.Parcial;
        }
        
        return ACCESIBILIDAD.Total;
    }
}
