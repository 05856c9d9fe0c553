// Issue 4: the user in front of a door as the example builds it; the Inspector finds the element,
// the HUD names it, the check key opens its panel and the action key opens the door.
using UnityEngine;
using Xunit;

public class InspectorTests
{
	// The Inspector refreshes every 0.25 s; 15 frames of 0.02 s cover one refresh.
	private const int REFRESCO = 15;

	// Floor, a door of the given width 1.20 m ahead with its leaf, handle and both free spaces, the
	// player tagged "Player" with an Inspector facing it, and the GUI object.
	private static Puerta Escenario(out GameObject usuario, float ancho = 0.9f)
	{
		Escena.Nueva();
		Escena.Caja("Suelo", new Vector3(0, -0.05f, 0), new Vector3(10, 0.1f, 10)).AddComponent<Suelo>();
		GameObject puerta = new GameObject("Puerta");
		GameObject hoja = Escena.Caja("Hoja", new Vector3(0, 1.05f, 1.2f), new Vector3(ancho, 2.1f, 0.05f), puerta.transform);
		GameObject manilla = Escena.Caja("Manilla", new Vector3(ancho / 2 - 0.1f, 1f, 1.15f), new Vector3(0.1f, 0.03f, 0.03f), hoja.transform);
		Ficticia frontal = Escena.Caja("Espacio Libre Frontal", new Vector3(0, 0.76f, 0.4f), Vector3.one * 1.5f, puerta.transform).AddComponent<Ficticia>();
		Ficticia trasero = Escena.Caja("Espacio Libre Trasero", new Vector3(0, 0.76f, 2.0f), Vector3.one * 1.5f, puerta.transform).AddComponent<Ficticia>();
		frontal.collider.isTrigger = trasero.collider.isTrigger = true;
		Puerta p = puerta.AddComponent<Puerta>();
		p.hoja = hoja;
		p.manilla = manilla;
		p.noEsPomo = true;
		p.espacioLibreFrontal = frontal;
		p.espacioLibreTrasero = trasero;

		usuario = new GameObject("Usuario");
		usuario.tag = "Player";
		usuario.transform.position = new Vector3(0, 1f, 0);
		usuario.AddComponent<Inspector>();
		Escena.Gui();
		Engine.RunFrames(REFRESCO);
		return p;
	}

	private static string Pulsa(string accion)
	{
		cInput.Press(accion);
		Engine.RunFrames(1);
		return ScreenRecord.Text;
	}

	// Job 1: the element in front is named in the HUD with its action; what hides it or is never
	// inspected leaves the HUD empty.
	[Fact]
	public void ElHudMuestraElElementoDeEnfrente()
	{
		GameObject usuario;
		Escenario(out usuario);
		Assert.Contains("Label [label] Elemento: Puerta", ScreenRecord.Lines);
		Assert.Contains("Label [label] Acción: Abrir", ScreenRecord.Lines);

		// A plain wall closer than the door hides it
		GameObject muro = Escena.Caja("Muro", new Vector3(0, 1f, 0.6f), new Vector3(2f, 2f, 0.05f));
		Engine.RunFrames(REFRESCO);
		Assert.DoesNotContain("Elemento", ScreenRecord.Text);

		// Looking back and down: the floor, a fictitious box and a zone ahead are never inspected
		Object.Destroy(muro);
		Escena.Caja("Ficticia", new Vector3(0, 1f, -0.9f), new Vector3(0.5f, 0.5f, 0.1f)).AddComponent<Ficticia>();
		Escena.Caja("Zona", new Vector3(0, 0.5f, -1f), new Vector3(1f, 1f, 0.1f)).AddComponent<Zona>();
		usuario.transform.rotation = Quaternion.Euler(45f, 180f, 0f);
		Engine.RunFrames(REFRESCO);
		Assert.DoesNotContain("Elemento", ScreenRecord.Text);

		// Facing nothing at all
		usuario.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Engine.RunFrames(REFRESCO);
		Assert.Equal("", ScreenRecord.Text);
	}

	// Job 2: an overhead obstacle between 1 m and the rule's free height (2.20 m) is shown with its
	// height; a lower one is not.
	[Fact]
	public void ObstaculoEnAltura()
	{
		GameObject usuario;
		Escenario(out usuario);
		GameObject viga = Escena.Caja("Viga", new Vector3(0, 2.25f, 0), new Vector3(1f, 0.1f, 1f));
		Engine.RunFrames(REFRESCO);
		Assert.Contains("Label [label] Obstáculo en altura: Viga a 1.2 m", ScreenRecord.Lines);

		viga.transform.position = new Vector3(0, 1.95f, 0);
		Engine.RunFrames(REFRESCO);
		Assert.DoesNotContain("Obstáculo", ScreenRecord.Text);

		viga.transform.position = new Vector3(0, 3.3f, 0);
		Engine.RunFrames(REFRESCO);
		Assert.DoesNotContain("Obstáculo", ScreenRecord.Text);
	}

	// Job 3: the check key opens the inspected door's panel with its measures against the rule;
	// pressed with nothing in front it closes the window.
	[Fact]
	public void TeclaComprobarAbreYCierraLaVentana()
	{
		GameObject usuario;
		Escenario(out usuario, 0.7f);
		Assert.DoesNotContain("[title]", ScreenRecord.Text);

		string ventana = Pulsa("ComprobarAccesiblidad");
		Assert.Contains("Label [title] Puerta", ScreenRecord.Lines);
		Assert.Contains("Label [noPass] Ancho\nLabel [noPassValue] 70 cm\nLabel [info] (Ancho Mínimo 80 cm)", ventana);
		Assert.Contains("Label [pass] Alto\nLabel [passValue] 2.1 m\nLabel [info] (Alto Mínimo 2 m)", ventana);

		usuario.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Engine.RunFrames(REFRESCO);
		Assert.Contains("Label [title] Puerta", ScreenRecord.Lines);
		Pulsa("ComprobarAccesiblidad");
		Assert.Equal("", ScreenRecord.Text);
	}

	// Job 4: the action key opens the inspected door over the next frames; its action becomes
	// "Cerrar".
	[Fact]
	public void TeclaAccionAbreLaPuerta()
	{
		GameObject usuario;
		Puerta p = Escenario(out usuario);
		Assert.False(p.abierta);

		Pulsa("EjecutarAccion");
		Engine.RunSeconds(2.5f);
		Assert.True(p.abierta);
		Assert.False(p.ejecutandoAccion);
		Assert.Equal(90f, p.hoja.transform.eulerAngles.y, 0);
		Assert.Contains("Label [label] Acción: Cerrar", ScreenRecord.Lines);
	}
}
