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
	// With espacios, the two free spaces of 1.5 m in front of and behind the leaf, as the example has them.
	private static T Puerta<T>(out GameObject hoja, bool espacios = true, System.Action<T> antes = null) where T : PuertaAbstracta
	{
		Escena.Nueva();
		SimuldivPrefs.setPerfilUsuario((int)SimuldivUsuarios.PERFILES.Universal);
		Escena.Caja("Suelo", new Vector3(0, -0.05f, 0), new Vector3(10, 0.1f, 10)).AddComponent<Suelo>();
		GameObject puerta = new GameObject("Puerta");
		hoja = Escena.Caja("Hoja", new Vector3(0, 1.05f, 1.2f), new Vector3(0.9f, 2.1f, 0.05f), puerta.transform);
		T p = puerta.AddComponent<T>();
		p.hoja = hoja;
		if (espacios)
		{
			p.espacioLibreFrontal = Escena.Caja("Espacio Libre Frontal", new Vector3(0, 0.76f, 0.4f), Vector3.one * 1.5f, puerta.transform).AddComponent<Ficticia>();
			p.espacioLibreTrasero = Escena.Caja("Espacio Libre Trasero", new Vector3(0, 0.76f, 2.0f), Vector3.one * 1.5f, puerta.transform).AddComponent<Ficticia>();
			p.espacioLibreFrontal.collider.isTrigger = p.espacioLibreTrasero.collider.isTrigger = true;
			p.cargaNormativa();
		}
		if (antes != null) antes(p);
		GameObject usuario = new GameObject("Usuario");
		usuario.tag = "Player";
		usuario.transform.position = new Vector3(0, 1f, 0);
		usuario.AddComponent<Inspector>();
		Escena.Gui();
		Engine.RunFrames(20);
		return p;
	}

	private static void Cerca(Vector3 esperado, Vector3 real)
	{
		Assert.True((esperado - real).magnitude < 0.001f, esperado + " != " + real);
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
		Cerca(new Vector3(0, 1.05f, 1.2f), hoja.transform.position);
	}

	[Fact]
	public void PuertaCorrederaDeslizaLaHojaYValoraElHuecoLibre()
	{
		GameObject hoja;
		PuertaCorredera p = Puerta<PuertaCorredera>(out hoja, true, c => c.cantidadApertura = 80);
		cInput.Press("EjecutarAccion");
		Engine.RunSeconds(1f);
		Assert.True(p.abierta);
		Cerca(new Vector3(0.72f, 1.05f, 1.2f), hoja.transform.position);
		Assert.Equal(Entidad.ACCESIBILIDAD.Total, p.checkAccesibilidad());
		Assert.DoesNotContain("distancia de apertura", Escena.Panel(p));
		cInput.Press("EjecutarAccion");
		Engine.RunSeconds(1f);
		Assert.False(p.abierta);
		Cerca(new Vector3(0, 1.05f, 1.2f), hoja.transform.position);

		// Opening the whole width leaves no gap to the frame: Parcial, and the panel says so.
		p.cantidadApertura = 100;
		Assert.Equal(Entidad.ACCESIBILIDAD.Parcial, p.checkAccesibilidad());
		Assert.Contains("Label [semiPass] Se debe dejar una distancia de apertura", Escena.Panel(p));

		// Placed already open, it slides closed from where it stands.
		p = Puerta<PuertaCorredera>(out hoja, false, c => { c.abierta = true; c.hoja.transform.position = new Vector3(0.9f, 1.05f, 1.2f); });
		p.ejecutarAccion();
		Engine.RunSeconds(1.2f);
		Assert.False(p.abierta);
		Cerca(new Vector3(0, 1.05f, 1.2f), hoja.transform.position);
	}

	[Fact]
	public void PuertaAutomaticaSeAbreAlEntrarYSeCierraTresSegundosDespuesDeSalir()
	{
		GameObject hoja;
		PuertaAutomatica p = Puerta<PuertaAutomatica>(out hoja, false);
		BoxCollider zona = p.GetComponent<BoxCollider>();
		zona.center = new Vector3(0, 1, 1.2f);
		zona.size = new Vector3(2, 2, 2);
		Assert.True(zona.isTrigger);

		cInput.Press("EjecutarAccion");
		Engine.RunSeconds(1.5f);
		Assert.False(p.abierta);
		Assert.Equal(0f, hoja.transform.position.x);

		GameObject alguien = Escena.Caja("Alguien", new Vector3(0, 1, 0.5f), Vector3.one * 0.4f);
		alguien.AddComponent<Rigidbody>();
		Engine.RunSeconds(0.3f);
		Assert.True(p.abierta);
		// One metre a second, the leaf's width in all.
		Assert.InRange(hoja.transform.position.x, 0.25f, 0.35f);
		Engine.RunSeconds(1f);
		Assert.InRange(hoja.transform.position.x, 0.88f, 0.93f);
		alguien.transform.position = new Vector3(0, 1, -3);
		Engine.RunSeconds(2.9f);
		Assert.True(p.abierta);
		Engine.RunSeconds(1.5f);
		Assert.False(p.abierta);
		Assert.InRange(hoja.transform.position.x, -0.03f, 0.03f);

		// Just added, with no leaf yet, it starts all the same.
		new GameObject("Nueva").AddComponent<PuertaAutomatica>();
		Engine.RunFrames(1);
	}

	[Fact]
	public void PuertaAbatibleGiraEnVerticalConMuelle()
	{
		Escena.Nueva();
		PuertaAbatible p = Escena.Caja("Hoja", new Vector3(0, 1.05f, 1.2f), new Vector3(0.9f, 2.1f, 0.05f)).AddComponent<PuertaAbatible>();
		Engine.RunFrames(1);
		HingeJoint j = p.GetComponent<HingeJoint>();
		Assert.Equal(Vector3.up, j.axis);
		Assert.True(j.useSpring);
		Assert.Equal(6f, j.spring.spring);
		Assert.Equal(3f, j.spring.damper);
	}

	[Fact]
	public void PuertaCorrederaGiradaAcabaSuRecorridoSobreSuEjeX()
	{
		GameObject hoja;
		PuertaCorredera p = Puerta<PuertaCorredera>(out hoja, false);
		p.transform.rotation = Quaternion.Euler(0, 90, 0);
		Vector3 cerrada = hoja.transform.position;
		p.ejecutarAccion();
		Engine.RunSeconds(1.2f);
		Cerca(cerrada + hoja.transform.right * 0.9f, hoja.transform.position);
		p.ejecutarAccion();
		Engine.RunSeconds(1.2f);
		Cerca(cerrada, hoja.transform.position);
	}

	private static void Valora(PuertaAbstracta p, Entidad.ACCESIBILIDAD esperada, string enPanel)
	{
		Assert.Equal(esperada, p.checkAccesibilidad());
		Assert.Contains(enPanel, Escena.Panel(p));
	}

	[Fact]
	public void ValoracionYPanelDeLaPuertaSiguenCadaRegla()
	{
		GameObject hoja;
		Puerta p = Puerta<Puerta>(out hoja);
		p.manilla = Escena.Caja("Manilla", new Vector3(0.35f, 1f, 1.15f), new Vector3(0.1f, 0.03f, 0.03f), hoja.transform);
		p.noEsPomo = true;
		Valora(p, Entidad.ACCESIBILIDAD.Total, "Label [pass] Ángulo de Apertura");
		Assert.Contains("Label [passValue] 98.5 cm", ScreenRecord.Text);

		p.noEsPomo = false;
		Valora(p, Entidad.ACCESIBILIDAD.Parcial, "Label [semiPass] Las manillas de tipo pomo");
		p.manilla.transform.position = new Vector3(0.35f, 1.3f, 1.15f);
		Valora(p, Entidad.ACCESIBILIDAD.Nula, "Label [noPass] Altura Manilla");
		p.manilla.transform.position = new Vector3(0.35f, 1f, 1.15f);
		p.noEsPomo = true;
		p.angulo = -80;
		Valora(p, Entidad.ACCESIBILIDAD.Nula, "Label [noPass] Ángulo de Apertura");
		p.angulo = 90;

		// Glazing for reduced vision and hearing, the return for reduced vision and mobility.
		SimuldivPrefs.setPerfilUsuario((int)SimuldivUsuarios.PERFILES.AudicionReducida);
		Valora(p, Entidad.ACCESIBILIDAD.Nula, "Label [noPass] La Puerta no cuenta con zonas transparentes");
		SimuldivPrefs.setPerfilUsuario((int)SimuldivUsuarios.PERFILES.VisionReducida);
		p.transparente = true;
		p.retorno = false;
		Valora(p, Entidad.ACCESIBILIDAD.Parcial, "Label [semiPass] Es recomendable que la Puerta disponga de un mecanismo de retorno");
		SimuldivPrefs.setPerfilUsuario((int)SimuldivUsuarios.PERFILES.MovilidadReducida);
		p.transparente = false;
		Valora(p, Entidad.ACCESIBILIDAD.Parcial, "Label [semiPass] Es recomendable");
		Assert.DoesNotContain("zonas transparentes", ScreenRecord.Text);
		SimuldivPrefs.setPerfilUsuario((int)SimuldivUsuarios.PERFILES.Universal);

		// Free spaces: an obstacle in one, or one under the rule's diameter.
		GameObject caja = Escena.Caja("Caja", new Vector3(0, 0.5f, 2.2f), Vector3.one * 0.4f);
		Valora(p, Entidad.ACCESIBILIDAD.Nula, "Label [noPass] Espacios Libres");
		Object.Destroy(caja);
		Engine.RunFrames(1);
		Assert.Equal(Entidad.ACCESIBILIDAD.Total, p.checkAccesibilidad());
		p.espacioLibreFrontal.transform.localScale = Vector3.one * 1.1f;
		Valora(p, Entidad.ACCESIBILIDAD.Nula, "Label [noPass] Espacio Libre Frontal");
		p.espacioLibreFrontal.transform.localScale = Vector3.one * 1.5f;

		// The leaf against the rule's width and height.
		hoja.transform.localScale = new Vector3(0.7f, 2.1f, 0.05f);
		Valora(p, Entidad.ACCESIBILIDAD.Nula, "Label [noPass] Ancho");
		hoja.transform.localScale = new Vector3(0.9f, 1.9f, 0.05f);
		Valora(p, Entidad.ACCESIBILIDAD.Nula, "Label [noPass] Alto\n");

		// A door with no leaf mesh has nothing to measure.
		Assert.Equal(Entidad.ACCESIBILIDAD.Nula, new GameObject("Sin hoja").AddComponent<Puerta>().checkAccesibilidad());
	}

	[Fact]
	public void PuertaColocadaEnElEditorCreaSusEspaciosLibres()
	{
		GameObject hoja;
		Puerta p = Puerta<Puerta>(out hoja, false);
		GameObject prefab = Escena.Caja("Entidad Ficticia", new Vector3(0, -50, 0), Vector3.one);
		prefab.AddComponent<Ficticia>();
		prefab.collider.isTrigger = true;
		Resources.Register("Assets/2.BIBLIOTECA/Entidades/Entidad Ficticia.prefab", prefab);
		Assert.Equal(Entidad.ACCESIBILIDAD.Nula, p.checkAccesibilidad());

		p.postCreateActions();
		Assert.Equal("Espacio Libre Frontal", p.espacioLibreFrontal.name);
		Assert.Equal("Espacio Libre Trasero", p.espacioLibreTrasero.name);
		Assert.Same(p.transform, p.espacioLibreFrontal.transform.parent);
		Cerca(Vector3.one * 1.2f, p.espacioLibreTrasero.transform.lossyScale);
		Cerca(new Vector3(0, 1.05f, 1.2f - 0.612f), p.espacioLibreFrontal.transform.position);
		Cerca(new Vector3(0, 1.05f, 1.2f + 0.612f), p.espacioLibreTrasero.transform.position);
		Assert.True(p.espacioLibreFrontal.checkObstaculos);
		Assert.Equal(Entidad.ACCESIBILIDAD.Total, p.checkAccesibilidad());
		// Away from the origin the spaces keep their 1.20 m.
		p.transform.position = new Vector3(5, 0, 0);
		Assert.Equal(Entidad.ACCESIBILIDAD.Total, p.checkAccesibilidad());
	}
}
