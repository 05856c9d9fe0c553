using System.Collections.Generic;
using UnityEngine;


[ExecuteInEditMode]
[AddComponentMenu("")]
public class Banio : Zona  {
	
	/// <summary>
	/// getEspacioLibre compares the runtime type name to this string, so renaming the EspacioLibre
	/// class silently makes every bathroom fail the free-space check; subclasses also never match.
	/// </summary>
	private const string ESPACIO_LIBRE_CLASS_NAME = "EspacioLibre";
	/// <summary>
	/// Must equal EspacioLibre.ID_ZONA, since the free space is looked up by this zone id; a
	/// mismatch would never find it.
	/// </summary>
	private const int ID_ZONA = 1;
	
	
	/// <summary>
	/// Shared by every Banio instance and loaded only once, by the first cargaNormativa call.
	/// </summary>
	private static BanioXML xml;
	
	
    // Marcas accesibilidad
    private Vector2 scrollEntidades = new Vector2();
    
    
    public bool sueloAntideslizante;
    public bool simboloSIA;

    /// <summary>
    /// Rules load lazily; cargaNormativa must run before anything reads xml.
    /// </summary>
    public override void cargaNormativa ()
    {
        base.cargaNormativa ();

        if (xml == null) {
            xml = new BanioXML ();
            xml.loadXML ();
        }
    }
        

    /**
     * Obtiene el nombre de la entidad
     */
    public override string getNombre ()
    {
        return "Baño";
    }
    
    /**
     * TRUE si la entidad presenta una ventana de Accesibilidad y False si no consta de ella
     */
    public override bool tieneVentanaAccesibilidad ()
    {
        return true;
    }

    /**
     * Dibuja una ventana con los datos relativos a la accesibilidad de la Entidad
	 * 
     * ventanaSize es para centrar los labels y que no se desborden los textos
     * recibida como argumento. Incrementa en 15 para compensar el tamaño de las barras de scroll
     * 
     * Actualiza el valor recibido como parámetro con el valor actualizado del scroll
     */
    public override bool dibujaVentanaAccesibilidad (bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad (noScroll, ref scroll, ventanaSize);
        
        // Every Begin call below needs its matching End call; an early return would leave the GUI
        // layout unbalanced.
        scroll = GUIBuilder.BeginScrollView (scroll);
		
				
        // Busca si existe el espacio libre y si es accesible
        List<Entidad> entidades = PhysicsUtil.getEntidadesZona (this, ID_ZONA);
        // The panel recomputes zone membership on every GUI pass, so moving entities updates the
        // result live.
        EspacioLibre libre = getEspacioLibre(entidades);
        // Three outcomes: no free space, a fully accessible free space, or one with partial or no
        // accessibility, which the last branch reports as a failure.
        if (libre == null) {
            GUIBuilder.beginPanel ();
            GUIBuilder.createNoPassLabel ("El Baño no cuenta con el espacio libre requerido. Debe colocar una entidad de tipo EspacioLibre en su interior", ventanaSize.width);
            GUIBuilder.endPanel ();
        } else if (libre.checkAccesibilidad () == Entidad.ACCESIBILIDAD.Total) {
            GUIBuilder.beginPanel ();
            GUIBuilder.createPassLabel ("El Baño cuenta con el espacio libre requerido en su interior.", ventanaSize.width);
            GUIBuilder.endPanel ();
        } else {
            GUIBuilder.beginPanel ();
            GUIBuilder.createNoPassLabel ("El Baño no dispone del espacio libre suficiente entre elementos como para garantizar su accesibilidad", ventanaSize.width);
            GUIBuilder.endPanel ();
        }
        
        // These two flags are set by hand in the inspector; nothing here measures the scene.
        if (!sueloAntideslizante) {
            GUIBuilder.beginPanel ();
            GUIBuilder.createNoPassLabel ("El suelo del Baño debe estár compuesto de un material antideslizante", ventanaSize.width);
            GUIBuilder.endPanel ();
        } else {
            GUIBuilder.beginPanel ();
            GUIBuilder.createPassLabel ("El suelo del Baño está compuesto de un material antideslizante", ventanaSize.width);
            GUIBuilder.endPanel ();
        }
        
        if (!simboloSIA) {
            GUIBuilder.beginPanel ();
            GUIBuilder.createNoPassLabel ("El aseo y el baño accesible deben señalizarse con el Símbolo Internacional de Accesibilidad (SIA).", ventanaSize.width);
            GUIBuilder.endPanel ();
        } else {
            GUIBuilder.beginPanel ();
            GUIBuilder.createPassLabel ("El aseo y el baño accesible están señalizados con el Símbolo Internacional de Accesibilidad (SIA).", ventanaSize.width);
            GUIBuilder.endPanel ();
        }
        
        GUIBuilder.beginPanel ();
        // scrollEntidades keeps its own scroll position, separate from the outer window scroll.
        scrollEntidades = PhysicsUtil.dibujarEntidadesZona (this, ID_ZONA, scrollEntidades, ventanaSize.width);
        GUIBuilder.endPanel ();

        GUIBuilder.EndScrollView ();
        
        return true;
    }
    
    
    
    /**
     * Obtiene el EspacioLibre o null si no existe
     */
    private EspacioLibre getEspacioLibre(List<Entidad> entidadesZona) {
        // Returns the first match only; a second EspacioLibre in the zone is ignored. An empty
        // list gives null.
        foreach (Entidad entidad in entidadesZona) {
            if(entidad.GetType().Name == ESPACIO_LIBRE_CLASS_NAME) {
                return (EspacioLibre)entidad;
            }
        }
        return null;
    }
    
    
    
    /**
     * Comprueba la accesibilidad del objeto en base a las normativas
     */
    public override Entidad.ACCESIBILIDAD checkAccesibilidad ()
    {

		// Espacio libre del baño
		List<Entidad> entidades = PhysicsUtil.getEntidadesZona(this, ID_ZONA);
		EspacioLibre libre = getEspacioLibre(entidades);
		// Anything short of Total, including partial, counts as failing for the bathroom.
		if(libre == null || libre.checkAccesibilidad() != Entidad.ACCESIBILIDAD.Total) {
			// Checks run in the same order as the panel, and the first failure returns Nula; no
			// partial result is ever produced.
			return Entidad.ACCESIBILIDAD.Nula;
	    }
	        
        // Antideslizante
		if(!sueloAntideslizante) {
        	return Entidad.ACCESIBILIDAD.Nula;
   		}
        
        // Símbolo SIA
        if(!simboloSIA) {
        	return Entidad.ACCESIBILIDAD.Nula;
        }

		// Completa
		return Entidad.ACCESIBILIDAD.Total;
    }

}
