/*
 * Drives a four-wheeled powered chair and lets a configuration step reshape it. On each physics
 * step, FixedUpdate reads the vertical and horizontal axes. It then hands off to acelerar,
 * atrasAcelerar, frenar or desacelerar, which set motor and brake torque on the two front wheel
 * colliders and pick the looping engine clip and its pitch; the rear wheels are turned to steer.
 * The public set/get methods change width, length, mass, wheel diameters, footrest fold, rider
 * visibility and control side. The visual toggles only raise flags, which Update applies and
 * clears on the next frame.
 */
using UnityEngine;

[AddComponentMenu("")]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(AudioSource))]
public class SillaRuedasElectrica : Usuario {
	
	
	/// <summary>
	/// Pitch bounds for the engine loop. MAX_PITCH also acts as a factor in the pitch formula.
	/// </summary>
	private const float ORIGINAL_PITCH = 0.8f;
	
	private const float MAX_PITCH = 1.2f;
	
	/// <summary>
	/// Scales how far above ORIGINAL_PITCH a given rpm pushes the pitch; acelerar has a worked
	/// example.
	/// </summary>
	private const float PITCH_INCREMENT = 10f;
	
	/// <summary>
	/// Footrest fold speed in degrees per second; Update multiplies it by the frame delta and adds
	/// the result to anguloAct.
	/// </summary>
	private const float VELOCIDAD_PLIEGUE = 50f;
	
	/// <summary>
	/// Total swing of one fold; at 50°/s the footrest stops after about 1.8 s, once anguloAct
	/// passes 90.
	/// </summary>
	private const float ANGULO_PLIEGUE = 90f; 
	
	//Atributos por defecto
	
	private const float ANCHO_DEF = 0.4940065f;
	
	private const float LARGO_DEF = 1.158313f;
	
	private const float PESO_DEF = 100;
	
	private const float DIAMETRO_RUEDA_DELANTERA_DEF = 0.344402f;
	
	private const float DIAMETRO_RUEDA_TRASERA_DEF = 0.1559556f;
	
	public Transform posCamera;
	public WheelCollider ruedaIzquierda;
	public WheelCollider ruedaDerecha;
	public WheelCollider ruedaTraseraIzquierda;
	public WheelCollider ruedaTraseraDerecha;
	
	public AudioClip frenarC;
	public AudioClip acelerarC;
	public AudioClip atras_frenarC;
	public AudioClip atras_acelerarC;
	
	public Vector3 centerOfMass = Vector3.zero;
	
	public float rpmMaxForward = 100;
	public float rpmMaxBackward = 50;
	public float speed = 500f;
	public float maxSteerAngle = 30;
	public float decelerationForce = 500;
	/// <summary>
	/// Applied to both front wheels once the rpm limit is reached, in either direction.
	/// </summary>
	private float brakeForce = 1000f;
	/// <summary>
	/// FixedUpdate sets this to axis × speed before acelerar, atrasAcelerar or frenar read it; e.g.
	/// axis 0.6 with speed 500 gives 300.
	/// </summary>
	private float motorForce;
	private Rigidbody thisRigidBody;
	
	/// <summary>
	/// Lets frenar restart its brake clip only on the first step of a braking run; acelerar and
	/// atrasAcelerar set it back to true.
	/// </summary>
	private bool firstFrenar = true;
	
	public Transform ejeDelanteroDerecho;
	public Transform ejeDelanteroIzquierdo;
	public Transform ejeTraseroDerecho;
	public Transform ejeTraseroIzquierdo;
	//Ajustes sencillos
	public Transform escalable;
	private bool mostrarPersona = true;
	/// <summary>
	/// Pending-change flag: setMostrarPersona raises it, and Update applies mostrarPersona to
	/// persona and clears it.
	/// </summary>
	private bool changeMostrarPersona = false;
	public GameObject persona;
	public GameObject chasis;
	public Transform reposapies;
	public Transform bisagraReposapies;
	public BoxCollider boxColliderSilla;
	public Transform posMandoDerecho;
	public Transform posMandoIzquierdo;
	private bool cambiarMandoIzquierda = false;
	/// <summary>
	/// Pending-change flag: setCambiarMandoPosIzquierda and restablecerConfiguracion raise it, and
	/// Update moves the control and clears it.
	/// </summary>
	private bool changeCambiarMandoIzquierda = false;
	public Transform mando;
	
	private bool plegarReposapies = false;
	/// <summary>
	/// True while the footrest fold is animating; setPlegarReposapies refuses new requests until
	/// Update clears it.
	/// </summary>
	private bool changePlegarReposapies = false;
	/// <summary>
	/// Degrees turned so far in the current fold animation; setPlegarReposapies resets it to 0.
	/// </summary>
	private float anguloAct;
	
	public override void Start () {
		base.Start();
		
		// Fills the cached components again after base.Start and applies the configured center of
		// mass to the rigidbody.
		thisRigidBody = rigidbody;
		thisAudioSource = audio;
		
		thisRigidBody.centerOfMass = centerOfMass;
	}
	
	void Update(){
		
		// The null check lets the chair run without a rider model; the flag is cleared only when
		// persona exists.
		if(changeMostrarPersona && persona != null){
			changeMostrarPersona = false;
			persona.SetActive(mostrarPersona);
		}
		
		if(changeCambiarMandoIzquierda){
			changeCambiarMandoIzquierda = false;
			if(cambiarMandoIzquierda){
				// Copies only the marker's position; the control's rotation is left as it is.
				mando.position = posMandoIzquierdo.position;
			}else{
				mando.position = posMandoDerecho.position;
			}
		}
		
		if(changePlegarReposapies){
			if(plegarReposapies){
				// Folding and unfolding turn in opposite senses about the hinge by the same
				// per-frame step, so the two directions mirror each other.
				reposapies.RotateAround(bisagraReposapies.position, -reposapies.forward, VELOCIDAD_PLIEGUE * Time.deltaTime);
			}else{
				reposapies.RotateAround(bisagraReposapies.position, reposapies.forward, VELOCIDAD_PLIEGUE * Time.deltaTime);
			}
			anguloAct += VELOCIDAD_PLIEGUE * Time.deltaTime;
			
			// The animation stops only after passing 90, so the last frame can overshoot by up to
			// one step (about 0.8° at 60 fps).
			if(anguloAct > ANGULO_PLIEGUE){
				changePlegarReposapies = false;
			}
		}
	}
	
	void FixedUpdate () {
		// The axis stays 0 while user control is disabled, which sends the step to desacelerar.
		float movV = 0;
		if(ControlsManager.isUserControlEnabled()){
			movV = cInput.GetAxis("Vertical");
		}
		// Dead zone: an axis magnitude under 0.05 counts as no input.
		if(Mathf.Abs(movV) < 0.05f){	
			desacelerar();
		}else{
			// Clears any brake torque left by desacelerar or by a speed-limit step before new
			// torque is applied.
			ruedaIzquierda.brakeTorque = 0;
			ruedaDerecha.brakeTorque = 0;
			motorForce = movV * speed;
			// The sign of the right front wheel's rpm decides the case: pushing against the
			// current rolling direction brakes, otherwise the chair drives that way. Example: axis
			// +0.5 while rolling back at -20 rpm calls frenar.
			if(motorForce >= 0){
				if(ruedaDerecha.rpm < 0){
					frenar();
				}else{
					acelerar();
				}
			}else{
				if(ruedaDerecha.rpm > 0){
					frenar();
				}else{
					atrasAcelerar();
				}
			}
		}
		
		float movH = 0;
		if(ControlsManager.isUserControlEnabled()){
			// Negated, so a positive horizontal axis gives a negative yaw; e.g. axis 0.5 with
			// maxSteerAngle 30 sets -15° on both rear wheels.
			movH = (-1f) * cInput.GetAxis("Horizontal") * maxSteerAngle;
		}
		// Steering writes the rear wheel transforms' local yaw directly rather than a
		// WheelCollider steer angle.
		ruedaTraseraIzquierda.transform.localEulerAngles = Vector3.up * movH;
		ruedaTraseraDerecha.transform.localEulerAngles = Vector3.up * movH;
	}
	
	/// <summary>
	/// Forward drive: resets the brake-sound latch, keeps the forward loop playing and applies
	/// motorForce until rpmMaxForward is reached.
	/// </summary>
	void acelerar(){
		firstFrenar = true;
		// If nothing is playing, the loop starts at ORIGINAL_PITCH; if another clip such as a
		// brake sound is playing, the audio is left alone.
		if(!thisAudioSource.isPlaying){
			thisAudioSource.clip = acelerarC;
			thisAudioSource.loop = true;
			thisAudioSource.pitch = ORIGINAL_PITCH;
			thisAudioSource.Play();
		}else if(thisAudioSource.clip == acelerarC){
			// Pitch = 0.8 + dt × 10 × rpm × 1.2 / rpmMaxForward, capped at 1.2. Example: dt 0.02,
			// rpm 50 and max 100 give 0.8 + 0.12 = 0.92.
			float pitch = ORIGINAL_PITCH + (Time.deltaTime * PITCH_INCREMENT * (ruedaDerecha.rpm * MAX_PITCH) / rpmMaxForward);
			if(pitch > MAX_PITCH){
				pitch = MAX_PITCH;
			}
			thisAudioSource.pitch = pitch;
		}
		// Speed limit: at or above rpmMaxForward, brake torque is set instead of new motor torque,
		// until FixedUpdate clears it on the next step with input.
		if(ruedaDerecha.rpm < rpmMaxForward){
			ruedaIzquierda.motorTorque = motorForce;
			ruedaDerecha.motorTorque = motorForce;
		}else{
			ruedaDerecha.brakeTorque = brakeForce;
			ruedaIzquierda.brakeTorque = brakeForce;
		}
	}
	
	/// <summary>
	/// Coasting: removes motor torque, plays the clip for the current rolling direction and brakes
	/// with decelerationForce.
	/// </summary>
	void desacelerar(){
		//Desacelerar
		AudioClip clip;
		float maxRpm;
		// Only more than 1 rpm counts as moving forward; anything else uses the reverse clip and
		// rpmMaxBackward.
		if(ruedaDerecha.rpm > 1){
			clip = acelerarC;
			maxRpm = rpmMaxForward;
		}else{
			clip = atras_acelerarC;
			maxRpm = rpmMaxBackward;
		}
		ruedaIzquierda.motorTorque = 0;
		ruedaDerecha.motorTorque = 0;
		// Within ±1 rpm the chair counts as stopped: audio stops and no brake torque is set here,
		// so brake torque from an earlier step stays on the wheels.
		if(Mathf.Abs(ruedaDerecha.rpm) < 1){
			thisAudioSource.Stop();
			thisAudioSource.loop = false;
		}else{
			if(!thisAudioSource.isPlaying){
				thisAudioSource.clip = clip;
				thisAudioSource.loop = true;
				thisAudioSource.Play();
			}else if(thisAudioSource.clip == clip){
				// Same pitch formula as acelerar, using |rpm| and the limit for the chosen
				// direction.
				float pitch = ORIGINAL_PITCH + (Time.deltaTime * PITCH_INCREMENT * (Mathf.Abs(ruedaDerecha.rpm) * MAX_PITCH) / maxRpm);
				if(pitch > MAX_PITCH){
					pitch = MAX_PITCH;
				}
				thisAudioSource.pitch = pitch;
			}
			ruedaDerecha.brakeTorque = decelerationForce;
			ruedaIzquierda.brakeTorque = decelerationForce;
		}
	}
	
	/// <summary>
	/// Reverse drive mirrors acelerar with the reverse clip and rpmMaxBackward; motorForce is
	/// negative here.
	/// </summary>
	void atrasAcelerar(){
		firstFrenar = true;
		if(!thisAudioSource.isPlaying){
			thisAudioSource.clip = atras_acelerarC;
			thisAudioSource.loop = true;
			thisAudioSource.pitch = ORIGINAL_PITCH;
			thisAudioSource.Play();
		}else if(thisAudioSource.clip == atras_acelerarC){
			float pitch = ORIGINAL_PITCH + (Time.deltaTime * PITCH_INCREMENT * (Mathf.Abs(ruedaDerecha.rpm) * MAX_PITCH) / rpmMaxBackward);
			if(pitch > MAX_PITCH){
				pitch = MAX_PITCH;
			}
			thisAudioSource.pitch = pitch;
		}
		// Compared by magnitude because reverse rpm is negative; e.g. -50 against the default
		// limit of 50 switches to braking.
		if(Mathf.Abs(ruedaDerecha.rpm) < rpmMaxBackward){
			ruedaIzquierda.motorTorque = motorForce;
			ruedaDerecha.motorTorque = motorForce;
		}else{
			ruedaDerecha.brakeTorque = brakeForce;
			ruedaIzquierda.brakeTorque = brakeForce;
		}
	}
	
	/// <summary>
	/// Brakes by counter-torque: FixedUpdate calls this only when motorForce's sign and the rpm
	/// disagree, so motorForce opposes the current rotation.
	/// </summary>
	void frenar(){
		if(firstFrenar){
			firstFrenar = false;
			AudioClip clip;
			// The clip follows the rolling direction at the start of the braking run.
			if(ruedaDerecha.rpm >= 0){
				clip = frenarC;
			}else{
				clip = atras_frenarC;
			}
			// Stops the engine loop and plays the brake clip once; while it plays, acelerar and
			// atrasAcelerar leave the audio untouched.
			thisAudioSource.Stop();
			thisAudioSource.loop = false;
			thisAudioSource.clip = clip;
			thisAudioSource.Play();
		}
		ruedaIzquierda.motorTorque = motorForce;
		ruedaDerecha.motorTorque = motorForce;
	}
	
	/// <summary>
	/// Parents the camera to the chair and places it at posCamera; its rotation is not changed.
	/// </summary>
	public override void attachFirstPersonCamera(Transform camera){
		camera.parent = transform;
		camera.position = posCamera.position;
	}
	
	//METODOS USADOS POR EL ENCAJE DE PIEZAS PARA CONFIGURAR LA SILLA:
	/**
	 * Pliega o despliega los reposapies segun el valor indicado.
	 */
	public void setPlegarReposapies(bool plegar){
		// Ignored while a fold animation runs or when the state already matches, so a second
		// request mid-swing is dropped.
		if(!changePlegarReposapies && plegarReposapies != plegar){
			plegarReposapies = plegar;
			anguloAct = 0;
			changePlegarReposapies = true;
		}
	}
	
	public bool isPlegarReposapies(){
		return plegarReposapies;
	}
	
	/// <summary>
	/// Only raises the change flag; Update makes the SetActive call.
	/// </summary>
	public void setMostrarPersona(bool mostrar){
		if(mostrarPersona != mostrar){
			mostrarPersona = mostrar;
			changeMostrarPersona = true;
		}
	}
	
	/// <summary>
	/// Scales escalable's local x by requested ÷ measured width. Example: scale 1, getAncho 0.5 and
	/// ancho 0.6 give x 1.2.
	/// </summary>
	public void setAncho(float ancho){
		Transform meshTransform = escalable.transform;
		
		Vector3 localScale = meshTransform.localScale;

		float anchoMesh = getAncho();
		float x = (localScale.x * ancho) / anchoMesh;

		meshTransform.localScale = new Vector3(x, meshTransform.localScale.y, meshTransform.localScale.z);
	}
	
	public float getAncho(){
		// Width is read from the chassis mesh's z extent.
		return MeshUtil.getMeshSize(chasis).z;
	}
	
	public void setLargo(float largo){
		Transform meshTransform = escalable.transform;
		
		Vector3 localScale = meshTransform.localScale;

		float largoMesh = getLargo();
		// Same ratio rule as setAncho, applied to local z against getLargo.
		float z = (localScale.z * largo) / largoMesh;

		meshTransform.localScale = new Vector3(meshTransform.localScale.x, meshTransform.localScale.y, z);
		// Copies each axle marker's world position onto its wheel collider after the rescale.
		ruedaDerecha.transform.position = ejeDelanteroDerecho.position;
		ruedaIzquierda.transform.position = ejeDelanteroIzquierdo.position;
		ruedaTraseraIzquierda.transform.position = ejeTraseroIzquierdo.position;
		ruedaTraseraDerecha.transform.position = ejeTraseroDerecho.position;
	}
	
	/// <summary>
	/// Chassis x extent, plus the footrest's x extent while it is not folded; it reads the fold
	/// flag, so a requested unfold counts at once, even while the animation is still running.
	/// </summary>
	public float getLargo(){
		float res = MeshUtil.getMeshSize(chasis).x;
		if(!isPlegarReposapies()){
			res += MeshUtil.getMeshSize(reposapies.gameObject).x;
		}
		return res;
	}
	
	public void setPeso(float peso){
		rigidbody.mass = peso;
	}
	
	public float getPeso(){
		return rigidbody.mass;
	}
	
	/// <summary>
	/// Scales the front wheels' local y and z by requested ÷ measured diameter; both front wheels
	/// take the right wheel's result, and x is kept.
	/// </summary>
	public void setDiametroRuedasDelanteras(float diametro){
		Vector3 localScale = ruedaDerecha.transform.localScale;
		
		float base_RuedaDer = getDiametroRuedasDelanteras();
		
		// Example: y scale 1, measured 0.3 and requested 0.36 give 1.2.
		float size_ruedaDer = (localScale.y * diametro) / base_RuedaDer;
		
		//Ruedas delanteras
		ruedaDerecha.transform.localScale = new Vector3(ruedaDerecha.transform.localScale.x, size_ruedaDer, size_ruedaDer);
		ruedaIzquierda.transform.localScale = new Vector3(ruedaIzquierda.transform.localScale.x, size_ruedaDer, size_ruedaDer);
	}
	
	public float getDiametroRuedasDelanteras(){
		return MeshUtil.getMeshSize(ruedaDerecha.gameObject).y;
	}
	
	/// <summary>
	/// Same rule for the rear pair, measured on the rear right wheel.
	/// </summary>
	public void setDiametroRuedasTraseras(float diametro){
		Vector3 localScale = ruedaTraseraDerecha.transform.localScale;
		
		float base_RuedaTraDer = getDiametroRuedasTraseras();
		
		float size_ruedaTra = (localScale.y * diametro) / base_RuedaTraDer;
		
		//Ruedas traseras
		ruedaTraseraDerecha.transform.localScale = new Vector3(ruedaTraseraDerecha.transform.localScale.x, size_ruedaTra, size_ruedaTra);
		ruedaTraseraIzquierda.transform.localScale = new Vector3(ruedaTraseraIzquierda.transform.localScale.x, size_ruedaTra, size_ruedaTra);
	}
	
	public float getDiametroRuedasTraseras(){
		return MeshUtil.getMeshSize(ruedaTraseraDerecha.gameObject).y;
	}
	
	/// <summary>
	/// Reapplies the defaults through the setters; unfolding is only requested first, and setLargo
	/// then measures with the footrest already counted as unfolded.
	/// </summary>
	public void restablecerConfiguracion(){
		if(isPlegarReposapies()){
			setPlegarReposapies(false);
		}
		setAncho(ANCHO_DEF);
		setLargo(LARGO_DEF);
		setPeso(PESO_DEF);
		setDiametroRuedasDelanteras(DIAMETRO_RUEDA_DELANTERA_DEF);
		setDiametroRuedasTraseras(DIAMETRO_RUEDA_TRASERA_DEF);
		// The control goes back to the right only if it was on the left, through the same flag
		// that Update reads.
		if(cambiarMandoIzquierda){
			cambiarMandoIzquierda = false;
			changeCambiarMandoIzquierda = true;
		}
	}
	
	public void setCambiarMandoPosIzquierda(bool cambiar){
		if(cambiarMandoIzquierda != cambiar){
			cambiarMandoIzquierda = cambiar;
			changeCambiarMandoIzquierda = true;
		}
	}
	
	public bool isCambiarMandoPosIzquierda(){
		return cambiarMandoIzquierda;
	}
}
