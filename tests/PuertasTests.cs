// Doors: swing, sliding, automatic and spring doors acted on and rated as a user meets them.
using UnityEngine;
using Xunit;

public class PuertasTests
{
	// A user body that the engine's collision messages reach (Usuario is abstract).
	private class Cuerpo : Usuario
	{
		public override void attachFirstPersonCamera(Transform camera) { }
	}

	// Floor, a 0.90 x 2.10 leaf 1.2 m ahead of a user with the Inspector, and the GUI object.
	private static T Puerta<T>(out GameObject hoja) where T : PuertaAbstracta
	{
		Escena.Nueva();
		Escena.Caja("Suelo", new Vector3(0, -0.05f, 0), new Vector3(10, 0.1f, 10)).AddComponent<Suelo>();
		GameObject puerta = new GameObject("Puerta");
		hoja = Escena.Caja("Hoja", new Vector3(0, 1.05f, 1.2f), new Vector3(0.9f, 2.1f, 0.05f), puerta.transform);
		T p = puerta.AddComponent<T>();
		p.hoja = hoja;
		GameObject usuario = new GameObject("Usuario");
		usuario.tag = "Player";
		usuario.transform.position = new Vector3(0, 1f, 0);
		usuario.AddComponent<Inspector>();
		Escena.Gui();
		Engine.RunFrames(20);
		return p;
	}

	private static float Giro(GameObject g)
	{
		float y = g.transform.eulerAngles.y;
		return y > 180 ? y - 360 : y;
	}

	[Fact]
	public void PuertaSeAbrePorLaAccionSeParaAlTocarlaYVuelveSola()
	{
		GameObject hoja;
		Puerta p = Puerta<Puerta>(out hoja);
		Assert.Contains("Acción: Abrir", ScreenRecord.Text);
		cInput.Press("EjecutarAccion");
		Engine.RunSeconds(0.5f);
		Assert.True(p.abierta);
		float a = Giro(hoja);
		Assert.InRange(a, 20f, 30f);
		// Around the leaf's edge at x 0.45: the free edge swings out to the far side.
		Assert.Equal(0.45f, hoja.transform.position.x + Mathf.Cos(a * Mathf.Deg2Rad) * 0.45f, 2);

		// The user's body touches the leaf: it stops until the body leaves.
		GameObject cuerpo = Escena.Caja("Cuerpo", hoja.transform.position, new Vector3(0.3f, 0.3f, 0.3f));
		cuerpo.AddComponent<Rigidbody>();
		cuerpo.AddComponent<Cuerpo>();
		Engine.RunSeconds(1f);
		Assert.InRange(Giro(hoja) - a, -1.1f, 1.1f);
		cuerpo.transform.position = new Vector3(-4, 0.5f, -4);
		Engine.RunSeconds(2.5f);
		Assert.Equal(90f, Giro(hoja), 2);
		Assert.False(p.ejecutandoAccion);

		// Returns by itself 15 s after opening, at a tenth of the speed.
		Engine.RunSeconds(11f + 2f);
		Assert.InRange(Giro(hoja), 75f, 88f);
		Engine.RunSeconds(18f);
		Assert.False(p.abierta);
		Assert.Equal(0f, Giro(hoja), 2);

		// restablecer puts an opened leaf back closed where it started.
		p.ejecutarAccion();
		Engine.RunSeconds(1f);
		p.restablecer();
		Assert.False(p.abierta);
		Assert.Equal(0f, Giro(hoja), 2);
		Assert.Equal(new Vector3(0, 1.05f, 1.2f), hoja.transform.position);
	}
}
