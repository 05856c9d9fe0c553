// The host's part: builds a small scene in code, runs frames, presses the keys a user presses and
// prints what the screen shows.
using System;
using System.IO;
using UnityEngine;

class Program
{
	static GameObject Caja(string nombre, Transform padre, Vector3 posicion, Vector3 escala)
	{
		GameObject g = GameObject.CreatePrimitive(PrimitiveType.Cube);
		g.name = nombre;
		g.transform.position = posicion;
		g.transform.localScale = escala;
		if (padre != null) g.transform.parent = padre;
		return g;
	}

	static void Main()
	{
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "simuldiv-example-prefs.txt");
		Engine.Reset();

		// Suelo de 10 x 10 m
		Caja("Suelo", null, new Vector3(0, -0.05f, 0), new Vector3(10, 0.1f, 10)).AddComponent<Suelo>();

		// Puerta de 0,90 x 2,10 m a 1,20 m delante del usuario, con su manilla y sus dos espacios libres
		GameObject puerta = new GameObject("Puerta");
		GameObject hoja = Caja("Hoja", puerta.transform, new Vector3(0, 1.05f, 1.2f), new Vector3(0.9f, 2.1f, 0.05f));
		Caja("Manilla", hoja.transform, new Vector3(0.35f, 1f, 1.15f), new Vector3(0.1f, 0.03f, 0.03f));
		Ficticia frontal = Caja("Espacio Libre Frontal", puerta.transform, new Vector3(0, 0.76f, 0.4f), new Vector3(1.5f, 1.5f, 1.5f)).AddComponent<Ficticia>();
		Ficticia trasero = Caja("Espacio Libre Trasero", puerta.transform, new Vector3(0, 0.76f, 2.0f), new Vector3(1.5f, 1.5f, 1.5f)).AddComponent<Ficticia>();
		frontal.collider.isTrigger = trasero.collider.isTrigger = true;
		Puerta p = puerta.AddComponent<Puerta>();
		p.hoja = hoja;
		p.manilla = hoja.transform.Find("Manilla").gameObject;
		p.noEsPomo = true;
		p.espacioLibreFrontal = frontal;
		p.espacioLibreTrasero = trasero;

		// Usuario mirando a la puerta
		GameObject usuario = new GameObject("Usuario");
		usuario.tag = "Player";
		usuario.transform.position = new Vector3(0, 1f, 0);
		usuario.AddComponent<Inspector>();

		// GUI con la ventana de accesibilidad y el HUD
		GameObject gui = new GameObject("GUI");
		gui.tag = "GUI";
		gui.AddComponent<VentanaAccesibilidadSimulacion>();
		gui.AddComponent<HUD>();

		Engine.RunFrames(20);
		Console.WriteLine("== HUD ==");
		Console.WriteLine(ScreenRecord.Text);

		cInput.Press("ComprobarAccesiblidad");
		Engine.RunFrames(1);
		Console.WriteLine("== Ventana de accesibilidad ==");
		Console.WriteLine(ScreenRecord.Text);
		Console.WriteLine("Accesibilidad: " + p.checkAccesibilidad());

		cInput.Press("EjecutarAccion");
		Engine.RunSeconds(2.5f);
		Console.WriteLine("== Acción ==");
		Console.WriteLine("Puerta abierta: " + p.abierta + ", giro de la hoja: " + hoja.transform.eulerAngles.y.ToString("0") + "°");
	}
}
