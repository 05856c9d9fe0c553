/*
 * Draws an IMGUI settings panel for the electric wheelchair on the object tagged "Player". It
 * works like the manual chair panel: Start caches width, length, weight and wheel diameters, and
 * each OnGUI pass shows them as sliders bounded by SillaRuedasElectricaXML and writes changes back
 * through the chair's setters. It adds two checkboxes, for a left-side control and for folding the
 * footrests. Folding changes the chair's length, so that field is read again. Start also hides the
 * person on the chair. The reset button restores the chair and re-reads all seven fields.
 */
using UnityEngine;

/// <summary>
/// An empty menu path keeps this component out of Unity's Add Component menu.
/// </summary>
[AddComponentMenu("")]
public class GUIConfigSillaRuedasElectrica : MonoBehaviour {
	//Tamaño de los sliders
	private const int SLIDER_WIDTH = 500;
	
	//holders
	private SillaRuedasElectrica silla;
	/// <summary>
	/// Static, so the limits are loaded once and shared by every instance of this panel.
	/// </summary>
	private static SillaRuedasElectricaXML xml;
	
	private float ancho;
	private float largo;
	private float peso;
	private float diametroDelantera;
	private float diametroTrasera;
	/// <summary>
	/// Mirrors the chair's left-side control setting shown by the first checkbox.
	/// </summary>
	private bool zurdo;
	/// <summary>
	/// Mirrors the chair's folded-footrest setting; toggling it also alters the chair's length.
	/// </summary>
	private bool plegarReposapies;
	
	/// <summary>
	/// Runs on every OnGUI pass but loads the XML only on the first, while the static field is
	/// still null.
	/// </summary>
	void initXML() {
		if (xml == null) {
			xml = new SillaRuedasElectricaXML();
			xml.loadXML();
		}
	}
	
	void Start () {
		GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
		this.silla = UsuarioUtil.buscaUsuario(playerObject) as SillaRuedasElectrica;
		// The chair used from here on is the SillaRuedasElectrica component on the player object;
		// if there is none, silla is null and the next call throws NullReferenceException.
		this.silla = playerObject.GetComponent<SillaRuedasElectrica>();
		// The person is hidden once when the panel starts, and nothing in this class shows it
		// again.
		this.silla.setMostrarPersona(false);
		
		this.ancho = this.silla.getAncho();
		this.largo = this.silla.getLargo();
		this.peso = this.silla.getPeso();
		this.diametroDelantera = this.silla.getDiametroRuedasDelanteras();
		this.diametroTrasera = this.silla.getDiametroRuedasTraseras();
		this.zurdo = this.silla.isCambiarMandoPosIzquierda();
		this.plegarReposapies = this.silla.isPlegarReposapies();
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
			// The label is drawn before the slider, so it shows the value as it stood when this
			// pass began.
			float valor = ancho; 
			GUISimuladorBuilder.createLabel ("Ancho: " + MetricsUtil.getUnitValue (valor) +" "+ MetricsUtil.getUnitName (valor),
		                              		Screen.width);
		
			// The slider range comes from the XML, and the returned value is kept in the field for
			// the next pass.
			this.ancho = GUISimuladorBuilder.createComplexHorizontalSlider (ancho,
			                                                      xml.anchoMin,
			                                                      xml.anchoMax,
			                                                      SLIDER_WIDTH,
		                                                          true,
			                                                      string.Empty);
			
			// GUI.changed stays set for the rest of the pass once any control changes, so later
			// panels also re-send their current values.
			if (GUI.changed) {
				this.silla.setAncho (this.ancho);
			}
		GUISimuladorBuilder.endPanel();
		
		//Largo de la silla
		GUISimuladorBuilder.beginPanel();
			valor = largo;
			GUISimuladorBuilder.createLabel ("Largo: " + MetricsUtil.getUnitValue (valor) + " " + MetricsUtil.getUnitName (valor),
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
			GUISimuladorBuilder.createLabel ("Diámetro Ruedas Delanteras: "+ MetricsUtil.getUnitValue (valor) +" "+ MetricsUtil.getUnitName (valor),
		                              		Screen.width);
		
			// Both wheel diameters share the diametroMin/diametroMax range from the XML.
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
			GUISimuladorBuilder.createLabel ("Diámetro Ruedas Traseras: " + MetricsUtil.getUnitValue (valor) + " " + MetricsUtil.getUnitName (valor),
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

		//Zurdo y plegarReposapies
		GUISimuladorBuilder.beginPanel();
			// Both checkboxes sit on one horizontal row inside the panel.
			GUILayout.BeginHorizontal();
				this.zurdo = GUISimuladorBuilder.createCheckBox("Silla para zurdos",this.zurdo);	
				// Because the flag is cumulative, this is also true when any slider above changed
				// in this pass, not only this checkbox.
				if (GUI.changed) {
					this.silla.setCambiarMandoPosIzquierda (this.zurdo);
				}
				this.plegarReposapies = GUISimuladorBuilder.createCheckBox("Plegar reposapiés",this.plegarReposapies);	
				// A change to the left-side checkbox or any slider also enters here, re-sending
				// the footrest value and re-reading largo.
				if (GUI.changed) {
					this.silla.setPlegarReposapies(this.plegarReposapies);
					//También cambia el largo y hay que reactualizarlo
					this.largo = this.silla.getLargo ();
				}
			GUILayout.EndHorizontal();
		GUISimuladorBuilder.endPanel();

		// Botón de resetear valores
		if (GUISimuladorBuilder.createButton ("Restablecer Valores")) {
			// The reset changes the chair directly, so all seven fields, including both checkbox
			// values, are read back to keep the controls in step with it.
			this.silla.restablecerConfiguracion ();
			// Recolecto los valores de la silla
			this.ancho = silla.getAncho();	
			this.largo = silla.getLargo();
			this.peso = silla.getPeso();
			this.diametroDelantera = silla.getDiametroRuedasDelanteras();
			this.diametroTrasera = silla.getDiametroRuedasTraseras();
			this.zurdo = silla.isCambiarMandoPosIzquierda();
			this.plegarReposapies = this.silla.isPlegarReposapies();
		}
		
		GUILayout.BeginHorizontal();
		GUILayout.EndHorizontal();
	}
}
