/*
 * Kitchen zone rated by an inspector flag for a non-slip floor and by the objects physically
 * inside zone 4. A slippery floor alone gives Nula. A non-slip floor gives Parcial until both an
 * Extintor and a DetectorHumos are found among those objects, and then Total. The window mirrors
 * this with a floor verdict panel, a collapsible recommendations panel that queries the zone's
 * objects only while expanded, and the list of contained objects, all inside one scroll view whose
 * position goes back through scroll.
 */
using System;
using System.Collections.Generic;


using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[AddComponentMenu("")]
[ExecuteInEditMode]
public class Cocina : Zona
{
    private const string EXTINTOR_CLASS_NAME = "Extintor";
    private const string DETECTOR_HUMOS_CLASS_NAME = "DetectorHumos";

    private const string TEXTO_EXTINTOR = "Es conveniente tener un pequeño extintor en lugar adecuado para utilizar en caso de emergencia.";
    private const string TEXTO_DETECTOR_HUMOS = "Es interesante instalar un detector de gas y humo conectado a un avisador acústico o luminoso";

    /// <summary>
    /// This zone id is passed to PhysicsUtil to collect and list the zone's objects; each room type
    /// uses its own value, for example bedroom 2 and living room 3.
    /// </summary>
    private const int ID_ZONA = 4;

    /// <summary>
    /// Holds the scroll position of the inner object list between GUI frames, separately from the
    /// outer scroll passed in by the caller.
    /// </summary>
    private Vector2 scrollEntidades;
    /// <summary>
    /// The fold-out state lives on the component, so it persists across redraws of this window.
    /// </summary>
    private bool showRecomendaciones = false;
    public bool sueloAntideslizante = false;

	public override String getNombre ()
    {
		return "Cocina";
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

        // The returned position is written back to the caller's ref so scrolling survives the next
        // frame. This must be paired with the EndScrollView call at the end of the method.
        scroll = GUIBuilder.BeginScrollView(scroll);
        
        if(!sueloAntideslizante)
        {
            GUIBuilder.beginPanel();
            GUIBuilder.createNoPassLabel("El suelo de la Cocina debe estár compuesto de un material antideslizante", ventanaSize.width);
            GUIBuilder.endPanel();
        }
        else
        {
            GUIBuilder.beginPanel();
            GUIBuilder.createPassLabel("El suelo de la Cocina está compuesto de un material antideslizante", ventanaSize.width);
            GUIBuilder.endPanel();
        }
        
        GUIBuilder.beginPanel();
        showRecomendaciones = GUIBuilder.createFoldOutPanel(showRecomendaciones, "Recomendaciones");
        if (showRecomendaciones)
        {
            // Objects are collected again on every draw while the panel is expanded, so the label
            // colours follow objects added or moved in the scene.
            List<Entidad> entidadesZona = PhysicsUtil.getEntidadesZona(this, ID_ZONA);

            if (!tieneExtintor(entidadesZona))
            {
                GUIBuilder.createSemiPassLabel(TEXTO_EXTINTOR, ventanaSize.width, true);
            }
            else
            {
                GUIBuilder.createPassLabel(TEXTO_EXTINTOR, ventanaSize.width, true);
            }

            if (!tieneDetectorHumos(entidadesZona))
            {
                GUIBuilder.createSemiPassLabel(TEXTO_DETECTOR_HUMOS, ventanaSize.width, true);
            }
            else
            {
                GUIBuilder.createPassLabel(TEXTO_DETECTOR_HUMOS, ventanaSize.width, true);
            }
        }
        GUIBuilder.endPanel();

        GUIBuilder.beginPanel();
        scrollEntidades = PhysicsUtil.dibujarEntidadesZona(this, ID_ZONA, scrollEntidades, ventanaSize.width);
        GUIBuilder.endPanel();
        
        GUIBuilder.EndScrollView();
        
        return true;
    }

    /// <summary>
    /// It returns false on an empty list.
    /// </summary>
    private bool tieneDetectorHumos(List<Entidad> entidadesZona)
    {
        bool detector = false;
        foreach (Entidad entidad in entidadesZona)
        {
            if (entidad.GetType().Name == DETECTOR_HUMOS_CLASS_NAME)
            {
                detector = true;
                break;
            }
        }
        return detector;
    }

    /// <summary>
    /// The check compares the exact runtime type name, so a subclass of Extintor would not count.
    /// It stops at the first match.
    /// </summary>
    private bool tieneExtintor(List<Entidad> entidadesZona)
    {
        bool extintor = false;
        foreach (Entidad entidad in entidadesZona)
        {
            if (entidad.GetType().Name == EXTINTOR_CLASS_NAME)
            {
                extintor = true;
                break;
            }
        }
        return extintor;
    }

    public override ACCESIBILIDAD checkAccesibilidad()
    {
        if (!sueloAntideslizante)
        {
            return ACCESIBILIDAD.Nula;
        }

        // This is reached only with a non-slip floor. For example, a zone holding an Extintor but
        // no DetectorHumos passes the first test, fails the second and returns Parcial.
        List<Entidad> entidadesZona = PhysicsUtil.getEntidadesZona(this, ID_ZONA);
        if (!tieneExtintor(entidadesZona))
        {
            return ACCESIBILIDAD.Parcial;
        }

        if (!tieneDetectorHumos(entidadesZona))
        {
            return ACCESIBILIDAD.Parcial;
        }
        return ACCESIBILIDAD.Total;
    }
    
    public override void OnDrawGizmos()
    {
        if (!SimuldivPrefs.isOcultarZonas())
        {
            EntidadUtil.dibujaCajaAccesibilidad(this);
        }
    }
}
