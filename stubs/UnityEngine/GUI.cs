// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIContent,
// GUILayoutOption, Screen). Nothing is drawn: each control drawn in the current OnGUI pass is recorded as a
// line of text in ScreenRecord, and the host can act on controls (click, set a toggle, slider or text field)
// as a person would. Only the members that src/ calls, plus the host side.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	// The screen size; the host may set it (default 1024x768).
	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";

		public static GUIContent none { get { return new GUIContent(); } }

		public GUIContent() { }
		public GUIContent(string text) : this(text, null, "") { }
		public GUIContent(Texture image) : this("", image, "") { }
		public GUIContent(string text, Texture image) : this(text, image, "") { }
		public GUIContent(string text, string tooltip) : this(text, null, tooltip) { }
		public GUIContent(string text, Texture image, string tooltip)
		{
			this.text = text ?? "";
			this.image = image;
			this.tooltip = tooltip ?? "";
		}
		public GUIContent(GUIContent src) : this(src.text, src.image, src.tooltip) { }
	}

	// A size request for a layout control. Kept, never applied (nothing is laid out).
	public sealed class GUILayoutOption
	{
		public readonly string kind;
		public readonly float value;
		internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
		public override string ToString() { return kind + "(" + value.ToString(CultureInfo.InvariantCulture) + ")"; }
	}

	// A control's look. Text is measured with a plain fixed-width model: each character is half the font
	// size wide, a line is the font size plus 4 high (12 -> 6 px per character, 16 px per line), an image
	// takes one line height of width at the left of the text.
	public class GUIStyle
	{
		public const int DEFAULT_FONT_SIZE = 12;

		public string name = "";
		public int fontSize;
		public bool wordWrap;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			fontSize = other.fontSize;
			wordWrap = other.wordWrap;
		}

		private int tamanio { get { return fontSize > 0 ? fontSize : DEFAULT_FONT_SIZE; } }
		private float anchoCaracter { get { return tamanio * 0.5f; } }

		public float lineHeight { get { return tamanio + 4; } }

		public Vector2 CalcSize(GUIContent content)
		{
			string[] lineas = textoDe(content).Split('\n');
			int maxCaracteres = 0;
			foreach (string l in lineas) maxCaracteres = Math.Max(maxCaracteres, l.Length);
			return new Vector2(maxCaracteres * anchoCaracter + anchoImagen(content), lineas.Length * lineHeight);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			string[] parrafos = textoDe(content).Split('\n');
			if (!wordWrap) return parrafos.Length * lineHeight;
			int porLinea = Math.Max(1, (int)Math.Floor((width - anchoImagen(content)) / anchoCaracter));
			int lineas = 0;
			foreach (string p in parrafos) lineas += lineasEnvueltas(p, porLinea);
			return lineas * lineHeight;
		}

		public override string ToString() { return name; }

		private static string textoDe(GUIContent content) { return (content == null ? "" : content.text ?? "").Replace("\r", ""); }
		private float anchoImagen(GUIContent content) { return content != null && content.image != null ? lineHeight : 0f; }

		// Greedy word wrap; a word longer than a line is broken over several lines.
		private static int lineasEnvueltas(string parrafo, int porLinea)
		{
			int lineas = 1, usado = 0;
			foreach (string palabra in parrafo.Split(' '))
			{
				int largo = palabra.Length;
				int necesario = usado == 0 ? largo : usado + 1 + largo;
				if (necesario <= porLinea) { usado = necesario; continue; }
				if (usado > 0) { lineas++; usado = 0; }
				while (largo > porLinea) { lineas++; largo -= porLinea; }
				usado = largo;
			}
			return lineas;
		}
	}

	// A set of styles: the standard named ones plus customStyles. GetStyle looks a name up case-insensitively,
	// first among the standard styles (by their standard key), then among customStyles by style name.
	public class GUISkin
	{
		public string name = "";
		public GUIStyle box { get; set; } = new GUIStyle { name = "box", wordWrap = true };
		public GUIStyle label { get; set; } = new GUIStyle { name = "label", wordWrap = true };
		public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
		public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
		public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
		public GUIStyle horizontalSlider { get; set; } = new GUIStyle { name = "horizontalslider" };
		public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle { name = "horizontalsliderthumb" };
		public GUIStyle scrollView { get; set; } = new GUIStyle { name = "scrollview" };
		public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];

		private static readonly GUIStyle estiloError = new GUIStyle { name = "error" };

		// Null when the skin has no style by that name.
		public GUIStyle FindStyle(string styleName)
		{
			if (styleName == null) return null;
			switch (styleName.ToLowerInvariant())
			{
				case "box": return box;
				case "label": return label;
				case "textfield": return textField;
				case "button": return button;
				case "toggle": return toggle;
				case "horizontalslider": return horizontalSlider;
				case "horizontalsliderthumb": return horizontalSliderThumb;
				case "scrollview": return scrollView;
			}
			foreach (GUIStyle s in customStyles ?? new GUIStyle[0])
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}

		// As Unity: a missing style logs a warning and gives the "error" style.
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = FindStyle(styleName);
			if (s != null) return s;
			Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return estiloError;
		}
	}

	public class GUI
	{
		private static readonly GUISkin skinPorDefecto = new GUISkin { name = "default" };
		private static GUISkin skinActual;

		// Setting null goes back to the default skin.
		public static GUISkin skin
		{
			get { return skinActual ?? skinPorDefecto; }
			set { skinActual = value; }
		}

		// True once a control's returned value was changed by a host action; reset by ScreenRecord.BeginPass.
		public static bool changed { get; set; }
	}

	public class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { ScreenRecord.label(new GUIContent(text), GUI.skin.label); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { ScreenRecord.label(content, GUI.skin.label); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { ScreenRecord.label(new GUIContent(text), style); }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { ScreenRecord.label(content, style); }

		public static bool Button(string text, params GUILayoutOption[] options) { return ScreenRecord.button(new GUIContent(text), GUI.skin.button); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return ScreenRecord.button(content, GUI.skin.button); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return ScreenRecord.button(new GUIContent(text), style); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return ScreenRecord.button(content, style); }

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return ScreenRecord.toggle(value, new GUIContent(text), GUI.skin.toggle); }
		public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] options) { return ScreenRecord.toggle(value, content, GUI.skin.toggle); }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return ScreenRecord.toggle(value, new GUIContent(text), style); }
		public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return ScreenRecord.toggle(value, content, style); }

		public static string TextField(string text, params GUILayoutOption[] options) { return ScreenRecord.textField(text, GUI.skin.textField); }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return ScreenRecord.textField(text, style); }

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			return ScreenRecord.slider(value, leftValue, rightValue, GUI.skin.horizontalSlider);
		}
		public static float HorizontalSlider(float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb,
			params GUILayoutOption[] options)
		{
			return ScreenRecord.slider(value, leftValue, rightValue, slider);
		}

		// Layout groups and spaces record nothing.
		public static void Space(float pixels) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption("MaxWidth", maxWidth); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption("MinHeight", minHeight); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption("MaxHeight", maxHeight); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("ExpandWidth", expand ? 1 : 0); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("ExpandHeight", expand ? 1 : 0); }
	}

	// What the screen shows, one line per control drawn in a pass: "Kind [style name] text", e.g.
	//   Label [passValue] 90 cm | Button [Button] Restablecer Valores | Toggle [Toggle] True
	//   Toggle [toggle] Ver: False | HorizontalSlider [horizontalslider] 0.65 (0.5..0.8) | TextField [textField] 12
	// (a toggle drawn without text shows only its state; line breaks in a text show as spaces).
	// Host actions name a control by text: a Button or Toggle by its own text (a toggle without text by the label
	// drawn right after it in the last pass), a HorizontalSlider or TextField by a label drawn before it: the first
	// slider / text field after such a label; a text matches when it starts with the name given.
	// An action waits until a matching control is drawn, acts once in that pass, and is then dropped.
	public static class ScreenRecord
	{
		private const string BUTTON = "Button", TOGGLE = "Toggle", SLIDER = "HorizontalSlider", TEXT = "TextField";

		private sealed class Accion
		{
			public string kind;
			public string nombre;
			public object valor;
			public bool consumida;
		}

		private static readonly List<string> actual = new List<string>();
		private static string[] ultima = new string[0];
		private static readonly List<Accion> acciones = new List<Accion>();
		private static readonly Dictionary<string, Accion> armadas = new Dictionary<string, Accion>();
		// Captions of the toggles of this pass and the last one, in drawing order (own text, or the next label).
		private static List<string> togglesActual = new List<string>();
		private static List<string> togglesUltima = new List<string>();
		private static int toggleSinTexto = -1;

		// The last complete pass.
		public static IReadOnlyList<string> Lines { get { return ultima; } }
		public static string Text { get { return string.Join("\n", ultima); } }

		// Host actions.
		public static void Click(string buttonText) { pedir(BUTTON, buttonText, true); }
		public static void SetToggle(string toggleText, bool value) { pedir(TOGGLE, toggleText, value); }
		public static void SetSlider(string labelText, float value) { pedir(SLIDER, labelText, value); }
		public static void SetText(string labelText, string text) { pedir(TEXT, labelText, text ?? ""); }

		// Called by the frame loop around each frame's OnGUI calls.
		public static void BeginPass()
		{
			actual.Clear();
			armadas.Clear();
			togglesActual = new List<string>();
			toggleSinTexto = -1;
			GUI.changed = false;
		}

		public static void EndPass()
		{
			ultima = actual.ToArray();
			togglesUltima = togglesActual;
			acciones.RemoveAll(a => a.consumida);
			armadas.Clear();
		}

		// Forgets everything: both passes, pending actions, GUI.changed and GUI.skin.
		public static void Reset()
		{
			BeginPass();
			ultima = new string[0];
			togglesUltima = new List<string>();
			acciones.Clear();
			GUI.skin = null;
		}

		// ---- Controls (called by GUILayout) ----

		internal static void label(GUIContent content, GUIStyle style)
		{
			string texto = textoDe(content);
			if (toggleSinTexto >= 0) togglesActual[toggleSinTexto] = texto;
			toggleSinTexto = -1;
			foreach (Accion a in acciones)
				if (!a.consumida && (a.kind == SLIDER || a.kind == TEXT) && coincide(texto, a.nombre)) armadas[a.kind] = a;
			anota("Label", style, texto);
		}

		internal static bool button(GUIContent content, GUIStyle style)
		{
			string texto = textoDe(content);
			toggleSinTexto = -1;
			bool resultado = false;
			Accion a = busca(BUTTON, texto);
			if (a != null)
			{
				a.consumida = true;
				resultado = true;
				GUI.changed = true;
			}
			anota(BUTTON, style, texto);
			return resultado;
		}

		internal static bool toggle(bool value, GUIContent content, GUIStyle style)
		{
			string texto = textoDe(content);
			toggleSinTexto = -1;
			int indice = togglesActual.Count;
			string nombre = texto;
			if (texto.Length == 0)
			{
				nombre = indice < togglesUltima.Count ? togglesUltima[indice] : "";
				toggleSinTexto = indice;
			}
			togglesActual.Add(texto);
			bool resultado = value;
			Accion a = nombre.Length > 0 ? busca(TOGGLE, nombre) : null;
			if (a != null)
			{
				a.consumida = true;
				resultado = (bool)a.valor;
				if (resultado != value) GUI.changed = true;
			}
			string estado = resultado ? "True" : "False";
			anota(TOGGLE, style, texto.Length == 0 ? estado : texto + ": " + estado);
			return resultado;
		}

		internal static float slider(float value, float leftValue, float rightValue, GUIStyle style)
		{
			toggleSinTexto = -1;
			float resultado = value;
			Accion a = armada(SLIDER);
			if (a != null)
			{
				float v = (float)a.valor;
				resultado = Math.Max(Math.Min(leftValue, rightValue), Math.Min(Math.Max(leftValue, rightValue), v));
				if (resultado != value) GUI.changed = true;
			}
			anota(SLIDER, style, numero(resultado) + " (" + numero(leftValue) + ".." + numero(rightValue) + ")");
			return resultado;
		}

		internal static string textField(string text, GUIStyle style)
		{
			toggleSinTexto = -1;
			string resultado = text ?? "";
			Accion a = armada(TEXT);
			if (a != null)
			{
				resultado = (string)a.valor;
				if (resultado != (text ?? "")) GUI.changed = true;
			}
			anota(TEXT, style, resultado);
			return resultado;
		}

		// ---- Helpers ----

		private static void pedir(string kind, string nombre, object valor)
		{
			if (string.IsNullOrWhiteSpace(nombre)) throw new ArgumentException("A control is named by a non-empty text.");
			Accion a = acciones.Find(x => !x.consumida && x.kind == kind && x.nombre == nombre.Trim());
			if (a == null) acciones.Add(new Accion { kind = kind, nombre = nombre.Trim(), valor = valor });
			else a.valor = valor;
		}

		private static Accion busca(string kind, string texto)
		{
			return acciones.Find(a => !a.consumida && a.kind == kind && coincide(texto, a.nombre));
		}

		private static Accion armada(string kind)
		{
			Accion a;
			if (!armadas.TryGetValue(kind, out a) || a.consumida) return null;
			armadas.Remove(kind);
			a.consumida = true;
			return a;
		}

		private static bool coincide(string texto, string nombre)
		{
			return texto != null && texto.Trim().StartsWith(nombre, StringComparison.Ordinal);
		}

		private static string textoDe(GUIContent content)
		{
			return content == null || content.text == null ? "" : content.text;
		}

		private static string numero(float f) { return f.ToString(CultureInfo.InvariantCulture); }

		private static void anota(string kind, GUIStyle style, string texto)
		{
			string linea = kind + " [" + (style == null ? "" : style.name) + "] " + texto.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
			actual.Add(linea.TrimEnd());
		}
	}
}
