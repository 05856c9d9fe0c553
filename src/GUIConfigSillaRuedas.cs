/*
 * Draws an IMGUI settings panel that lets the player resize the wheelchair used by the object
 * tagged "Player". Start copies the chair's width, length, weight and both wheel diameters into
 * fields. Each OnGUI pass shows each value as a label plus a slider whose range comes from
 * SillaRuedasXML, and pushes edited values back through the chair's setters when the GUI reports a
 * change. The reset button restores the chair's own configuration and then re-reads every field so
 * the sliders follow it.
 */
using UnityEngine;

/// <summary>
/// An empty menu path keeps this component out of Unity's Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class GUIConfigSillaRuedas : MonoBehaviour {
	//Tamaño de los sliders
	private const int SLIDER_WIDTH = 500;

	//holders
	private SillaRuedas silla;
	/// <summary>
	/// Static, so the slider limits are loaded once and shared by every instance of this panel.
	/// </summary>
	private static SillaRuedasXML xml;
	
	/// <summary>
	/// Working copies of the chair's values: the sliders edit these, and they only reach the chair
	/// through its setters.
	/// </summary>
	private float ancho;
	private float largo;
	private float peso;
	private float diametroDelantera;
	private float diametroTrasera;

	/// <summary>
	/// Called from OnGUI on every pass; the null check makes loadXML run only on the first one.
	/// </summary>
	void initXML() {
		if (xml == null) {
			xml = new SillaRuedasXML();
			xml.loadXML();
		}
	}

	/// <summary>
	/// Needs an object tagged "Player" whose user is a SillaRuedas; otherwise the as cast yields
	/// null and the first getter below throws NullReferenceException.
	/// </summary>
	void Start () {
		GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
		this.silla = UsuarioUtil.buscaUsuario(playerObject) as SillaRuedas;

		this.ancho = this.silla.getAncho();
		this.largo = this.silla.getLargo();
		this.peso = this.silla.getPeso();
		this.diametroDelantera = this.silla.getDiametroRuedasDelanteras();
		this.diametroTrasera = this.silla.getDiametroRuedasTraseras();
	}

	void OnGUI () {
		// Cargamos el XML con el que se definen los
		// rangos de los parámetros
		initXML ();

		//Titulo del menú
		GUISimuladorBuilder.createLabel ("Personalización de la Silla de Ruedas:",
		                              Screen.width);
		
		//Ancho de la silla
		GUISimuladorBuilder.beginPanel();
			// valor holds the value before this pass's slider edit, so the label above each slider
			// shows what the field held when the pass began.
			float valor = ancho; 
			GUISimuladorBuilder.createLabel ("Ancho: " + MetricsUtil.getUnitValue (valor) +" "+ MetricsUtil.getUnitName (valor),
		                              		Screen.width);
		
			// The slider gets the XML min and max as its range, and its returned value is stored
			// back so the edit survives into the next OnGUI pass.
			this.ancho = GUISimuladorBuilder.createComplexHorizontalSlider (ancho,
			                                                      xml.anchoMin,
			                                                      xml.anchoMax,
			                                                      SLIDER_WIDTH,
		                                                          true,
			                                                      string.Empty);
			
			// GUI.changed is set by any control that changes in this pass and stays set for the
			// rest of it, so after one edit every later panel in the pass also calls its setter
			// with its current value.
			if (GUI.changed) {
				this.silla.setAncho (this.ancho);
			}
		GUISimuladorBuilder.endPanel();
		
		//Largo de la silla
		GUISimuladorBuilder.beginPanel();
			valor = largo;
			GUISimuladorBuilder.createLabel ("Largo: " + MetricsUtil.getUnitValue (valor) + " "+ MetricsUtil.getUnitName (valor),
		                              		Screen.width);
		
			this.largo = GUISimuladorBuilder.createComplexHorizontalSlider (largo, 
			                                                      xml.largoMin,
			                                                      xml.largoMax,
			                                                      SLIDER_WIDTH,
		                                                          true,
			                                                      string.Empty);
			
			if (GUI.changed) {
				this.silla.setLargo (this.largo);
			}
		GUISimuladorBuilder.endPanel();
		
		//Peso de la silla
		GUISimuladorBuilder.beginPanel();
			valor = peso;
			// Weight uses a fixed kg suffix instead of MetricsUtil's unit name, matching the "kg"
			// given to its slider.
			GUISimuladorBuilder.createLabel ("Peso: " + MetricsUtil.getUnitValue (valor) +" kg",
		                              		Screen.width);
		
			this.peso = GUISimuladorBuilder.createComplexHorizontalSlider (peso,
			                                                      xml.pesoMin,
			                                                      xml.pesoMax,
			                                                      SLIDER_WIDTH,
		                                                          true,
		                                                          "kg");
			
			if (GUI.changed) {
				this.silla.setPeso (this.peso);
			}
		GUISimuladorBuilder.endPanel();
		
		//Dimensión Ruedas Delanteras
		GUISimuladorBuilder.beginPanel();
			valor = diametroDelantera;
			GUISimuladorBuilder.createLabel ("Diámetro Ruedas Delanteras: "+ MetricsUtil.getUnitValue (valor) + " "+ MetricsUtil.getUnitName (valor),
		                              		Screen.width);
		
			// Front and rear diameters share the same diametroMin/diametroMax range.
			this.diametroDelantera = GUISimuladorBuilder.createComplexHorizontalSlider (diametroDelantera,
			                                                      xml.diametroMin,
			                                                      xml.diametroMax,
			                                                      SLIDER_WIDTH,
		                                                          true,
			                                                      string.Empty);
			
			if (GUI.changed) {
				this.silla.setDiametroRuedasDelanteras (this.diametroDelantera);
			}
		GUISimuladorBuilder.endPanel();
		
		//Dimensiones Ruedas Traseras
		GUISimuladorBuilder.beginPanel();
			valor = diametroTrasera;
			GUISimuladorBuilder.createLabel ("Diámetro Ruedas Traseras: " + MetricsUtil.getUnitValue (valor) + " "+ MetricsUtil.getUnitName (valor),
		                              		Screen.width);
		
			this.diametroTrasera = GUISimuladorBuilder.createComplexHorizontalSlider (diametroTrasera,
			                                                      xml.diametroMin,
			                                                      xml.diametroMax,
			                                                      SLIDER_WIDTH,
		                                                          true,
			                                                      string.Empty);
			
			if (GUI.changed) {
				this.silla.setDiametroRuedasTraseras (this.diametroTrasera);
			}
		GUISimuladorBuilder.endPanel();

		// Botón de reset
		if (GUISimuladorBuilder.createButton ("Restablecer Valores")) {
			// The reset changes the chair directly, so every field is read again below; without
			// that the sliders would keep showing, and later write back, the values from before
			// the reset.
			this.silla.restablecerConfiguracion ();
			// Recolecto los valores de la silla
			this.ancho = silla.getAncho();	
			this.largo = silla.getLargo();
			this.peso = silla.getPeso();
			this.diametroDelantera = silla.getDiametroRuedasDelanteras();
			this.diametroTrasera = silla.getDiametroRuedasTraseras();
		}

		GUILayout.BeginHorizontal();
		GUILayout.EndHorizontal();
	}
}
