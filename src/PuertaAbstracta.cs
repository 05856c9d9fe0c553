/*
 * Base for doors that open and close in simulation and rate their accessibility against limits in
 * a PuertaXML shared by all doors. Each frame actualizar does one of two things: while
 * ejecutandoAccion is set, it lets the subclass move the leaf through doEjecutandoAccion.
 * Otherwise, when a door with retorno has been open for SEGUNDOS_RETORNO seconds, it starts the
 * close with retornando set. ejecutarAccion flips abierta and starts the motion, and the shown
 * subclasses clear ejecutandoAccion at the end of travel. checkAccesibilidad turns the width,
 * height, transparency, free-space, return and handle rules into a rating, and
 * dibujaVentanaAccesibilidad draws the same rules as a report.
 */
using UnityEngine;
using System.Xml.Serialization;

[ExecuteInEditMode]
[AddComponentMenu("")]
public abstract class PuertaAbstracta : Entidad, EntidadAccionable {
	/* Parte Normativa */
	
	protected const float SEGUNDOS_RETORNO = 15;
	/// <summary>
	/// PuertaCorredera multiplies its closing step by this while retornando, so an automatic return
	/// slides at a tenth of the normal speed.
	/// </summary>
	protected const float VELOCIDAD_RETORNO_MULT = 0.1f;

	/* Fin Parte Normativa */
	
	protected const string NOMBRE_OBJETO = "Puerta";
	/// <summary>
	/// Read only by postCreateActions, which loads the free-space prefab from here once and keeps
	/// it in entidadFicticiaPrefab.
	/// </summary>
	private const string ENTIDAD_FICTICIA_PATH = "Assets/2.BIBLIOTECA/Entidades/Entidad Ficticia.prefab";
	
	/// <summary>
	/// When null, checkManilla gives Total and the window draws no handle panel.
	/// </summary>
	public GameObject manilla;
	/// <summary>
	/// Decides between Total and Parcial for a handle whose height is in range: false (a knob)
	/// gives Parcial.
	/// </summary>
	public bool noEsPomo;
	public Color color;
	
	/// <summary>
	/// Leaf whose mesh is measured and, in the subclasses, moved. When unset, Start, the window,
	/// gizmos and checkAccesibilidad fill it with the biggest mesh renderer under this object.
	/// </summary>
	public GameObject hoja;
	
	/* Espacios Libres */
	
	public Ficticia espacioLibreFrontal;
	
	/// <summary>
	/// Both free spaces are required: a null one makes checkEspacioLibre false, which rates the
	/// whole door Nula.
	/// </summary>
	public Ficticia espacioLibreTrasero;
	
	/* Fin Espacios Libres */
	
	public bool transparente;
	/// <summary>
	/// Holds the target state: it flips at the start of ejecutarAccion, so during the motion it
	/// gives the direction the leaf is moving.
	/// </summary>
	public bool abierta;
	/// <summary>
	/// While true, ejecutarAccion ignores calls and actualizar calls doEjecutandoAccion every
	/// frame.
	/// </summary>
	public bool ejecutandoAccion;
	
	/// <summary>
	/// When true, an open idle door closes by itself. It is also required for Total with the
	/// reduced vision or mobility profiles.
	/// </summary>
	public bool retorno = true;
	protected bool accionable = true;
	
	/// <summary>
	/// Time.time of the last opening.
	/// </summary>
	private float tiempoAnt;
	
	/// <summary>
	/// Set by a subclass so the base window leaves its scroll view open; the subclass must then
	/// close it.
	/// </summary>
	protected bool noCerrarScroll;
	
	/// <summary>
	/// Fold-out states of the report panels, kept between GUI calls.
	/// </summary>
	private bool showEspaciosLibres;
	private bool showEspacioLibreFrontal;
	private bool showEspacioLibreTrasero;
	private bool showManilla;
	
	/// <summary>
	/// True only during a close started by the return timer.
	/// </summary>
	protected bool retornando;
	
	/// <summary>
	/// Loaded on the first cargaNormativa and shared by every door; everything that reads limits
	/// depends on that call having run.
	/// </summary>
	protected static PuertaXML xml = null;
	
	protected static GameObject entidadFicticiaPrefab;
	
	/// <summary>
	/// Runs every frame while ejecutandoAccion is set. It must move the leaf toward the state in
	/// abierta and clear ejecutandoAccion when the travel ends.
	/// </summary>
	protected abstract void doEjecutandoAccion();

	public override void Start() {
		if(hoja == null) {
			MeshRenderer mesh = MeshUtil.getBiggestMesh(gameObject);
			if(mesh != null) {
				hoja = mesh.gameObject;
			}
		}
		
		if(hoja != null && hoja.transform.parent != null) {
			PuertaAbstracta puerta = EntidadUtil.buscaEntidad(hoja) as PuertaAbstracta;
			// The moving transform becomes the leaf's ancestor that getParent finds relative to
			// the owning door. The leaf itself is used when that gives null.
			thisTransform = TransformUtil.getParent(hoja.transform, puerta.transform, 1);
			if(thisTransform == null) {
				thisTransform = hoja.transform;
			}
		}
		// After the moving transform is chosen, so the pose restablecer returns to is the leaf's.
		base.Start();
	}
	
	/// <summary>
	/// Runs only once the free spaces exist, because configuraEspaciosLibres skips a null one;
	/// postCreateActions calls it after creating them.
	/// </summary>
	public override void cargaNormativa() {
		base.cargaNormativa();
		
		if(xml == null) {
			xml = new PuertaXML();
			xml.loadXML();
		}
		
		configuraEspaciosLibres();
	}
	
	/// <summary>
	/// Each side must be at least espacioLibreDiametro in all three sizes and free of obstacles,
	/// and both sides use the same value.
	/// </summary>
	private void configuraEspaciosLibres() {
		/* Parte Normativa */
		
		if(espacioLibreFrontal != null) {
			espacioLibreFrontal.altoMin = xml.espacioLibreDiametro;
			espacioLibreFrontal.anchoMin = xml.espacioLibreDiametro;
			espacioLibreFrontal.profundidadMin = xml.espacioLibreDiametro;
			espacioLibreFrontal.checkAltoMin = true;
			espacioLibreFrontal.checkAnchoMin = true;
			espacioLibreFrontal.checkProfundidadMin = true;
			espacioLibreFrontal.checkObstaculos = true;
		}
		
		if(espacioLibreTrasero != null) {
			espacioLibreTrasero.altoMin = xml.espacioLibreDiametro;
			espacioLibreTrasero.anchoMin = xml.espacioLibreDiametro;
			espacioLibreTrasero.profundidadMin = xml.espacioLibreDiametro;
			espacioLibreTrasero.checkAltoMin = true;
			espacioLibreTrasero.checkAnchoMin = true;
			espacioLibreTrasero.checkProfundidadMin = true;
			espacioLibreTrasero.checkObstaculos = true;
		}
		
		/* Fin Parte Normativa */
	}
	
	public override void Update () {
		base.Update();
		
		actualizar();
	}
	
	/// <summary>
	/// Example: a door opened at Time.time 10 with retorno on stays open until Time.time 25. Then
	/// retornando is set and ejecutarAccion starts the close.
	/// </summary>
	public void actualizar() {
		if(ejecutandoAccion) {
			doEjecutandoAccion();
		} else {
			// Cleared on each idle frame, so it stays true for exactly the closing run it started.
			retornando = false;
			if(retorno && abierta && (Time.time - tiempoAnt >= SEGUNDOS_RETORNO)) {
				retornando = true;
				ejecutarAccion();
			}
		}
	}
	
	public override string getNombre() {
		return NOMBRE_OBJETO;
	}

	public string getNombreAccion() {
		if(abierta) {
			return "Cerrar";
		}
		return "Abrir";
	}

	/// <summary>
	/// An opening records tiempoAnt; a closing does not touch it.
	/// </summary>
	public virtual void ejecutarAccion() {
		if(!ejecutandoAccion) {
			abierta = !abierta;
			ejecutandoAccion = true;
			
			if(abierta) {
				tiempoAnt = Time.time;
			}
		}
	}

	public virtual bool isAccionable() {
		return accionable;
	}
	
	public virtual void setAccionable(bool accionable) {
		this.accionable = accionable;
	}
	
	public override bool tieneVentanaAccesibilidad() {
		return true;
	}
	
	/// <summary>
	/// Returns false and draws nothing of its own when no leaf mesh is found. The scroll view opens
	/// unless noScroll, and it closes here unless noCerrarScroll is set.
	/// </summary>
	public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize) {
		base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);
		
		if(hoja == null) {
			MeshRenderer mesh = MeshUtil.getBiggestMesh(gameObject, true);
			if(mesh != null) {
				hoja = mesh.gameObject;
			}
		}

		bool ret = false;
		if(hoja != null) {
			MeshRenderer mesh = MeshUtil.getBiggestMesh(hoja);
			if(mesh != null) {
				ret = true;
				/* Parte Normativa */
				
				if(!noScroll) {
					scroll = GUIBuilder.BeginScrollView(scroll);
				}
				
				Vector3 size = MeshUtil.getMeshSize(mesh.gameObject);
				float valorMostrar = size.x;
				GUIBuilder.createAccesField("Ancho", valorMostrar, valorMostrar >= xml.anchoMin, ventanaSize.width);
				GUIBuilder.createInfoField("(Ancho Mínimo " + MetricsUtil.getUnitValue(xml.anchoMin) + 
						" " + MetricsUtil.getUnitName(xml.anchoMin) + ")", ventanaSize.width);
				
				valorMostrar = size.y;
				GUIBuilder.createAccesField("Alto", valorMostrar, valorMostrar >= xml.altoMin, ventanaSize.width);
				GUIBuilder.createInfoField("(Alto Mínimo " + MetricsUtil.getUnitValue(xml.altoMin) + 
					" " + MetricsUtil.getUnitName(xml.altoMin) + ")", ventanaSize.width);
				
				// Transparency is shown only to the reduced vision or hearing profiles, and return
				// only to reduced vision or mobility, the same split checkAccesibilidad uses.
				SimuldivUsuarios.PERFILES perfilTemp = SimuldivPrefs.getPerfilUsuario();
				if(perfilTemp == SimuldivUsuarios.PERFILES.VisionReducida || perfilTemp == SimuldivUsuarios.PERFILES.AudicionReducida) {
					if(transparente) {
						GUIBuilder.createPassLabel("La Puerta cuenta con zonas transparentes que facilitan la visión de lo que hay al otro lado.", ventanaSize.width);
					} else {
						GUIBuilder.createNoPassLabel("La Puerta no cuenta con zonas transparentes que facilitan la visión de lo que hay al otro lado.", ventanaSize.width);
					}
				}
				
				if(perfilTemp == SimuldivUsuarios.PERFILES.VisionReducida || perfilTemp == SimuldivUsuarios.PERFILES.MovilidadReducida) {
					if(retorno) {
						GUIBuilder.createPassLabel("La Puerta cuenta con un mecanismo de retorno automático", ventanaSize.width);
					} else {
						GUIBuilder.createSemiPassLabel("Es recomendable que la Puerta disponga de un mecanismo de retorno automático", ventanaSize.width);
					}
				}
				
				if(manilla != null) {
					GUIBuilder.beginPanel();
					showManilla = GUIBuilder.createAccesFoldOutPanel(showManilla, "Manilla", checkManilla(), ventanaSize.width);
					if(showManilla) {
						// The height is measured against the leaf with the Inferior option, and it
						// must lie within alturaPomoMin and alturaPomoMax, both ends included.
						valorMostrar = EntidadUtil.calcularAlturaObjeto(manilla, hoja, EntidadUtil.ALTURA_OBJETO.Inferior);
						GUIBuilder.createAccesField("Altura Manilla", valorMostrar, valorMostrar >= xml.alturaPomoMin && valorMostrar <= xml.alturaPomoMax, ventanaSize.width);
						GUIBuilder.createInfoField("(mínimo " + MetricsUtil.getUnitValue(xml.alturaPomoMin) + " " + MetricsUtil.getUnitName(xml.alturaPomoMin) + 
							", máximo " + MetricsUtil.getUnitValue(xml.alturaPomoMax) + " " + MetricsUtil.getUnitName(xml.alturaPomoMax) + ")", ventanaSize.width);
						if(noEsPomo) {
							GUIBuilder.createPassLabel("La manilla es de tipo picaporte o de palanca, lo que hace que sea más fácil de manipular que las de tipo pomo", ventanaSize.width);
						} else {
							GUIBuilder.createSemiPassLabel("Las manillas de tipo pomo no se recomiendan porque son más difíciles de manipular que las de tipo picaporte o palanca", ventanaSize.width);
						}
					}
					GUIBuilder.endPanel();
				}
				
				GUIBuilder.beginPanel();
				showEspaciosLibres = GUIBuilder.createAccesFoldOutPanel(showEspaciosLibres, "Espacios Libres", checkEspaciosLibres(), ventanaSize.width);
				if(showEspaciosLibres) {
					GUIBuilder.beginPanel();
					showEspacioLibreFrontal = GUIBuilder.createAccesFoldOutPanel(showEspacioLibreFrontal, "Espacio Libre Frontal", checkEspacioLibre(espacioLibreFrontal), ventanaSize.width);
					if(showEspacioLibreFrontal) {
						if(espacioLibreFrontal == null) {
							GUIBuilder.createNoPassLabel("La Puerta no cuenta con el espacio libre frontal", ventanaSize.width);
						} else {
							// Passing noScroll true makes the free space draw inside this scroll
							// view rather than opening its own.
							espacioLibreFrontal.dibujaVentanaAccesibilidad(true, ref scroll, ventanaSize);
						}
					}
					GUIBuilder.endPanel();
					
					GUIBuilder.beginPanel();
					showEspacioLibreTrasero = GUIBuilder.createAccesFoldOutPanel(showEspacioLibreTrasero, "Espacio Libre Trasero", checkEspacioLibre(espacioLibreTrasero), ventanaSize.width);
					if(showEspacioLibreTrasero) {
						if(espacioLibreTrasero == null) {
							GUIBuilder.createNoPassLabel("La Puerta no cuenta con el espacio libre trasero", ventanaSize.width);
						} else {
							espacioLibreTrasero.dibujaVentanaAccesibilidad(true, ref scroll,ventanaSize);
						}
					}
					GUIBuilder.endPanel();
				}
				GUIBuilder.endPanel();
				
				if(!noCerrarScroll && !noScroll) {
					GUIBuilder.EndScrollView();
				}
				/* Fin Parte Normativa */
			}
		}
		return ret;
	}
	
	public override void OnDrawGizmos() {
		if(resaltarAccesibilidad) {
			if(hoja == null) {
				MeshRenderer mesh = MeshUtil.getBiggestMesh(gameObject, true);
				if(mesh != null) {
					hoja = mesh.gameObject;
				}
			}
			EntidadUtil.dibujaCajaAccesibilidad(this);
		}
	}

	/// <summary>
	/// Checks run in order and the first failure returns. The order is leaf width, then height,
	/// then transparency for vision or hearing, then both free spaces, then return for vision or
	/// mobility, and last the handle. Example: a leaf 0.7 wide against an anchoMin of 0.8 gives
	/// Nula before any later rule is looked at.
	/// </summary>
	public override ACCESIBILIDAD checkAccesibilidad() {
		base.checkAccesibilidad();
		/* Parte Normativa */
		
		if(hoja == null) {
			MeshRenderer mesh = MeshUtil.getBiggestMesh(gameObject, true);
			if(mesh != null) {
				hoja = mesh.gameObject;
			}
		}
		
		// As in the window, a door with no leaf mesh has nothing to measure, so it rates Nula.
		MeshRenderer meshrend = MeshUtil.getBiggestMesh(hoja);
		if(meshrend == null) {
			return ACCESIBILIDAD.Nula;
		}
		Vector3 size = MeshUtil.getMeshSize(meshrend.gameObject);
		float valor = size.x;
		if(valor < xml.anchoMin) {
			return ACCESIBILIDAD.Nula;
		}
		
		valor = size.y;
		if(valor < xml.altoMin) {
			return ACCESIBILIDAD.Nula;
		}
		
		SimuldivUsuarios.PERFILES perfilTemp = SimuldivPrefs.getPerfilUsuario();
		if(perfilTemp == SimuldivUsuarios.PERFILES.VisionReducida || perfilTemp == SimuldivUsuarios.PERFILES.AudicionReducida) {
			if(!transparente) {
				return ACCESIBILIDAD.Nula;
			}
		}
		
		if(!checkEspaciosLibres()) {
			return ACCESIBILIDAD.Nula;
		}
		
		// A missing return only lowers the rating to Parcial, and because it returns here the
		// handle is then not checked.
		if(perfilTemp == SimuldivUsuarios.PERFILES.VisionReducida || perfilTemp == SimuldivUsuarios.PERFILES.MovilidadReducida) {
			if(!retorno) {
				return ACCESIBILIDAD.Parcial;
			}
		}
		
		// A Nula or Parcial from the handle passes through unchanged.
		ACCESIBILIDAD resultado = checkManilla();
		if(resultado != ACCESIBILIDAD.Total) {
			return resultado;
		}
			
		/* Fin Parte Normativa */
		return ACCESIBILIDAD.Total;
	}
	
	/// <summary>
	/// No handle gives Total. A handle out of range gives Nula, and an in-range knob gives Parcial.
	/// </summary>
	private ACCESIBILIDAD checkManilla() {
		if(manilla != null) {
			float valor = EntidadUtil.calcularAlturaObjeto(manilla, hoja, EntidadUtil.ALTURA_OBJETO.Inferior);
			if(valor < xml.alturaPomoMin || valor > xml.alturaPomoMax) {
				return ACCESIBILIDAD.Nula;
			}
			if(!noEsPomo) {
				return ACCESIBILIDAD.Parcial;
			}
		}
		return ACCESIBILIDAD.Total;
	}
	
	/// <summary>
	/// A Parcial free space still passes; only a missing space or a Nula one fails.
	/// </summary>
	private bool checkEspacioLibre(Ficticia espacioLibre) {
		if(espacioLibre == null) {
			return false;
		}
		if(espacioLibre.checkAccesibilidad() == ACCESIBILIDAD.Nula) {
			return false;
		}
		return true;
	}
	
	private bool checkEspaciosLibres() {
		return checkEspacioLibre(espacioLibreFrontal) && checkEspacioLibre(espacioLibreTrasero);
	}
	
	/// <summary>
	/// Reads the shared limits, so it needs cargaNormativa to have run first.
	/// </summary>
	public static void logXML() {
		Debug.Log("alto min: " + xml.altoMin);
		Debug.Log("ancho min: " + xml.anchoMin);
		Debug.Log("angulo min: " + xml.anguloMin);
		Debug.Log("altura pomo min: " + xml.alturaPomoMin);
		Debug.Log("altura pomo max: " + xml.alturaPomoMax);
	}

	/* Acciones Post Creación */

	public override void restablecer() {
		// Leaves the door closed and idle after the base reset.
		base.restablecer();
		abierta = false;
		ejecutandoAccion = false;
	}
	
	/// <summary>
	/// Sets up a newly created door. It creates front and rear free-space objects at the leaf
	/// centre as children with no local rotation. It then loads the limits, scales each space to
	/// espacioLibreDiametro and pushes the two apart along local forward.
	/// </summary>
	public override void postCreateActions() {
		base.postCreateActions();
		/* SE INSTANCIAN AQUÍ PORQUE SON NECESARIOS EN EL MÉTODO start */
		
		if(entidadFicticiaPrefab == null) {
			entidadFicticiaPrefab = Resources.LoadAssetAtPath(ENTIDAD_FICTICIA_PATH, typeof(GameObject)) as GameObject;
		}
		
		/* INICIO DE LO NECESARIO PARA EL MÉTODO start */
		Start();
		Vector3 point = MeshUtil.getCenter(hoja);
		GameObject espacioFrontal = GameObject.Instantiate(entidadFicticiaPrefab, point, Quaternion.identity) as GameObject;
		GameObject espacioTrasero = GameObject.Instantiate(entidadFicticiaPrefab, point, Quaternion.identity) as GameObject;
		espacioFrontal.name = "Espacio Libre Frontal";
		espacioTrasero.name = "Espacio Libre Trasero";
		espacioFrontal.transform.parent = this.transform;
		espacioTrasero.transform.parent = this.transform;
		
		espacioFrontal.transform.localRotation = Quaternion.identity;
		espacioTrasero.transform.localRotation = Quaternion.identity;

		espacioLibreFrontal = espacioFrontal.GetComponent<Ficticia>();
		espacioLibreTrasero = espacioTrasero.GetComponent<Ficticia>();
		// Called after both Ficticia references are set, so configuraEspaciosLibres reaches them.
		cargaNormativa();

		espacioFrontal.transform.localScale = new Vector3(xml.espacioLibreDiametro, xml.espacioLibreDiametro, xml.espacioLibreDiametro);
		espacioTrasero.transform.localScale = new Vector3(xml.espacioLibreDiametro, xml.espacioLibreDiametro, xml.espacioLibreDiametro);
		
		Vector3 espacioSize = MeshUtil.getSize(espacioFrontal, true);
		// Each space moves 0.51 of its depth, one forward and one back, so it sits just clear of
		// the leaf centre. Example: a depth of 1.5 moves each by 0.765 along local Z.
		espacioFrontal.transform.Translate(-espacioSize.z * 0.51f * Vector3.forward, Space.Self);
		espacioTrasero.transform.Translate(espacioSize.z * 0.51f * Vector3.forward, Space.Self);
		
		/* FIN DE LO NECESARIO PARA EL MÉTODO start */
	}
}
