// Scene helpers shared by the tests: a fresh scene and clock, the preferences in a file of the test's
// own, and boxes built as the example builds them.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Escena
{
	// Empties the scene and points the preferences at a new file; the profile is Universal.
	public static void Nueva()
	{
		PlayerPrefs.filePath = Path.GetTempFileName();
		Engine.Reset();
		ControlsManager.setUserControlEnabled(true);
		SimuldivPrefs.setPerfilUsuario(0);
		SimuldivPrefs.setResaltarEntidades(false);
		SimuldivPrefs.setOcultarZonas(false);
		SimuldivPrefs.setOcultarEntidadesFicticias(false);
	}

	// A cube of the given size centred at the given world point, under the given parent.
	public static GameObject Caja(string nombre, Vector3 centro, Vector3 tamanio, Transform padre = null)
	{
		GameObject g = GameObject.CreatePrimitive(PrimitiveType.Cube);
		g.name = nombre;
		g.transform.position = centro;
		g.transform.localScale = tamanio;
		if (padre != null) g.transform.parent = padre;
		return g;
	}

	// The object tagged "GUI" with the accessibility window and the HUD.
	public static VentanaAccesibilidadSimulacion Gui()
	{
		GameObject gui = new GameObject("GUI");
		gui.tag = "GUI";
		gui.AddComponent<HUD>();
		return gui.AddComponent<VentanaAccesibilidadSimulacion>();
	}

	// Shows the entity's panel in the accessibility window, runs a frame and returns the screen text.
	public static string Panel(Entidad entidad)
	{
		Object[] ventanas = Object.FindObjectsOfType(typeof(VentanaAccesibilidadSimulacion));
		VentanaAccesibilidadSimulacion v = ventanas.Length > 0 ? (VentanaAccesibilidadSimulacion)ventanas[0] : Gui();
		v.mostrarVentanaAccesibilidad(true, entidad);
		Engine.RunFrames(1);
		return ScreenRecord.Text;
	}
}
