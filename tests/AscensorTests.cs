// The lift: a cabin and two floors built from cubes, rated, its panel read and its ride run.
using UnityEngine;
using Xunit;
using static Entidad.ACCESIBILIDAD;
using P = SimuldivUsuarios.PERFILES;

public class AscensorTests
{
	static AudioClip Clip(string n) { AudioClip c = new AudioClip(); c.name = n; return c; }

	static Ficticia Libre(string n, Vector3 centro, Vector3 tamanio, Transform padre)
	{
		Ficticia f = Escena.Caja(n, centro, tamanio, padre).AddComponent<Ficticia>();
		f.collider.isTrigger = true;
		return f;
	}

	static Boton Pulsador(string n, Vector3 centro, Ascensor a, Transform padre = null)
	{
		Boton b = Escena.Caja(n, centro, new Vector3(0.03f, 0.03f, 0.03f), padre).AddComponent<Boton>();
		b.entidadAsociada = a;
		b.braille = true;
		return b;
	}

	// One floor at height h: the lift on its sill (bottom at h), the door in front of the cabin, the
	// call panel with its button and the floor indicator.
	static Ascensor Planta(string n, float h)
	{
		Ascensor a = Escena.Caja("Ascensor " + n, new Vector3(0, h + 0.01f, -0.85f), new Vector3(1.5f, 0.02f, 0.1f)).AddComponent<Ascensor>();
		GameObject pg = new GameObject("Puerta " + n);
		GameObject hoja = Escena.Caja("Hoja", new Vector3(0, h + 1.07f, -0.95f), new Vector3(0.9f, 2.1f, 0.05f), pg.transform);
		a.puerta = pg.AddComponent<Puerta>();
		a.puerta.hoja = hoja;
		a.botoneraExterior = Escena.Caja("Botonera " + n, new Vector3(0.9f, h + 1f, -0.95f), new Vector3(0.15f, 0.3f, 0.02f));
		a.botonesExterior = new[] { Pulsador("Llamar " + n, new Vector3(0.9f, h + 1f, -0.97f), a) };
		a.indicadorPlanta = Escena.Caja("Indicador " + n, new Vector3(0, h + 2.3f, -0.95f), new Vector3(0.2f, 0.05f, 0.02f));
		a.sonidoPlanta = Clip("planta " + n);
		return a;
	}

	// Floors 0 and 3 m; the cabin (a 1.30 x 2 x 1.40 m interior 0.06 m above the sill) rests at
	// floor 0 with its handrail, intercom and panel with a button for each floor. The boarding
	// zone is the door's front space, the interior its back space.
	static Ascensor[] Edificio(P perfil)
	{
		Escena.Nueva();
		SimuldivPrefs.setPerfilUsuario((int)perfil);
		GameObject cab = Escena.Caja("Cabina", new Vector3(0, 0.025f, 0), new Vector3(1.5f, 0.05f, 1.5f));
		cab.AddComponent<Rigidbody>().isKinematic = true;
		Ficticia interior = Libre("Interior", new Vector3(0, 1.06f, 0), new Vector3(1.3f, 2f, 1.4f), cab.transform);
		Ascensor a0 = Planta("0", 0), a1 = Planta("1", 3);
		a0.cabina = cab;
		a0.tieneCabina = true;
		a0.pasamanos = Escena.Caja("Pasamanos", new Vector3(0.7f, 0.93f, 0), new Vector3(0.04f, 0.04f, 1f), cab.transform);
		a0.intercomunicador = Escena.Caja("Intercomunicador", new Vector3(-0.7f, 1.5f, 0), new Vector3(0.02f, 0.1f, 0.1f), cab.transform);
		a0.intercomunicadorVisual = true;
		a0.botoneraCabina = Escena.Caja("Botonera cabina", new Vector3(0.7f, 1.3f, 0.45f), new Vector3(0.02f, 0.3f, 0.15f), cab.transform);
		a0.botonesCabina = new[] { Pulsador("Cabina 0", new Vector3(0.68f, 1.25f, 0.45f), a0, cab.transform),
			Pulsador("Cabina 1", new Vector3(0.68f, 1.35f, 0.45f), a1, cab.transform) };
		a0.abriendo = Clip("abriendo"); a0.cerrando = Clip("cerrando"); a0.subiendo = Clip("subiendo"); a0.bajando = Clip("bajando");
		a0.zonaEmbarque = Libre("Embarque", new Vector3(0, 0.76f, -1.85f), new Vector3(1.5f, 1.5f, 1.5f), a0.puerta.transform);
		a0.puerta.espacioLibreFrontal = a0.zonaEmbarque;
		a0.puerta.espacioLibreTrasero = interior;
		return new[] { a0, a1 };
	}

	// Job 10: the lift rated part by part and its panel read.
	[Fact]
	public void Ascensor_CabinaPuertaBotonerasIndicadorYEmbarque()
	{
		Ascensor a = Edificio(P.Universal)[0];
		Assert.Equal(Total, a.checkAccesibilidad());
		Assert.Equal(1.5f, a.zonaEmbarque.anchoMin);
		Escena.Panel(a);
		foreach (string p in new[] { "Cabina", "Botonera Cabina", "Sonidos", "Puerta", "Botonera Exterior", "Zona de Embarque", "Indicador de Planta" })
		{ ScreenRecord.SetToggle(p, true); Engine.RunFrames(1); }
		string t = ScreenRecord.Text;
		Assert.Contains("Label [pass] Ancho\nLabel [passValue] 1.3", t);
		Assert.Contains("Label [pass] Profundidad\nLabel [passValue] 1.4", t);
		Assert.Contains("Label [pass] Altura Pasamanos\nLabel [passValue] 85", t);
		Assert.Contains("El intercomunicador es visual", t);
		Assert.Contains("La cabina tiene sonido de inicio de bajada", t);
		Assert.Contains("Label [title] Puerta", t);
		Assert.Contains("Label [pass] Altura sobre el suelo:\nLabel [passValue] 2.2", t);
		Assert.Contains("El ascensor tiene sonido de indicador de planta", t);
		Assert.Contains("Label [pass] Tamaño del botón 'Llamar 0'", t);

		a.intercomunicadorVisual = false;
		Assert.Equal(Nula, a.checkAccesibilidad());
		SimuldivPrefs.setPerfilUsuario((int)P.MovilidadReducida);
		a.bajando = null;
		a.botonesExterior[0].braille = false;
		Assert.Equal(Total, a.checkAccesibilidad());              // hearing, sound and braille rules not for MR
		a.pasamanos.transform.position = new Vector3(0.7f, 1.03f, 0);
		Assert.Equal(Nula, a.checkAccesibilidad());
		a.pasamanos.transform.position = new Vector3(0.7f, 0.93f, 0);
		a.botoneraExterior.transform.position = new Vector3(0.9f, 1.5f, -0.95f);
		Assert.Equal(Nula, a.checkAccesibilidad());
		a.botoneraExterior.transform.position = new Vector3(0.9f, 1f, -0.95f);
		a.indicadorPlanta.transform.position = new Vector3(0, 1.5f, -0.95f);
		Assert.Equal(Nula, a.checkAccesibilidad());
		a.indicadorPlanta.transform.position = new Vector3(0, 2.3f, -0.95f);
		GameObject caja = Escena.Caja("Caja", new Vector3(0, 0.5f, -1.85f), new Vector3(0.3f, 0.3f, 0.3f));
		Assert.Equal(Nula, a.checkAccesibilidad());               // boarding zone taken
		Object.Destroy(caja);
		Engine.RunFrames(1);
		Escena.Caja("Caja", new Vector3(0, 0.5f, 0.3f), new Vector3(0.3f, 0.3f, 0.3f));
		Assert.Equal(Nula, a.checkAccesibilidad());               // obstacle in the cabin
	}

	// Stands the user 0.8 m before the button, facing it, and presses the action key.
	static void Pulsar(GameObject usuario, Boton b, Vector3 hacia)
	{
		usuario.transform.position = b.transform.position - 0.8f * hacia;
		usuario.transform.rotation = Quaternion.LookRotation(hacia);
		Engine.RunFrames(15);
		cInput.Press("EjecutarAccion");
		Engine.RunFrames(1);
	}

	static float AlturaCabina(Ascensor a) { return MeshUtil.getBottom(a.cabina).y; }

	// Job 11: calling the cabin at its floor opens and closes the door; calling it from another
	// floor closes the open door, moves the cabin there and opens that floor's door.
	[Fact]
	public void Ascensor_Viaje()
	{
		Ascensor[] p = Edificio(P.Universal);
		GameObject u = new GameObject("Usuario");
		u.tag = "Player";
		u.AddComponent<Inspector>();
		Pulsar(u, p[0].botonesExterior[0], Vector3.forward);
		Assert.True(p[0].puerta.abierta);
		Assert.Equal("abriendo", p[0].cabina.GetComponent<AudioSource>().clip.name);
		Engine.RunSeconds(2);
		Pulsar(u, p[0].botonesExterior[0], Vector3.forward);
		Assert.False(p[0].puerta.abierta);
		Assert.Equal("cerrando", p[0].cabina.GetComponent<AudioSource>().clip.name);
		Engine.RunSeconds(2);
		Pulsar(u, p[0].botonesExterior[0], Vector3.forward);
		Engine.RunSeconds(2);

		Pulsar(u, p[1].botonesExterior[0], Vector3.forward);     // call from the floor above
		Assert.False(p[0].puerta.abierta);
		Assert.Equal("cerrando", p[0].cabina.GetComponent<AudioSource>().clip.name);
		Engine.RunSeconds(1.8f);
		Assert.Equal(0.06f, AlturaCabina(p[0]), 3);
		Engine.RunSeconds(0.4f);
		Assert.Equal("subiendo", p[0].cabina.GetComponent<AudioSource>().clip.name);
		Engine.RunSeconds(3.5f);
		Assert.InRange(AlturaCabina(p[0]), 3.04f, 3.08f);
		Assert.Equal("planta 1", p[1].GetComponent<AudioSource>().clip.name);
		Assert.True(p[1].GetComponent<AudioSource>().isPlaying);
		Assert.False(p[1].puerta.abierta);
		Engine.RunSeconds(2);
		Assert.True(p[1].puerta.abierta);
		float y = AlturaCabina(p[0]);
		Engine.RunSeconds(1);
		Assert.Equal(y, AlturaCabina(p[0]));                      // stopped

		Pulsar(u, p[0].botonesCabina[0], Vector3.right);          // cabin button for floor 0
		Assert.False(p[1].puerta.abierta);
		Engine.RunSeconds(2.2f);
		Assert.Equal("bajando", p[0].cabina.GetComponent<AudioSource>().clip.name);
		Engine.RunSeconds(5.5f);
		Assert.InRange(AlturaCabina(p[0]), 0.04f, 0.08f);
		Assert.True(p[0].puerta.abierta);
	}

	// A cabin resting 0.02 m above the floor (short of the 0.04 to 0.08 m window) called there
	// comes up to the mark and opens the door.
	[Fact]
	public void Ascensor_CabinaAlNivelDelSuelo()
	{
		Ascensor[] p = Edificio(P.Universal);
		p[0].cabina.transform.position = new Vector3(0, -0.015f, 0);      // interior 0.02 m above the sill
		GameObject u = new GameObject("Usuario");
		u.tag = "Player";
		u.AddComponent<Inspector>();
		Pulsar(u, p[0].botonesExterior[0], Vector3.forward);
		Engine.RunSeconds(2.5f);
		Assert.Equal("subiendo", p[0].cabina.GetComponent<AudioSource>().clip.name);
		Engine.RunSeconds(2.5f);
		Assert.InRange(AlturaCabina(p[0]), 0.04f, 0.08f);
		Assert.True(p[0].puerta.abierta);
	}
}
