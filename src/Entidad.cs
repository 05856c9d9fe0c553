using UnityEngine;

/*
 * Entidad general de la que heredan todas las demás entidades de la simulación
 */
[ExecuteInEditMode]
public abstract class Entidad : MonoBehaviour {

	/// <summary>
	/// Shared by every entity. The first call to cargaNormativa loads it, and all later instances
	/// reuse that same rule set.
	/// </summary>
	public static EntidadXML generalXML;				// xml con la normativa de todas las entidades puede ser de la basada en el norma1 o norma2
	
	private GameObject cuboResalte;
	private Vector3 originalPosition;
	private Quaternion originalRotation;

	protected Transform thisTransform;

	public abstract string getNombre();

	public enum ACCESIBILIDAD { Total, Parcial, Nula };

	public static Color COLOR_PASS = Color.green;
	public static Color COLOR_NO_PASS = Color.red;
	public static Color COLOR_SEMI_PASS = new Color( 1f, 130 / 255f, 0f, 1f );


	public static bool resaltarAccesibilidad = false;


	public virtual void Awake() {

		// This is a static flag, so each entity's Awake overwrites it with the current preference
		// value.
		resaltarAccesibilidad = SimuldivPrefs.isResaltarEntidades();

		// Carga de las xml generales para comprobar la normativa de accesibilidad en las entidades
		cargaNormativa();
	}
	
	public virtual void Start() {

		// thisTransform is cached here unless a subclass set it first (a door's moving leaf), so
		// restablecer depends on Start having already run.
		if( thisTransform == null ) thisTransform = transform;
		originalPosition = thisTransform.position;
		originalRotation = thisTransform.rotation;
	
	}
	
	public virtual void Update() {
	
	}


	//Carga de las xml generales para comprobar la normativa de accesibilidad en las entidades
	public virtual void cargaNormativa() {

		// Rules are loaded lazily and only once. Because this is also called from the panel and
		// the check, those still work if Awake has not run yet in edit mode.
		if( generalXML == null ) {
			generalXML = new EntidadXML();
			generalXML.loadXML();
		}

	}

	// Acciones posteriores a la constuccion de la entidad
	public virtual void postCreateActions() {
	}


	// Restablece la entidad a su posicion y rotacion original
	public virtual void restablecer() {
		thisTransform.position = originalPosition;
		thisTransform.rotation = originalRotation;
	}


	// Para identificar a las entidades de las zonas apra la ventana de lista de entidades
	public virtual int getIdZona() {
		return 0;
	}


	// Recoge si la entidad es transitable por el jugador o no
	// Si es transitable y colisiona con el jugador este pasara a ella ignorando las colisiones normales
	public virtual bool isEspacioLibre() {
		return false;
	}



	/* Colisiones directas con el player de la entidad segun si la entidad:
	 * - Se ignora por colisiones normales (aceras, escaleras, rampas...)
	 * - Evento avisa al trigger o a la construccion que el player ha chocado con la entidad por lo que no ignora las colisiones porque no son accesibles para el player
	 * - Evento para ordenar cuando deja de colisionar con el player
	 */
	public virtual void OnPlayerCollisionEnter() {
	}
	public virtual void OnPlayerCollisionExit() {
	}


	// Comprueba si tiene la ventana del panel de accesibilidad
	public virtual bool tieneVentanaAccesibilidad() {
		return false;
	}

	/* Inspector con la información para comprobar la accesibilidad según la comprueba la ordenanza
	 * Devuelve un true si tiene la ventana, false en caso contrario
	 */
	public virtual bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize) {
		// Ensures the rules are loaded before the panel is drawn, even for instances that have not
		// gone through Awake.
		cargaNormativa();

		GUIBuilder.createTitleLabel( getNombre() );

		GUIBuilder.Separator();

		return true;
	}


	//Comprueba si la entidad cumple la normativa de accesibilidad en fucnion de la normativa cargada en el xml
	public virtual ACCESIBILIDAD checkAccesibilidad() {
		// The base entity always counts as fully accessible. Subclasses override this with their
		// own checks.
		cargaNormativa();

		return ACCESIBILIDAD.Total;
	}


	/* Resalta la entidad en funcion de si la entidad cumple la normativa del xml de accesibilidad o no
	 * Si es un obstaculo lo hace todo así como la geometria de la entidad si es que le cuelga
	 * Si es una zona resalta su geometria y las de las entidades que contenga pero no lo hace para las zonas
	 */
	public void resaltarAccesibilidadSimulacion( bool resaltar ) {

		// Las zonas no tienen cubo de resalte, solo sus entidades y su geometria
		if( !( this is Zona ) ) {
			// Only entities that have an accessibility panel get a highlight cube, and only if
			// they have some rendered geometry.
			if( tieneVentanaAccesibilidad() ) {

				// Comprueba si la entidad tiene geometria para no incrustar algo sin importancia
				MeshRenderer rendererEntidad = GetComponentInChildren<MeshRenderer>();
				if( rendererEntidad != null ) {

					// si no existe el cubo de resalte lo crea como hijo del objeto base de la entidad
					if( cuboResalte == null ) {
						// The cube is built once and then reused, so later calls only toggle it
						// and recolour it.
						cuboResalte = crearCuboResalte();
						// Assigning the parent keeps the world position and size computed from the
						// bounds.
						cuboResalte.transform.parent = transform;
					}

					// Si se pide resaltar actualiza el color segun la normativa y muestra el cubo
					if( resaltar ) {
						actualizarColorCuboAccesibilidad();
						cuboResalte.SetActive(true);
					}
					else
						cuboResalte.SetActive(false);
				}
			}
		}
	}


	//Para usar las cajas de los gizmos y no la colision de los objetos
	public virtual void OnDrawGizmos() {

		// Muestra la escala de la caja de colisiones de los objetos
		EntidadUtil.dibujaCajaAccesibilidad(this);

	}

	// Metodo para crear el cubo que resalta la entidad a partir de las medidas de la entidad
	private GameObject crearCuboResalte() {

		GameObject cubo = GameObject.CreatePrimitive( PrimitiveType.Cube );
		// The collider is removed so the highlight cube does not block the player or show up in
		// overlap queries.
		Destroy( cubo.GetComponent<BoxCollider>() );

		// Varia un poco el tamaño para que no se sobrepongan las texturas y se vean correctamente las aristas abarcando toda la geometria
		Bounds drawBO = MeshUtil.calculateGlobalBounds( gameObject, false );
		// This enlarges each dimension by 0.01 in total, so a 2 x 1 x 3 box becomes 2.01 x 1.01 x
		// 3.01 and its faces sit just outside the geometry.
		drawBO.Expand( new Vector3( 0.01f, 0.01f, 0.01f ) );
		
		cubo.transform.position = drawBO.center;
		cubo.transform.localScale = drawBO.size;
		
		cubo.renderer.material.shader = Shader.Find( "Custom/Additive" );
		cubo.name = "Resalte";
		cubo.tag = "GeometriaResalte";

		return cubo;
	}


	// Cambia el color del cubo de la entidad en función de la accesibilidad
	private void actualizarColorCuboAccesibilidad() {

		// Si no existe el cubo de resalte no se realiza nada
		if( cuboResalte != null ) {

			// Fallback colour if the result matches none of the cases below.
			Color resaltado = COLOR_PASS;

			switch( checkAccesibilidad() ) {
			case ACCESIBILIDAD.Total:
				resaltado = COLOR_PASS;
				break;
			case ACCESIBILIDAD.Parcial:
				resaltado = COLOR_SEMI_PASS;
				break;
			case ACCESIBILIDAD.Nula:
				resaltado = COLOR_NO_PASS;
				break;
			}

			// El cub oresalte es transparente
			resaltado.a = 0.5f;
			
			// Almancena el color actualizado en el material que usa el cubo
			cuboResalte.renderer.sharedMaterial.color = resaltado;
		}
	}

};
