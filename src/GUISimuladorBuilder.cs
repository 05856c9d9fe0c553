using System;
using UnityEngine;

/**
 * <summary>Builder encargado de crear una colección de controles de la interfaz de usuario.</summary>
 */
public static class GUISimuladorBuilder{

	/** <summary>Ajuste de tamaño para los labels de accesibilidad con un texto e icono.</summary>*/
	private const float AJUSTE_WIDTH_LABELS = -85;
	
	/** <summary>Tamaño del espacio entre elementos en la interfaz de usuario.</summary>*/
	private const float SPACE_SIZE = 10F;
	
	/** <summary>Ruta al icono de 'no pasa' en los recursos.</summary>*/
	private const string NO_PASS_ICON_PATH = "GUI/Sources/noPass";
	
	/** <summary>Ruta al icono de 'pasa' en los recursos.</summary>*/
	private const string PASS_ICON_PATH = "GUI/Sources/pass";
	
	/** <summary>Ruta al icono de 'pasa con reservas' en los recursos.</summary>*/
	private const string SEMIPASS_ICON_PATH = "GUI/Sources/semiPass";
	
	/** <summary>Colección de skins de estilos de controles disponibles.</summary>*/
	private static GUISkins skins;
	
	/** <summary>Imagen de 'pass' de accesibilidad.</summary>*/
	private static Texture2D passTexture;
	
	/** <summary>Imagen de 'noPass' de accesibilidad.</summary>*/
	private static Texture2D noPassTexture;
	
	/** <summary>Imagen de 'semiPass' de accesibilidad.</summary>*/
	private static Texture2D semiPassTexture;
	
	/** <summary>Etiqueta y texto del último campo real en el que escribió el usuario.</summary>*/
	private static string etiquetaFloat, textoFloat;

	/** <summary>Constructor estático que carga las texturas de los elementos de accesibilidad y las skin
	 * de estilos predeterminadas.</summary>*/
	static GUISimuladorBuilder(){
		//Obtiene la colección de skins
		skins = GUISkins.getInstance();
		
		//Carga las texturas de accesibilidad
		passTexture = Resources.Load<Texture2D>(PASS_ICON_PATH);
		noPassTexture = Resources.Load<Texture2D>(NO_PASS_ICON_PATH);
		semiPassTexture = Resources.Load<Texture2D>(SEMIPASS_ICON_PATH);
	}

	/**
	 * <summary>Crea un control de tipo 'slider' en la interfaz de usuario.</summary>
	 * <param name="value">El valor actual del slider.</param>
	 * <param name="leftValue">El valor minimo del slider.</param>
	 * <param name="rightValue">El valor maximo del slider.</param>
	 * <param name="width">El ancho deseado para el slider.</param>
	 */
	public static float createHorizontalSlider(float value, float leftValue, float rightValue, int width){
		// GUI.skin is global IMGUI state, so the editor skin set here stays in force for every
		// later GUI call this frame, not only for this slider.
		GUI.skin = skins.editorSkin;
		return GUILayout.HorizontalSlider(value, leftValue, rightValue,
		                                  skins.editorSkin.GetStyle("horizontalslider"),
		                                  skins.editorSkin.GetStyle("horizontalsliderthumb"),
		                                  GUILayout.MinWidth(width),
		                                  GUILayout.MaxWidth(width));
	}
	
	/**
	 * <summary>Crea un control de tipo 'slider' en la interfaz de usuario con valores numéricos tanto
	 * a la izquierda del control como a la derecha.</summary>
	 * <param name="value">El valor actual del slider.</param>
	 * <param name="leftValue">El valor minimo del slider.</param>
	 * <param name="rightValue">El valor maximo del slider.</param>
	 * <param name="width">El ancho deseado para el slider.</param>
	 */
	public static float createComplexHorizontalSlider(float value, float leftValue, float rightValue, int width){
		// Without metrics, the ends show bare numbers and unitname is ignored.
		return createComplexHorizontalSlider(value, leftValue, rightValue, width, false, null);
	}
	
	/**
	 * <summary>Crea un control de tipo 'slider' en la interfaz de usuario con valores numéricos tanto
	 * a la izquierda del control como a la derecha.</summary>
	 * <param name="value">El valor actual del slider.</param>
	 * <param name="leftValue">El valor minimo del slider.</param>
	 * <param name="rightValue">El valor maximo del slider.</param>
	 * <param name="width">El ancho deseado para el slider.</param>
	 * <param name="metrics">True si se desea mostrar el nombre de unidad del valor a la izquierda y derecha
	 * del slider, false en caso contrario.</param>
	 * <param name="unitname">El nombre de unidad a mostrar a la izquierda y derecha del slider.</param>
	 */
	public static float createComplexHorizontalSlider(float value, float leftValue, float rightValue, int width, bool metrics, string unitname){
		float result = 0;	
		GUI.skin = skins.editorSkin;
		
		//Primera parte del slider -> Valor mínimo a la izquierda
		GUILayout.BeginHorizontal();
		
		// With metrics and no unit name, the unit comes from MetricsUtil for each end value
		// separately, so the two ends may show different units.
		if (metrics) {
			if (unitname != null && unitname != string.Empty){
				GUILayout.Label(string.Empty + leftValue + " " + unitname);
			}else{
				GUILayout.Label(string.Empty + MetricsUtil.getUnitValue(leftValue) + " " +
				                MetricsUtil.getUnitName(leftValue));
			}
		}else{
			GUILayout.Label(string.Empty + leftValue);
		}
			
		//Valor del slider
		result = createHorizontalSlider(value, leftValue, rightValue, width);
		
		//Valor máximo a la derecha
		if (metrics) {
			if (unitname != null && unitname != string.Empty){
				GUILayout.Label(string.Empty + rightValue + " " + unitname);
			}else{
				GUILayout.Label(string.Empty + MetricsUtil.getUnitValue(rightValue) + " " +
				                MetricsUtil.getUnitName(rightValue));
			}
		}else{
			GUILayout.Label(string.Empty + rightValue);
		}
		
		// Every BeginHorizontal must be matched with an End in the same frame, or IMGUI layout
		// raises errors.
		GUILayout.EndHorizontal();
		
		return result;
	}
	
	/**
	 * <summary>Crea un control de tipo 'checkbox' en la interfaz de usuario.</summary>
	 * <param name="label">El nombre del valor en el control.</param>
	 * <param name="check">La selección o no de la caja.</param>
	 */	
	public static bool createCheckBox(string label, bool check){
		return createCheckBox(label, check,
		                      "Marque o desmarque la caja pulsando sobre el icono azul");
	}		

	/**
	 * <summary>Crea un control de tipo 'checkbox' en la interfaz de usuario.</summary>
	 * <param name="label">El nombre del valor en el control.</param>
	 * <param name="check">La selección o no de la caja.</param>
	 * <param name="tooltip">El texto a mostrar cuando el ratón pase por encima del control.</param>
	 */	
	public static bool createCheckBox(string label, bool check, string tooltip){
		bool result;
		GUIContent content = new GUIContent(label, tooltip);
		GUIStyle style = skins.editorSkin.customStyles[0];
		float w = style.CalcSize(content).x;
		
		// The row is capped at the label's measured width plus 20 for the box, so long labels do
		// not stretch the row.
		GUILayout.BeginHorizontal(GUILayout.MaxWidth(w + 20));
		// The toggle has no text of its own. The label drawn next to it carries the text and the
		// tooltip.
		result = GUILayout.Toggle( check, string.Empty, skins.editorSkin.GetStyle("Toggle"),
		                          skins.checkboxLayoutOptions);
		GUILayout.Label(content, style, skins.defaultLayoutOptions);
		GUILayout.EndHorizontal();
		return result;
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'cuadro de texto' en la interfaz de usuario.</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="text">El texto a mostrar en el campo.</param>
	 */
	public static string createTextField(string label, string text){
		// A null or empty label draws no label row, only the field.
		if (label != null && label != string.Empty) {
			GUILayout.Label(new GUIContent(label, "Escriba en el campo de abajo el texto deseado"),
			                skins.editorSkin.customStyles[0], skins.defaultLayoutOptions);
		}
		
		return GUILayout.TextField(text, skins.editorSkin.customStyles[8], skins.defaultLayoutOptions);		
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'cuadro de texto' en la interfaz de usuario.</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="value">El valor a mostrar en el campo.</param>
	 */
	public static int createIntField(string label, int value){
		// A null or empty label draws no label row, only the field.
		if (label != null && label != string.Empty) {
			GUILayout.Label(new GUIContent(label, "Escriba en el campo de abajo el valor numérico deseado"),
			                skins.editorSkin.customStyles[0], skins.defaultLayoutOptions);
		}
		
		int result;
		// IMGUI returns the edited text on each call. A string that is not a whole number, such as
		// "12a" or an empty field, keeps the previous value. Because the field is redrawn from the
		// value every frame, an invalid character cannot stay on screen.
		if (!int.TryParse(GUILayout.TextField(value.ToString(),
		                                     skins.editorSkin.customStyles[8], 
		                                     skins.defaultLayoutOptions), out result)){
			// When parsing fails, the caller's value is returned, so the caller can always store
			// the result back unchanged.
			result = value;
		}
		return result;
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'combobox' con elementos de la enumeración
	 * deseada.</summary>
	 * <param name="label">El nombre del elmento a mostrar al usuario.</param>
	 * <param name="selectedItem">El valor seleccionado inicialmente, cuando el 'combobox' no ha sido pulsado.</param>
	 */
	public static Enum createEnumComboBox(string label, Enum selectedItem){
		return createEnumComboBox(label, selectedItem,
		                          "Pulse para cambiar la selección del elemento\nen la lista de elementos disponibles");
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'combobox' con elementos de la enumeración
	 * deseada.</summary>
	 * <param name="label">El nombre del elmento a mostrar al usuario.</param>
	 * <param name="selectedItem">El valor seleccionado inicialmente, cuando el 'combobox' no ha sido pulsado.</param>
	 * <param name="tooltip">El texto a mostrar cuando el ratón esté encima del control.</param>
	 */
	public static Enum createEnumComboBox(string label, Enum selectedItem, string tooltip){
		Array valores = Enum.GetValues(selectedItem.GetType());
		int indice = Array.IndexOf(valores, selectedItem);
		if (label != null && label != string.Empty) {
			GUILayout.Label(new GUIContent(label, tooltip),
			                skins.editorSkin.customStyles[0], skins.defaultLayoutOptions);
		}
		//Cada pulsación pasa al siguiente valor de la enumeración
		if (GUILayout.Button(selectedItem.ToString(), skins.editorSkin.GetStyle("Button"), skins.defaultLayoutOptions)) {
			indice = (indice + 1) % valores.Length;
		}
		return (Enum) valores.GetValue(indice);
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'combobox' a partir de un array de cadenas de texto.</summary>
	 * <param name="label">El nombre del elmento a mostrar al usuario.</param>
	 * <param name="selectedIndex">El valor seleccionado inicialmente, cuando el 'combobox' no ha sido pulsado.</param>
	 * <param name="items">La colección de textos del combobox.</param>
	 */
	public static int createStringComboBox(string label, int selectedIndex, string[] items){
		if (label != null && label != string.Empty) {
			GUILayout.Label(new GUIContent(label, "Pulse para cambiar la selección del elemento\nen la lista de elementos disponibles"),
			                skins.editorSkin.customStyles[0], skins.defaultLayoutOptions);
		}
		//Cada pulsación pasa al siguiente texto de la lista
		if (GUILayout.Button(items[selectedIndex], skins.editorSkin.GetStyle("Button"), skins.defaultLayoutOptions)) {
			selectedIndex = (selectedIndex + 1) % items.Length;
		}
		return selectedIndex;
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'selector de texturas' a partir de un array de indices.</summary>
	 * <param name="label">El nombre del elmento a mostrar al usuario.</param>
	 * <param name="selectedIndex">El índice seleccionado inicialmente.</param>
	 * <param name="items">La colección de texturas disponibles para seleccionar.</param>
	 */	
	public static int createTextureSelector(string label, int selectedIndex, GUIContent[] items, float width){
		createLabel(label, "Pulse sobre la textura deseada para seleccionarla", width);
		int result = selectedIndex;
		//Una casilla por textura, marcada la seleccionada
		for (int i = 0; i < items.Length; i++) {
			if (GUILayout.Toggle(i == selectedIndex, items[i], skins.editorSkin.GetStyle("Toggle"),
			                     skins.defaultLayoutOptions) && i != selectedIndex) {
				result = i;
			}
		}
		return result;
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'selector de imágenes de usuario' a partir de un array de indices.</summary>
	 * <param name="label">El nombre del elmento a mostrar al usuario.</param>
	 * <param name="selectedIndex">El índice seleccionado inicialmente.</param>
	 * <param name="items">La colección de texturas disponibles para seleccionar.</param>
	 */	
	public static int createUserSelector(string label, int selectedIndex, GUIContent[] items, float width){
		return createTextureSelector(label, selectedIndex, items, width);
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'cuadro de texto' en la interfaz de usuario para valores reales (float).</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="value">El valor a mostrar en el campo.</param>
	 */
	public static float createFloatField(string label, float value){
		return createFloatField(label, value, "Escriba en el campo de abajo el valor numérico deseado");
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'cuadro de texto' en la interfaz de usuario para valores reales (float).</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="value">El valor a mostrar en el campo.</param>
	 * <param name="tooltip">El texto a mostrar cuando el ratón pase por encima del control.</param>
	 */
	public static float createFloatField(string label, float value, string tooltip){
		return createFloatField(label, value, tooltip, false);
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'cuadro de texto' en la interfaz de usuario para valores reales (float).</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="value">El valor a mostrar en el campo.</param>
	 * <param name="tooltip">El texto a mostrar cuando el ratón pase por encima del control.</param>
	 * <param name="onlyPositives">Controla si el valor introducido por el usuario sólo puede ser
	 * positivo.</param>
	 */
	public static float createFloatField(string label, float value, string tooltip, bool onlyPositives){
		// A null or empty label draws no label row, only the field. The tooltip is shown only on
		// that label.
		if (label != null && label != string.Empty) {
			GUILayout.Label(new GUIContent(label, tooltip),
			                skins.editorSkin.customStyles[0], skins.defaultLayoutOptions);
		}
		
		float result;
		// float.ToString and float.TryParse both use the current culture, so the text shown and
		// the text read back agree on the decimal separator. The text last typed in this field is
		// shown again while it still reads as the value, so "1." stays while decimals are typed.
		string texto = label == etiquetaFloat && float.TryParse(textoFloat, out result) && result == value ?
		               textoFloat : value.ToString();
		string tecleado = GUILayout.TextField(texto, skins.editorSkin.customStyles[8], skins.defaultLayoutOptions);
		if (tecleado != texto) {
			etiquetaFloat = label;
			textoFloat = tecleado;
		}
		if (!float.TryParse(tecleado, out result)){
			// When parsing fails, for example a lone "-" or an empty field, the previous value is
			// kept.
			result = value;
		}
		//Control de positivos
		if (onlyPositives && result < 0) {
			result = 0;
		}
		
		return result;
	}
	
	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'botón'.</summary>
	 * <param name="label">La etiqueta del botón.</param>
	 * <param name="options">Los parámetros del layout con las opciones de tamaño del botón.</param>
	 */
	public static bool createButton(string label, params GUILayoutOption[] options){
		return createButton(new GUIContent(label, "Pulse para activar el botón"), options);
	}

	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'botón'.</summary>
	 * <param name="content">La etiqueta y el texto de ayuda del botón.</param>
	 * <param name="options">Los parámetros del layout con las opciones de tamaño del botón.</param>
	 */
	public static bool createButton(GUIContent content, params GUILayoutOption[] options){
		// With params, calling without options gives an empty array, not null. Default options are
		// used only when null is passed explicitly.
		if (options == null) {
			options = skins.defaultLayoutOptions;
		}
		return GUILayout.Button(content, skins.editorSkin.GetStyle("Button"), options);
	}
	
	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'label' con el estilo por defecto.</summary>
	 * <param name="label">El texto del label.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static void createLabel(string label, float width){
		createLabel(label, string.Empty, width);
	}

	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'label' con el estilo por defecto.</summary>
	 * <param name="label">El texto del label.</param>
	 * <param name="tooltip">El texto de ayuda del label.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static void createLabel(string label, string tooltip, float width){
        createLabel(new GUIContent(label, tooltip),
			        skins.editorSkin.customStyles[0], width);
	}
	
	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'label' con el estilo indicado.</summary>
	 * <param name="content">El texto del label junto con su texto de ayuda.</param>
	 * <param name="style">El estilo a aplicar en el label.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static void createLabel(GUIContent content, GUIStyle style, float width){
        // CalcHeight wraps the text at width plus AJUSTE_WIDTH_LABELS, so it measures narrower than
        // the width given. For example, a width of 300 wraps at 215; a height of 48 over a
        // lineHeight of 16 then asks for 3 lines.
        float height = style.CalcHeight(content, width + AJUSTE_WIDTH_LABELS);
		// The line count is a float quotient, not rounded here, and getLayoutOptionsNumLines turns
		// it into the label's size options.
		GUILayout.Label(content, style,
		                skins.getLayoutOptionsNumLines(height/style.lineHeight));
	}
	
	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'label' con el estilo para 'cumple normas'
	 * y un texto acompañado de un icono de 'pasa'.</summary>
	 * <param name="label">El texto del label.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static void createPassLabel(string label, float width){
		createPassLabel(label, width, true);
	}

	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'label' con el estilo para 'cumple normas'
	 * y un texto acompañado de un icono de 'pasa'.</summary>
	 * <param name="label">El texto del label.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 * <param name="showIcon">Controla si se debe mostrar el icono de 'pass'.</param>
	 */
	public static void createPassLabel(string label, float width, bool showIcon){
		GUIContent content;
		
		if (showIcon) {
			content = new GUIContent(label, passTexture);
		}else{
			content = new GUIContent(label);
		}
		GUIStyle style = skins.editorSkin.customStyles[4];
        // Same sizing rule as createLabel: wrap at width minus 85 and divide the height by
        // lineHeight. The icon, when present, is part of the measured content, so it affects the
        // line count.
        float height = style.CalcHeight(content, width + AJUSTE_WIDTH_LABELS);
		GUILayout.Label(content, style,
		                skins.getLayoutOptionsNumLines(height/style.lineHeight));
	}
	
	
	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'label' con el estilo para 'no cumple normas'
	 * y un texto acompañado de un icono de 'no pasa'.</summary>
	 * <param name="label">El texto del label.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static void createNoPassLabel(string label, float width){
		createNoPassLabel(label, width, true);
	}

	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'label' con el estilo para 'no cumple normas'
	 * y un texto acompañado de un icono de 'no pasa'.</summary>
	 * <param name="label">El texto del label.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 * <param name="showIcon">Controla si se debe mostrar el icono de 'noPass'.</param>
	 */
	public static void createNoPassLabel(string label, float width, bool showIcon){
		GUIContent content;
		
		if (showIcon) {
			content = new GUIContent(label, noPassTexture);
		}else{
			content = new GUIContent(label);
		}

		GUIStyle style = skins.editorSkin.customStyles[5];
        // Same sizing rule as createLabel: wrap at width minus 85 and divide the height by
        // lineHeight to get the line count.
        float height = style.CalcHeight(content, width + AJUSTE_WIDTH_LABELS);
		GUILayout.Label(content, style,
		                skins.getLayoutOptionsNumLines(height/style.lineHeight));
	}
	
	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'label' con el estilo para 'cumple normas parcialmente'
	 * y un texto acompañado de un icono de 'pasa con reservas'.</summary>
	 * <param name="label">El texto del label.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static void createSemiPassLabel(string label, float width){
		createSemiPassLabel(label, width, true);
	}

	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'label' con el estilo para 'cumple normas parcialmente'
	 * y un texto acompañado de un icono de 'pasa con reservas'.</summary>
	 * <param name="label">El texto del label.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 * <param name="showIcon">Controla si se debe mostrar el icono de 'semiPass'.</param>
	 */
	public static void createSemiPassLabel(string label, float width, bool showIcon){
		GUIContent content;
		
		if (showIcon) {
			content = new GUIContent(label, semiPassTexture);
		}else{
			content = new GUIContent(label);
		}

		GUIStyle style = skins.editorSkin.customStyles[18];
        // Same sizing rule as createLabel: wrap at width minus 85 and divide the height by
        // lineHeight to get the line count.
        float height = style.CalcHeight(content, width + AJUSTE_WIDTH_LABELS);
		GUILayout.Label(content, style,
		                skins.getLayoutOptionsNumLines(height/style.lineHeight));
	}		
	
	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'campo de accesibilidad'
	 * que muestra un icono de cumple o no cumple normativas de accesibilidad junto con
	 * un label de una sola línea con los valores de las
	 * propiedades de accesibilidad.</summary>
	 * <param name="label">El texto del label.</param>
	 * <param name="valor">El valor de la propiedad a mostrar al usuario (sin unidades).</param>
	 * <param name="pass">Indica si el elemento pasa las normativas.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static void createAccesField(string label, float valor, bool pass, float width){
		// The raw value is split into a display value and a unit name before it reaches the
		// overload, so the caller passes the property in its base form.
		createAccesField(label, MetricsUtil.getUnitValue(valor), pass,
		                 MetricsUtil.getUnitName(valor), width);
	}

	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'campo de accesibilidad'
	 * que muestra un icono de cumple o no cumple normativas de accesibilidad junto con
	 * un label de una sola línea con los valores de las
	 * propiedades de accesibilidad.</summary>
	 * <param name="label">El texto del label.</param>
	 * <param name="valor">El valor de la propiedad a mostrar al usuario (sin unidades).</param>
	 * <param name="pass">Indica si el elemento pasa las normativas.</param>
	 * <param name="unitName">El nombre de la unidad a usar para mostrar el valor de la propiedad
	 * al usuario.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static void createAccesField(string label, float valor, bool pass,
	                                    string unitName, float width){
		GUIStyle accesLabelStyle;
		GUIStyle valueFieldStyle;
		Texture2D accesIcon;
		string valueFieldMsg;
		
		//Elegimos el estilo, icono y mensaje a usar
		if (pass) {
			// Pass uses style 4 for the label and 6 for the value. The same style 4 is used by
			// createPassLabel and the 'pass' fold-out panel, so they look alike.
			accesLabelStyle = skins.editorSkin.customStyles[4];
			valueFieldStyle = skins.editorSkin.customStyles[6];
			accesIcon = passTexture;
            valueFieldMsg = "Cumple con la normativa de accesibilidad";
		}else{
			// No pass uses style 5 for the label and 7 for the value, matching createNoPassLabel
			// and the 'Nula' fold-out panel.
			accesLabelStyle = skins.editorSkin.customStyles[5];
			valueFieldStyle = skins.editorSkin.customStyles[7];
			accesIcon = noPassTexture;
            valueFieldMsg = "No cumple con la normativa de accesibilidad";			
		}
		
		//Creamos los controles correspondientes
        GUIContent content = new GUIContent(label, accesIcon, valueFieldMsg);
        // Only the first label, with its icon, is sized by line count. The value label that
        // follows uses the default options whatever its length.
        float height = accesLabelStyle.CalcHeight(content, width + AJUSTE_WIDTH_LABELS);
		GUILayout.Label(content, accesLabelStyle,
		                skins.getLayoutOptionsNumLines(height/accesLabelStyle.lineHeight));
        // The value and unit are joined with one space, so 2.5 with "m" shows as "2.5 m". A null
        // unitName leaves a trailing space.
        content = new GUIContent(valor + " " + unitName, valueFieldMsg);
		GUILayout.Label(content, valueFieldStyle, skins.defaultLayoutOptions);
	}

	/**
	 * <summary>Crea un elemento de la interfaz de usuario de tipo 'label' con el estilo 'info'.</summary>
	 * <param name="label">El texto del label.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static void createInfoField(string label, float width){
		GUIContent content = new GUIContent(label);
		GUIStyle style = skins.editorSkin.customStyles[3];
        // The height is measured on a GUIContent, but the label is drawn from the plain string, so
        // both must carry the same text for the line count to match.
        float height = style.CalcHeight(content, width + AJUSTE_WIDTH_LABELS);
		GUILayout.Label(label, style,
		                skins.getLayoutOptionsNumLines(height / style.lineHeight));		
	}

	/**
	 * <summary>Crea un elemento de tipo 'objeto' en la interfaz de usuario que muestra el nombre
	 * del objeto en un campo de texto.</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="objeto">El objeto a mostrar en el campo.</param>
	 * <param name="tipo">El tipo de los objetos que pueden ser seleccionados del campo.</param>
	 */
	public static UnityEngine.Object createObjectField(string label, UnityEngine.Object objeto, Type tipo){
		return createObjectField(label, objeto, tipo,
		                         "Arrastre el objeto deseado al campo\no bien pulse el botón de la derecha del campo\npara seleccionar el objeto de una lista de objetos disponibles");
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'objeto' en la interfaz de usuario que muestra el nombre
	 * del objeto en un campo de texto.</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="objeto">El objeto a mostrar en el campo.</param>
	 * <param name="tipo">El tipo de los objetos que pueden ser seleccionados del campo.</param>
	 * <param name="tooltip">El texto a mostrar cuando el ratón pase por encima del control.</param>
	 */
	public static UnityEngine.Object createObjectField(string label, UnityEngine.Object objeto, Type tipo,
	                                                    string tooltip){
		return createObjectField(label, objeto, tipo, tooltip, 1);
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'objeto' en la interfaz de usuario que muestra el nombre
	 * del objeto en un campo de texto.</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="objeto">El objeto a mostrar en el campo.</param>
	 * <param name="tipo">El tipo de los objetos que pueden ser seleccionados del campo.</param>
	 * <param name="tooltip">El texto a mostrar cuando el ratón pase por encima del control.</param>
	 * <param name="numLines">El número de líneas del campo de texto.</param>
	 */
	public static UnityEngine.Object createObjectField(string label, UnityEngine.Object objeto, Type tipo,
	                                    string tooltip, int numLines){
		// Unlike the text fields, this label is drawn even when it is empty.
		GUILayout.Label(new GUIContent(label, tooltip),
			                skins.editorSkin.customStyles[0], skins.defaultLayoutOptions);
		return createObjectField(objeto, tipo, numLines);
	}

	/**
	 * <summary>Crea un elemento de tipo 'objeto' en la interfaz de usuario que muestra el nombre
	 * del objeto en un campo de texto.</summary>
	 * <param name="objeto">El objeto a mostrar en el campo.</param>
	 * <param name="tipo">El tipo de los objetos que pueden ser seleccionados del campo.</param>
	 */
	public static UnityEngine.Object createObjectField(UnityEngine.Object objeto, Type tipo){
		return createObjectField(objeto, tipo, 1);
	}

	/**
	 * <summary>Crea un elemento de tipo 'objeto' en la interfaz de usuario que muestra el nombre
	 * del objeto en un campo de texto.</summary>
	 * <param name="objeto">El objeto a mostrar en el campo.</param>
	 * <param name="tipo">El tipo de los objetos que pueden ser seleccionados del campo.</param>
	 * <param name="numLines">El número de líneas del campo de texto.</param>
	 */
	public static UnityEngine.Object createObjectField(UnityEngine.Object objeto, Type tipo, int numLines){
		// The typed text is not read back. The field only displays the name, empty while no object
		// is assigned, and the same object is returned.
		GUILayout.TextField(objeto != null ? objeto.name : string.Empty, skins.editorSkin.customStyles[8],
		                    skins.getLayoutOptionsNumLines(numLines));
		return objeto;
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'textura' en la interfaz de usuario.</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="texture">El objeto a mostrar en el campo.</param>
	 * <param name="tooltip">El texto a mostrar cuando el ratón pase por encima del control.</param>
	 */
	public static Texture2D createTextureField(string label, Texture2D texture, string tooltip){
		GUILayout.Label(new GUIContent(label, tooltip),
			                skins.editorSkin.customStyles[0], skins.defaultLayoutOptions);
		//Muestra la textura con su nombre; no se puede cambiar desde aquí
		GUILayout.Label(new GUIContent(texture != null ? texture.name : string.Empty, texture),
		                skins.editorSkin.customStyles[8], skins.defaultLayoutOptions);
		return texture;
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'color field' para elegir un color.</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="color">El color a seleccionar.</param>
	 */
	public static Color createColorField(string label, Color color){
		return createColorField(label, color,
		                        "Pulse en el campo para abrir el selector de colores\no pulse sobre el icono cuentagotas para seleccionar un color de la pantalla");
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'color field' para elegir un color.</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="color">El color a seleccionar.</param>
	 * <param name="tooltip">El texto a mostrar cuando el ratón pase por encima del control.</param>
	 */
	public static Color createColorField(string label, Color color, string tooltip){
		GUILayout.Label(new GUIContent(label, tooltip),
			                skins.editorSkin.customStyles[0], skins.defaultLayoutOptions);
		//Un slider por componente del color, de 0 a 1
		return new Color(createFloatSlider("R:", color.r, 0f, 1f),
		                 createFloatSlider("G:", color.g, 0f, 1f),
		                 createFloatSlider("B:", color.b, 0f, 1f),
		                 createFloatSlider("A:", color.a, 0f, 1f));
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'intSlider' en el que el usuario puede elegir valores
	 * mediante un control de tipo botón que indica el valor seleccionado entre dos extremos.</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="value">El valor inicial a mostrar en el slider.</param>
	 * <param name="leftValue">El valor mínimo que se puede seleccionar.</param>
	 * <param name="rightValue">El valor máximo que se puede seleccionar.</param>
	 */
	public static int createIntSlider(string label, int value, int leftValue, int rightValue){
		GUILayout.Label(new GUIContent(label,
		                               "Deslize el botón a la izquierda para elegir valores menores al actual.\nDeslize el botón a la derecha para elegir valores mayores al actual."),
			                skins.editorSkin.customStyles[0], skins.defaultLayoutOptions);
		// The cast truncates the float position toward zero, so a thumb at 3.9 returns 3.
		return (int) createHorizontalSlider(value, leftValue, rightValue, 300);
	}

	/**
	 * <summary>Crea un elemento de tipo 'floatSlider' en el que el usuario puede elegir valores
	 * mediante un control de tipo botón que indica el valor seleccionado entre dos extremos.</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="value">El valor inicial a mostrar en el slider.</param>
	 * <param name="leftValue">El valor mínimo que se puede seleccionar.</param>
	 * <param name="rightValue">El valor máximo que se puede seleccionar.</param>
	 */
	public static float createFloatSlider(string label, float value, float leftValue, float rightValue){
		return createFloatSlider(label, value, leftValue, rightValue,
		                         "Deslize el botón a la izquierda para elegir valores menores al actual.\nDeslize el botón a la derecha para elegir valores mayores al actual.");
	}

	/**
	 * <summary>Crea un elemento de tipo 'floatSlider' en el que el usuario puede elegir valores
	 * mediante un control de tipo botón que indica el valor seleccionado entre dos extremos.</summary>
	 * <param name="label">El nombre del campo a mostrar al usuario.</param>
	 * <param name="value">El valor inicial a mostrar en el slider.</param>
	 * <param name="leftValue">El valor mínimo que se puede seleccionar.</param>
	 * <param name="rightValue">El valor máximo que se puede seleccionar.</param>
	 * <param name="tooltip">El texto a mostrar cuando el ratón pase por encima del control.</param>
	 */
	public static float createFloatSlider(string label, float value, float leftValue,
	                                       float rightValue, string tooltip){
		GUILayout.Label(new GUIContent(label, tooltip),
			                skins.editorSkin.customStyles[0], skins.defaultLayoutOptions);
		return createHorizontalSlider(value, leftValue, rightValue, 300);
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'vector2' - un elemento compuesto de un label para
	 * mostrar el nombre del control al usuario y dos campos en los que introducir el valor x e y
	 * del vector.</summary>
	 * <param name="label">El nombre del control a mostrar al usuario.</param>
	 * <param name="value">El vector2 a mostrar inicialmente.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static Vector2 createVector2Field(string label, Vector2 value, float width){
		createLabel(label,
		            "Escriba el valor X e Y en los campos siguientes", width);
		// The X field is drawn before the Y field because the initializer runs in order, and that
		// order sets their layout.
		return new Vector2{
			x = createFloatField("X:", value.x),
			y = createFloatField("Y:", value.y)
		};
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'título' un label con un formato predeterminado.</summary>
	 * <param name="label">El nombre del control a mostrar al usuario.</param>
	 */
	public static void createTitleLabel(string label){
		GUILayout.Label(label, skins.editorSkin.customStyles[2], skins.defaultLayoutOptions);
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'fold out panel' un label con un formato predeterminado
	 * que muestra la selección de accesibilidad correspondiente.</summary>
	 * <param name="foldout">El estado del control, si está desplegado o no.</param>
	 * <param name="title">El título del control.</param>
	 * <param name="pass">El elemento de la UI cumple normas de accesibilidad.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static bool createAccesFoldOutPanel(bool foldout, string title, bool pass, float width){
		// A boolean maps only to Total or Nula. The 'partial' look needs the overload that takes
		// ACCESIBILIDAD.
		if (pass) {
			return createAccesFoldOutPanel(foldout, title, Entidad.ACCESIBILIDAD.Total, width);
		}else{
			return createAccesFoldOutPanel(foldout, title, Entidad.ACCESIBILIDAD.Nula, width);
		}
	}

	/**
	 * <summary>Crea un elemento de tipo 'fold out panel' un label con un formato predeterminado
	 * que muestra la selección de accesibilidad correspondiente.</summary>
	 * <param name="foldout">El estado del control, si está desplegado o no.</param>
	 * <param name="title">El título del control.</param>
	 * <param name="accesibilidad">El grado en que el elemento de la UI cumple normas de accesibilidad.</param>
	 * <param name="width">El ancho máximo deseado para el label - si el label excede el ancho máximo,
	 * aumentará el número de lineas del mismo para que el texto entre en líneas a lo sumo
	 * igual al ancho máximo.</param>
	 */
	public static bool createAccesFoldOutPanel(bool foldout, string title,
	                                            Entidad.ACCESIBILIDAD accesibilidad, float width){
		GUIStyle labelStyle;
		Texture2D icon;
		string msg;
		
		// Any value other than Nula or Parcial, including Total, falls into the 'pass' branch.
		switch(accesibilidad){
		case Entidad.ACCESIBILIDAD.Nula:
			labelStyle = skins.editorSkin.customStyles[5];
			icon = noPassTexture;
			msg = "No cumple con la normativa de accesibilidad";
			break;
		case Entidad.ACCESIBILIDAD.Parcial:
			labelStyle = skins.editorSkin.customStyles[18];
			icon = semiPassTexture;
			msg = "Cumple de forma parcial la normativa de accesibilidad";
			break;
		case Entidad.ACCESIBILIDAD.Total:
		default:
			labelStyle = skins.editorSkin.customStyles[4];
			icon = passTexture;
			msg = "Cumple con la normativa de accesibilidad";
			break;
		}
		
		// Only the expanded state hides the icon. The style and tooltip still follow the
		// accessibility level.
		if (foldout) {//Esconde el icono cuando esté mostrándose el panel - para ahorrar espacio
			icon = null;
		}
		
		// The initial true is always overwritten by the Toggle result.
		bool result = true;
		// Must be closed by the EndHorizontal below in the same call.
		GUILayout.BeginHorizontal();
		// Toggle returns the new expanded state. The caller must store it and pass it back next
		// frame, or the panel will not stay open.
		result = GUILayout.Toggle(foldout, string.Empty,
		                          skins.editorSkin.customStyles[14],
		                          skins.checkboxLayoutOptions);
		createLabel(new GUIContent(title, icon, msg), labelStyle, width);
		GUILayout.EndHorizontal();
		
		return result;
	}
	
	/**
	 * <summary>Crea un elemento de tipo 'fold out panel' un label con un formato predeterminado.</summary>
	 * <param name="foldout">El estado del control, si está desplegado o no.</param>
	 * <param name="title">El título del control.</param>
	 */
	public static bool createFoldOutPanel(bool foldout, string title){
		bool result = true;
		// Must be closed by the EndHorizontal below in the same call.
		GUILayout.BeginHorizontal();
		result = GUILayout.Toggle(foldout, string.Empty, skins.editorSkin.customStyles[14],
		                          skins.checkboxLayoutOptions);
		GUILayout.Label(new GUIContent(title, "Pinche en el icono flecha para collapsar o expandir el panel"),
			                skins.editorSkin.customStyles[0],
			                skins.defaultLayoutOptions);
		GUILayout.EndHorizontal();
		
		return result;
	}
	
	/**
	 * <summary>Comienza un panel.</summary>
	 */
	public static void beginPanel(){
		beginPanel(1);
	}
	
	/**
	 * <summary>Comienza un panel con borde del color de normativa de accesibilidad.</summary>
	 * <param name="pass">Controla el estilo de panel a aplicar, false si no pasa la normativa
	 * de accesibilidad, true si la cumple.</param>
	 */
	public static void beginPassPanel(bool pass){
		GUIStyle style;
		
		if (pass) {
			style = skins.editorSkin.customStyles[15];
		}else{
			style = skins.editorSkin.customStyles[16];
		}
		
		// The caller must close this with endPanel.
		GUILayout.BeginVertical(style, skins.defaultLayoutOptions);
	}
	
	/**
	 * <summary>Comienza un panel con un número de líneas determinado.</summary>
	 * <param name="numLines">El número de líneas que debe de tener el panel.</param>
	 */
	public static void beginPanel(int numLines){
		// The caller must close this with endPanel. The panel height comes from the line count.
		GUILayout.BeginVertical(skins.editorSkin.customStyles[13],
		                        skins.getLayoutOptionsNumLines(numLines));
	}
	
	/**
	 * <summary>Finaliza un panel.</summary>
	 */
	public static void endPanel(){
		GUILayout.EndVertical();
	}
	
	/**
	 * <summary>Crea una separación entre elementos de la UI.</summary>
	 */
	public static void Separator(){
		GUILayout.Space(SPACE_SIZE);
	}
	
	/**
	 * <summary>Inicia un panel en el que se pueden colocar controles de la UI y que sus contenidos se
	 * muestren controlados por un control de tipo scroll.</summary>
	 * <param name="scrollPos">La posición actual del scroll con los elementos de la UI.</param>
	 */
	public static Vector2 BeginScrollView(Vector2 scrollPos){
		// The caller stores the returned position for the next frame and closes the view with
		// EndScrollView.
		return GUILayout.BeginScrollView(scrollPos);
	}
	
	/**
	 * <summary>Inicia un panel en el que se pueden colocar controles de la UI y que sus contenidos se
	 * muestren controlados por un control de tipo scroll.</summary>
	 * <param name="scrollPos">La posición actual del scroll con los elementos de la UI.</param>
	 * <param name="scrollHeight">La altura máxima deseada del scroll.</param>
	 */
	public static Vector2 BeginScrollView(Vector2 scrollPos, float scrollHeight){
		// The height fixes the view's size, and content taller than it scrolls.
		return GUILayout.BeginScrollView(scrollPos, GUILayout.Height(scrollHeight));
	}	

	/**
	 * <summary>Finaliza un panel 'scroll view'.</summary>
	 */
	public static void EndScrollView(){
		GUILayout.EndScrollView();
	}
	
}
