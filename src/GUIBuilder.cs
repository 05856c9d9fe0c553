using System;
using UnityEngine;

/**
 * Clase de utilidad que genera el objeto GUIBuilder
 * referenciando el script correcto de Código Abierto
 * o de Código Cerrado.
 * 
 * Se ha generado por abordar el problema puntual del
 * Script de Código Cerrado como una implementación
 * ENUM y no encontrarse su equivalente en Código Abierto.
 * 
 * Todo el resto de Scripts de Código Cerrado podrían
 * seguir utilizando las funcionalidades de Código
 * Abierto puesto que se pueden sobrecargar los métodos
 * necesarios.
 */
public static class GUIBuilder
{
	/**
		 * Utilizado en el Shader de Transparencia
		 */
	public static bool createCheckBox (String label, Boolean check)
	{
		// Every method in this class only forwards to GUISimuladorBuilder with the same arguments,
		// so the widget's look and return value are decided there. This overload is the one
		// without a tooltip.
		return GUISimuladorBuilder.createCheckBox (label, check);
	}

	public static bool createCheckBox (String label, Boolean check, String tooltip)
	{
		// Same as the two-argument version, but also passes a tooltip string through.
		return GUISimuladorBuilder.createCheckBox (label, check, tooltip);
	}

	public static String createTextField (String label, String text)
	{
		// Returns the text to store for the next frame. Like every IMGUI field, the caller must
		// keep this value and pass it back in on the next draw, or the edit is lost.
		return GUISimuladorBuilder.createTextField (label,
                                                    text);
		
	}
	
	/* Crear una caja de texto que solo toma valores válidos ENTEROS
	 * Devuelve el valor entero introducido.
	 */
	public static int createIntField (String label,
	                                 int value) {

		// The caller must assign the result back to its own field. Otherwise the field shows the
		// old value again on the next repaint.
		return GUISimuladorBuilder.createIntField (label, value);
	}

	/**
	 * Utilizado en tipos de Usuarios Controlables
	 */
	public static Enum createEnumComboBox (String label, Enum selectedItem) {
		// The returned Enum is the same enum type as selectedItem, so the caller casts it back to
		// that type.
		return GUISimuladorBuilder.createEnumComboBox (label, selectedItem);
	}

	public static Enum createEnumComboBox (String label, Enum selectedItem, String tooltip) {
		// Same as the two-argument version, but also passes a tooltip string through.
		return GUISimuladorBuilder.createEnumComboBox (label, selectedItem, tooltip);
	}

	public static int createStringComboBox (String label, int selectedIndex, String[] items)
	{
		// Works by index into items, not by string. The caller keeps the index and passes it back
		// on the next frame.
		return GUISimuladorBuilder.createStringComboBox (label, selectedIndex, items);
	}

	public static int createTextureSelector (String label, int selectedIndex, GUIContent[] items,
	                                        float width)
	{
		// The width is forwarded unchanged. Any layout rule tied to it belongs to
		// GUISimuladorBuilder.
		return GUISimuladorBuilder.createTextureSelector (label, 
		                                                 selectedIndex,
		                                                 items,
		                                                 width);
		
		
	}


	/**
	 * Utilizado en tipos de Usuarios Controlables
	 */
	public static int createUserSelector (String label, int selectedIndex, GUIContent[] items,
	                                        float width)
	{
		// Same argument pattern as createTextureSelector, but routed to the builder's
		// user-selector widget.
		return GUISimuladorBuilder.createUserSelector (label, 
		                                                 selectedIndex,
		                                                 items,
		                                                 width);
		
		
	}

	
	/* Crear una caja de texto que sólo tome valores FLOAT (X,X)
	   Devuelve el valor introducido.
	*/
	public static float createFloatField (String label,
	                                     float value) {

        // Returns the typed value, which the caller must store and pass back in on the next frame.
        return GUISimuladorBuilder.createFloatField(label, value);
	}

	public static float createFloatField(String label,
	                                    float value,
	                                    String tooltip) {

        // Same as the two-argument version, but also passes a tooltip string through.
        return GUISimuladorBuilder.createFloatField(label, value, tooltip);
		
	}

	public static float createFloatField (String label,
	                                     float value,
	                                     String tooltip,
	                                     bool onlyPositives) {
		
		// The onlyPositives flag is forwarded as is. This class applies no range check of its own.
		return GUISimuladorBuilder.createFloatField (label, value, tooltip, onlyPositives);
		
	}

	/* Crear un botón */
	public static bool createButton (String label,
	                                         params GUILayoutOption[] options) {

        // Returns true only in the frame when the button is clicked, following normal IMGUI button
        // behaviour.
        return GUISimuladorBuilder.createButton(label, options);
       
	 }

	 public static bool createButton (GUIContent content,
	                                 params GUILayoutOption[] options) {

       // Same as the string overload, but takes a GUIContent so an icon or tooltip can be shown.
       return GUISimuladorBuilder.createButton(content, options);
	}

	/* Crear una etiqueta */
	public static void createLabel (String label, float width) {

		GUISimuladorBuilder.createLabel (label, width);
	}
	
	public static void createLabel (String label, String tooltip, float width) {

		GUISimuladorBuilder.createLabel (label, tooltip, width);
	}
	
	public static void createLabel(GUIContent content, GUIStyle style, float width) {
		
		GUISimuladorBuilder.createLabel (content, style, width);
	}

	/* Crear una etiqueta de éxito */
	public static void createPassLabel (String label, float width) {

		// The pass, no-pass and semi-pass labels differ only in which builder method draws them.
		GUISimuladorBuilder.createPassLabel (label, width);
	}
	
	public static void createPassLabel (String label, float width, bool showIcon) {

		GUISimuladorBuilder.createPassLabel (label, width, showIcon);
	}

	 /* Crear una etiqueta de error */
	public static void createNoPassLabel (String label, float width) {

		GUISimuladorBuilder.createNoPassLabel (label, width);
					                     
	}
	
	public static void createNoPassLabel (String label, float width, bool showIcon) {

		GUISimuladorBuilder.createNoPassLabel (label, width, showIcon);
		
	}
					                     
	/* Crear una etiqueta de casi éxito */
	public static void createSemiPassLabel (String label, float width) {

		GUISimuladorBuilder.createSemiPassLabel (label, width);
	}
	
	public static void createSemiPassLabel (String label, float width, bool showIcon) {

		GUISimuladorBuilder.createSemiPassLabel (label, width, showIcon);
	}


	/***********************************************
	 * Crear un campo de accesibilidad
	 ********************************************/
	/* Crear un campo NO EDITABLE */
	public static void createAccesField (String label, float valor,
	                                     Boolean pass,
	                                     float width) {
		
		// The value is only shown, never returned, so this field cannot be edited.
		GUISimuladorBuilder.createAccesField (label, valor, pass, width);
	}
	
	public static void createAccesField (String label, float valor,
	                                     Boolean pass,
	                                     String unitName,
	                                     float width) {
		
		// Same as the four-argument version, but also passes a unit name to show next to the
		// value.
		GUISimuladorBuilder.createAccesField (label, valor, pass, unitName, width);
	}
	
	
	/**
	 * Crear un campo con información.
	 */
	
	public static void createInfoField (String label, float width) {
		
		GUISimuladorBuilder.createInfoField (label, width);
	}

	public static UnityEngine.Object createObjectField (String label,
	                                         UnityEngine.Object objeto, Type tipo)
	{

		// The result may be a different object than objeto. The caller should keep the returned
		// one.
		return GUISimuladorBuilder.createObjectField (label,
		                                              objeto,
                                                     tipo);
	}

	public static UnityEngine.Object createObjectField (String label,
	                                         UnityEngine.Object objeto, Type tipo, String tooltip)
	{

		return GUISimuladorBuilder.createObjectField (label,
		                                              objeto,
                                                     tipo,
		                                              tooltip);
	}


	public static UnityEngine.Object createObjectField (String label,
	                                         UnityEngine.Object objeto, Type tipo, String tooltip, int numLines)
	{

		return GUISimuladorBuilder.createObjectField (label,
		                                              objeto,
                                                     tipo,
		                                              tooltip,
		                                              numLines);
	}

	public static UnityEngine.Object createObjectField (UnityEngine.Object objeto, Type tipo) {

		return GUISimuladorBuilder.createObjectField (objeto,
		                                              tipo);
	}

	public static UnityEngine.Object createObjectField (UnityEngine.Object objeto, Type tipo, int numLines) {

		return GUISimuladorBuilder.createObjectField (objeto,
		                                              tipo,
		                                              numLines);
	}

	public static Texture2D createTextureField (String label, Texture2D texture, String tooltip) {

		return GUISimuladorBuilder.createTextureField (label,
                                                        texture,
		                                              tooltip);
	}

	public static Color createColorField (String label, Color color) {

		return GUISimuladorBuilder.createColorField (label,
		                                        color);
	}

	public static Color createColorField (String label, Color color, String tooltip)
	{

		return GUISimuladorBuilder.createColorField (label,
		                                        color,
		                                              tooltip);
	}

	/*
	 * Crear una caja de texto que sólo toma valores ENTEROS
	 * dentro de un rango especificado usando un slider
	 */
	public static int createIntSlider (String label, int value,
	                                  int leftValue, int rightValue) {
		
		// The range limits leftValue and rightValue are forwarded unchanged. This wrapper does not
		// check their order.
		return GUISimuladorBuilder.createIntSlider (label, value, leftValue, rightValue);
		
	}

	
	/*
	 * Crear una caja de texto que sólo toma valores FLOAT (X,X)
	 * dentro de un rango especificado usando un slider
	 */
	public static float createFloatSlider (String label, float value,
	                                      float leftValue, float rightValue) {
	
		
		// The range limits leftValue and rightValue are forwarded unchanged. This wrapper does not
		// check their order.
		return GUISimuladorBuilder.createFloatSlider (label, value, leftValue, rightValue);
		
	}

	public static float createFloatSlider (String label, float value,
	                                      float leftValue, float rightValue,
	                                      String tooltip) {

		return GUISimuladorBuilder.createFloatSlider (label, value, leftValue, rightValue,
		                                                tooltip);
	}

	/**
	 * Para la escala 3D.
	 */
	public static Vector2 createVector2Field (String label, Vector2 value,
		                                      float width) {
		
		return GUISimuladorBuilder.createVector2Field(label, value,
		                                        width);
	}


	/****************************************
	 * Funcionalidades para los paneles
	 *****************************/
	/**
	 * Crear una etiqueta
	 */
	
	public static void createTitleLabel (String label) {
		
		GUISimuladorBuilder.createTitleLabel(label);
	}
	
	/**
	 * Crear un panel colapsable
	 */
	public static bool createAccesFoldOutPanel (bool foldout, String title, bool pass, float width) {
		// In Play mode the stored foldout state is ignored and the panel is always drawn open, so
		// the user cannot collapse it at run time. In the editor the caller's state is kept.
		if (Application.isPlaying) {
			foldout = true; //Forzar a true para que se vea siempre panel desplegado
		}
		
		return GUISimuladorBuilder.createAccesFoldOutPanel (foldout, title, pass, width);
	}
	
	/// <summary>
	/// Same rule as the bool overload, but the panel status comes from an Entidad.ACCESIBILIDAD
	/// value instead of pass.
	/// </summary>
	public static bool createAccesFoldOutPanel (bool foldout, String title, Entidad.ACCESIBILIDAD accesibilidad, float width) {
		if (Application.isPlaying) {
			foldout = true; //Forzar a true para que se vea siempre panel desplegado
		}
		
		return GUISimuladorBuilder.createAccesFoldOutPanel (foldout, title, accesibilidad, width);
	}
	
	/**
	 * Crear un panel colapsable
	 */
	public static bool createFoldOutPanel (bool foldout, String title) {
		// Same Play mode rule: the panel is forced open whatever foldout the caller passed in.
		if (Application.isPlaying) {
			foldout = true; //Forzar a true para que se vea siempre panel desplegado
		}
		
		return GUISimuladorBuilder.createFoldOutPanel (foldout, title);
	}
	
	/* Empezar el dibujado de un panel */
	public static void beginPanel () {
		
		// Each beginPanel call must be matched by one endPanel in the same OnGUI pass.
		GUISimuladorBuilder.beginPanel();
	}
	public static void beginPassPanel (bool pass)
	{

		GUISimuladorBuilder.beginPassPanel (pass);
	}
	
	public static void beginPanel (int numLines) {
		
		GUISimuladorBuilder.beginPanel(numLines);
	}
	
	/* Acabar el dibujado del panel */
	public static void endPanel () {
		
		GUISimuladorBuilder.endPanel();
	}

	/**
	 * Separador
	 */
	public static void Separator () {
		GUISimuladorBuilder.Separator ();
	}
		
	/*
	 * Comenzar el atributo scroll
	 */
	public static Vector2 BeginScrollView (Vector2 scrollPos) {
		
		// The returned scroll position must be stored and passed back on the next frame. Each call
		// needs a matching EndScrollView.
		return GUISimuladorBuilder.BeginScrollView (scrollPos);
	}
	
	/*
	 * Comenzar scroll pero con dimensiones del panel
	 */
	public static Vector2 BeginScrollView (Vector2 scrollPos, float scrollHeight) {
		
		return GUISimuladorBuilder.BeginScrollView (scrollPos, scrollHeight);
	}
	
	/*
	 * Acabar el atributo scroll
	 */
	public static  void EndScrollView () {
		
		GUISimuladorBuilder.EndScrollView ();
	}
	
	/*
	 * Crear un botón para utilizar dentro de un panel.
	 * En este caso se necesita especificar el tamaño del botón. De forma que el botón
	 * quede dimensionado a este tamaño.
	 */
	public static bool panelButton (GUIContent content, float width, float height) {
	
		// Setting MinWidth equal to MaxWidth, and MinHeight equal to MaxHeight, fixes the button
		// size exactly. For example, width 64 and height 32 always give a 64×32 button, whatever
		// the content or the layout.
		return GUILayout.Button (content,
		                  GUILayout.MinWidth (width),
		                  GUILayout.MaxWidth (width),
		                  GUILayout.MinHeight (height),
		                  GUILayout.MaxHeight (height));
	}	
}
