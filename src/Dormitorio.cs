/*
 * Bedroom zone whose level depends only on rugs found among the objects physically inside zone 2.
 * Any AlfombraDormitorio makes it Parcial, and none makes it Total. The window shows a
 * partial-pass warning when a rug is present, then the list of contained objects, all inside one
 * scroll view.
 */
using System;
using System.Collections.Generic;


using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
[ExecuteInEditMode]
public class Dormitorio : Zona
{
    /// <summary>
    /// This name is compared with GetType().Name, so only objects whose runtime type is exactly
    /// AlfombraDormitorio count. An AlfombraSalon placed here does not, even though it is a
    /// subclass.
    /// </summary>
    private const String ALFOMBRA_CLASS_NAME = "AlfombraDormitorio";

    private const int ID_ZONA = 2;

    private Vector2 scrollEntidades;

    public override string getNombre()
    {
        return "Dormitorio";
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

        scroll = GUIBuilder.BeginScrollView(scroll);

        // The query is re-run on every draw, so the warning tracks the current scene contents.
        List<Entidad> entidadesZona = PhysicsUtil.getEntidadesZona(this, ID_ZONA);
        if (tieneAlfombra(entidadesZona))
        {
            GUIBuilder.beginPanel();
            GUIBuilder.createSemiPassLabel("El dormitorio tiene una o varias alfombras, la accesibilidad del dormitorio no es total", ventanaSize.width);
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

    /// <summary>
    /// This uses the same query and test as the window, so the warning appears exactly when this
    /// method returns Parcial.
    /// </summary>
    public override ACCESIBILIDAD checkAccesibilidad()
    {
        List<Entidad> entidadesZona = PhysicsUtil.getEntidadesZona(this, ID_ZONA);
        if (tieneAlfombra(entidadesZona))
        {
            return ACCESIBILIDAD.Parcial;
        }
        
        return ACCESIBILIDAD.Total;
    }
}
