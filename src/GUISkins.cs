using UnityEngine;

/// <summary>
/// Colección de skins de estilos de controles de la interfaz de usuario del simulador.
/// La skin del editor se construye en código: sus estilos propios (customStyles) ocupan los índices
/// que lee GUISimuladorBuilder, y los índices que no se usan llevan un nombre de reserva para que el
/// resto no se desplace.
/// </summary>
public class GUISkins {

	/// <summary>Altura en píxeles de una línea de texto de los controles.</summary>
	private const float ALTO_LINEA = 16f;

	/// <summary>Ancho y alto en píxeles de la caja de las casillas de verificación.</summary>
	private const float TAMANIO_CHECKBOX = 20f;

	/// <summary>Tamaño de letra de los títulos.</summary>
	private const int TAMANIO_TITULO = 16;

	/// <summary>Nombres de los estilos propios de la skin del editor, por índice.</summary>
	private static readonly string[] NOMBRES_ESTILOS = {
		"label",			// 0
		"unused1",			// 1
		"title",			// 2
		"info",				// 3
		"pass",				// 4
		"noPass",			// 5
		"passValue",		// 6
		"noPassValue",		// 7
		"textField",		// 8
		"unused9",			// 9
		"unused10",			// 10
		"unused11",			// 11
		"unused12",			// 12
		"panel",			// 13
		"foldout",			// 14
		"passPanel",		// 15
		"noPassPanel",		// 16
		"semiPassPanel",	// 17
		"semiPass"			// 18
	};

	/// <summary>Instancia única de la colección.</summary>
	private static GUISkins instance;

	/// <summary>Skin con los estilos de los paneles de accesibilidad.</summary>
	public GUISkin editorSkin;

	/// <summary>Opciones de layout por defecto de los controles.</summary>
	public GUILayoutOption[] defaultLayoutOptions;

	/// <summary>Opciones de layout de las casillas de verificación.</summary>
	public GUILayoutOption[] checkboxLayoutOptions;

	/// <summary>
	/// Obtiene la instancia única de la colección de skins, creándola la primera vez.
	/// </summary>
	/// <returns>La colección de skins</returns>
	public static GUISkins getInstance() {
		if (instance == null) {
			instance = new GUISkins();
		}
		return instance;
	}

	/// <summary>
	/// Construye la skin del editor y las opciones de layout.
	/// </summary>
	private GUISkins() {
		editorSkin = new GUISkin();
		editorSkin.name = "editorSkin";

		GUIStyle[] estilos = new GUIStyle[NOMBRES_ESTILOS.Length];
		for (int i = 0; i < estilos.Length; i++) {
			estilos[i] = new GUIStyle();
			estilos[i].name = NOMBRES_ESTILOS[i];
			estilos[i].wordWrap = true;
		}
		estilos[2].fontSize = TAMANIO_TITULO;
		estilos[8].wordWrap = false;
		editorSkin.customStyles = estilos;

		//Estilos con nombre que pide GUISimuladorBuilder
		editorSkin.label = estilos[0];
		editorSkin.textField = estilos[8];
		editorSkin.button = crearEstilo("Button");
		editorSkin.toggle = crearEstilo("Toggle");
		editorSkin.horizontalSlider = crearEstilo("horizontalslider");
		editorSkin.horizontalSliderThumb = crearEstilo("horizontalsliderthumb");

		defaultLayoutOptions = new GUILayoutOption[] { GUILayout.ExpandWidth(true) };
		checkboxLayoutOptions = new GUILayoutOption[] { GUILayout.Width(TAMANIO_CHECKBOX),
		                                                GUILayout.Height(TAMANIO_CHECKBOX) };
	}

	/// <summary>
	/// Obtiene las opciones de layout de un control con un número de líneas de texto.
	/// </summary>
	/// <param name="numLines">El número de líneas (se redondea hacia arriba, como mínimo una)</param>
	/// <returns>Las opciones de layout con la altura de esas líneas</returns>
	public GUILayoutOption[] getLayoutOptionsNumLines(float numLines) {
		int lineas = Mathf.Max(1, Mathf.CeilToInt(numLines));
		return new GUILayoutOption[] { GUILayout.ExpandWidth(true),
		                               GUILayout.Height(lineas * ALTO_LINEA) };
	}

	/// <summary>
	/// Crea un estilo de una línea con el nombre indicado.
	/// </summary>
	/// <param name="nombre">El nombre del estilo</param>
	/// <returns>El estilo creado</returns>
	private static GUIStyle crearEstilo(string nombre) {
		GUIStyle estilo = new GUIStyle();
		estilo.name = nombre;
		return estilo;
	}
}
