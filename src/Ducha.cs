using UnityEngine;

[AddComponentMenu("")]
public class Ducha : Entidad
{
    
    /// <summary>
    /// Shared by all Ducha instances; loaded once, then reused.
    /// </summary>
    private static DuchaXML xml;

	
	// Elementos que debe tener la ducha (sin incluir la puerta)
	public GameObject asiento;
	public GameObject grifo;
	public GameObject plato;
	
	public PuertaAbstracta puerta;
	/// <summary>
	/// Assigned by hand; configuraEspacioLibre only adjusts its limits and never creates it.
	/// </summary>
	public Ficticia espacioLibre;		// Espacio libre que debe haber cerca del asiento

	
	// Características a cumplir
	public bool asistentes;		// Indica si se requiere espacio suficiente para usuarios asistentes (incluyendo perros guía)

	
	// Datos del interfaz de accesibilidad
	private bool showPlato;
	private bool showGrifo;
	private bool showPuerta;
	private bool showEspacioLibre;
		
	public override void cargaNormativa ()
	{
		base.cargaNormativa ();

		if (xml == null) {
			xml = new DuchaXML();
            xml.loadXML();
		}
		
		// Must come after loading xml, because configuraEspacioLibre reads its minimum side
		// length.
		configuraEspacioLibre();
	}
	
	
	/**
	 * Configura el espacio libre que ha de haber junto al asiento
	 */
	public void configuraEspacioLibre() {
		if(espacioLibre != null) {
			// Dimensiones
			espacioLibre.checkAnchoMin = true;
			// The same minimum is used for width and depth, so the free space must be a square of
			// at least espacioLibreLadoMin on each side.
			espacioLibre.anchoMin = xml.espacioLibreLadoMin;
			espacioLibre.checkProfundidadMin = true;
			espacioLibre.profundidadMin = xml.espacioLibreLadoMin;
			// Otras
			espacioLibre.checkObstaculos = true;
		}
	}

	
	/**
	 * Obtiene el nombre de la entidad
	 */
	public override string getNombre ()
	{
		return "Ducha";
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

        scroll = GUIBuilder.BeginScrollView (scroll);

		// PLATO
		GUIBuilder.beginPanel();
		// The fold-out header shows checkPlato's result even when collapsed, so the summary and
		// the details share the same thresholds.
		showPlato = GUIBuilder.createAccesFoldOutPanel(showPlato, "Plato", checkPlato(), ventanaSize.width);
		if(showPlato) {
			if(plato != null) {
				Vector3 size = MeshUtil.getMeshSize(plato);
				// Ancho
				float ancho = size.x;
				float largo = size.z;
				// With assistants, the larger minimums anchoMinAsistentes and largoMinAsistentes
				// apply; they must match the ones in checkPlato.
				if(!asistentes) {
					GUIBuilder.createAccesField("Ancho:", ancho, ancho >= xml.anchoMin, ventanaSize.width);
					GUIBuilder.createInfoField("(Ancho mínimo " + MetricsUtil.getUnit(xml.anchoMin) + ")", ventanaSize.width);
					GUIBuilder.createAccesField("Largo:", largo, largo >= xml.largoMin, ventanaSize.width);
					GUIBuilder.createInfoField("(Largo mínimo " + MetricsUtil.getUnit(xml.largoMin) + ")", ventanaSize.width);
				} else {
					GUIBuilder.createAccesField("Ancho:", ancho, ancho >= xml.anchoMinAsistentes, ventanaSize.width);
					GUIBuilder.createInfoField("(Ancho mínimo " + MetricsUtil.getUnit(xml.anchoMinAsistentes) + ")", ventanaSize.width);
					GUIBuilder.createAccesField("Largo:", largo, largo >= xml.largoMinAsistentes, ventanaSize.width);
					GUIBuilder.createInfoField("(Largo mínimo " + MetricsUtil.getUnit(xml.largoMinAsistentes) + ")", ventanaSize.width);
				}
			} else {
				GUIBuilder.createNoPassLabel("No está asignado el Plato de Ducha", ventanaSize.width);
			}
		}
		GUIBuilder.endPanel();
		
		
		// GRIFO
		GUIBuilder.beginPanel();
		showGrifo = GUIBuilder.createAccesFoldOutPanel(showGrifo, "Grifo", checkGrifo(), ventanaSize.width);
		if(showGrifo) {
			if(grifo != null) {
				// Height is measured relative to the floor entity; the tap passes only between
				// alturaGrifoMin and alturaGrifoMax, both included.
				float altura = EntidadUtil.calcularAlturaObjeto(grifo, typeof(Suelo));
				GUIBuilder.createAccesField("Altura:", altura, altura >= xml.alturaGrifoMin && altura <= xml.alturaGrifoMax, ventanaSize.width);
				GUIBuilder.createInfoField("(mínimo " + MetricsUtil.getUnitValue(xml.alturaGrifoMin) + " " + MetricsUtil.getUnitName(xml.alturaGrifoMin) +
				                           ", máximo " + MetricsUtil.getUnitValue(xml.alturaGrifoMax) + " " + MetricsUtil.getUnitName(xml.alturaGrifoMax) + ")", ventanaSize.width);
			} else {
				GUIBuilder.createNoPassLabel("La Ducha no cuenta con Grifo", ventanaSize.width);
			}
		}
		GUIBuilder.endPanel();
		
		
		// PUERTA
		GUIBuilder.beginPanel();
		showPuerta = GUIBuilder.createAccesFoldOutPanel(showPuerta, "Puerta", checkPuerta(), ventanaSize.width);
		if(showPuerta) {
			if(puerta != null) {
				// The door draws inside this scroll view with noScroll true and can change the
				// shared scroll value through ref.
				puerta.dibujaVentanaAccesibilidad(true, ref scroll, ventanaSize);
			} else {
				GUIBuilder.createNoPassLabel("La Ducha no cuenta con la puerta de acceso", ventanaSize.width);
			}
		}
		GUIBuilder.endPanel();
		
		
		// ASIENTO
		SimuldivUsuarios.PERFILES perfilUsuario = SimuldivPrefs.getPerfilUsuario();
		// The seat is only required for these two profiles; for other profiles a missing seat
		// shows nothing and does not fail.
		if(perfilUsuario == SimuldivUsuarios.PERFILES.Universal || perfilUsuario == SimuldivUsuarios.PERFILES.MovilidadReducida) {
			if(asiento == null) {
				// Mensaje de aviso
				GUIBuilder.createNoPassLabel("La Ducha no cuenta con un asiento", ventanaSize.width);
			}
		}
		
		
		// ESPACIO LIBRE
		GUIBuilder.beginPanel();
		showEspacioLibre = GUIBuilder.createAccesFoldOutPanel(showEspacioLibre, "Espacio Libre", checkEspacioLibre(), ventanaSize.width);
		if(showEspacioLibre) {
			if(espacioLibre == null) {
				// Mensaje de aviso
				GUIBuilder.createNoPassLabel("No está asociado el espacio libre que debe haber junto al asiento", ventanaSize.width);
			} else {
				espacioLibre.dibujaVentanaAccesibilidad(true, ref scroll, ventanaSize);
			}
		}
		GUIBuilder.endPanel();
		
		GUIBuilder.EndScrollView ();
		
		return true;
	}


	/**
	 * Comprueba la accesibilidad de la puerta
	 */
	private Entidad.ACCESIBILIDAD checkPuerta() {
		// A missing door makes the whole shower fail, because checkAccesibilidad returns this
		// value at the end.
		if(puerta == null) {
			return Entidad.ACCESIBILIDAD.Nula;
		}
		return puerta.checkAccesibilidad ();
	}
	
	
	/**
	 * Comprueba la accesibilidad del Grifo
	 */
	private bool checkGrifo() {
		if(grifo == null) {
			return false;
		}
		// Altura
		float altura = EntidadUtil.calcularAlturaObjeto(grifo, typeof(Suelo));
		// Both limits are inclusive: a height exactly equal to min or max passes.
		if(altura < xml.alturaGrifoMin || altura > xml.alturaGrifoMax) {
			return false;
		}
		return true;
	}
	
	
	/**
	 * Comprueba la accesibilidad del Plato
	 */
	private bool checkPlato() {
		if(plato == null) {
			return false;
		}
		Vector3 size = MeshUtil.getMeshSize(plato);
		// Ancho
		float ancho = size.x;
		float largo = size.z;
		if(!asistentes) {
			if(ancho < xml.anchoMin) {
				return false;
			}
			if(largo < xml.largoMin) {
				return false;
			}
		} else {
			if(ancho < xml.anchoMinAsistentes) {
				return false;
			}
			if(largo < xml.largoMinAsistentes) {
				return false;
			}
		}
		return true;
	}
	
	
	/**
	 * Comprueba la accesibilidad del Espacio Libre
	 */
	private bool checkEspacioLibre() {
		if(espacioLibre == null) {
			return false;
		}
		// Only Nula fails here, so a partially accessible free space counts as passing. Banio is
		// stricter and requires Total.
		if(espacioLibre.checkAccesibilidad () == Entidad.ACCESIBILIDAD.Nula) {
			return false;
		}
		return true;
	}
	
    /**
     * Comprueba la accesibilidad del objeto en base a las normativas
     */
    public override Entidad.ACCESIBILIDAD checkAccesibilidad ()
    {
    	base.checkAccesibilidad();
		
		// Comprueba la accesibilidad del asiento
		SimuldivUsuarios.PERFILES perfilUsuario = SimuldivPrefs.getPerfilUsuario();
		if(perfilUsuario == SimuldivUsuarios.PERFILES.Universal || perfilUsuario == SimuldivUsuarios.PERFILES.MovilidadReducida) {
			if(asiento == null) {
				return Entidad.ACCESIBILIDAD.Nula;
			}
		}
		
		// Comprueba la accesibilidad del grifo, plato y espacio libre
		if(!checkPlato () || !checkGrifo () || !checkEspacioLibre ()) {
			return Entidad.ACCESIBILIDAD.Nula;
		}
		
		// Comprueba el resto de la accesibilidad de la puerta
		return checkPuerta();
    }
}
