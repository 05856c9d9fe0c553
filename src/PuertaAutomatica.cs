/*
 * Door that opens by itself when a collider enters its trigger and closes SEGUNDOS_RETARDO_CIERRE
 * seconds after one leaves. OnTriggerExit only arms a timer; Update fires ejecutarAccion when the
 * timer runs out, and a new entry disarms it. The leaf slides on local X at FUERZA per second
 * until it has travelled the leaf width taken in Start. isAccionable always returns false.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(BoxCollider))]
[AddComponentMenu("")]
public class PuertaAutomatica : PuertaAbstracta {
	private const float SEGUNDOS_RETARDO_CIERRE = 3;
	
	public const string NOMBRE_OBJETO_2 = "Puerta Automática";
	
	/// <summary>
	/// One unit per second along local X.
	/// </summary>
	private static  Vector3 FUERZA = new Vector3(1, 0, 0);
	private float accumTrans;
	private float anchoHoja;
	private float tiempoCierre;
	private bool _cerrar;
	public bool invertirSentido;
	
	/* caché de atributos */
	private Transform hojaTrans;
	
	public override void Start() {
		base.Start();
		
		// Makes the collider a trigger so entries and exits call OnTriggerEnter and OnTriggerExit.
		GetComponent<BoxCollider>().isTrigger = true;
		if(hoja == null) {
			MeshRenderer mesh = MeshUtil.getBiggestMesh(gameObject);
			if(mesh != null) {
				hoja = mesh.gameObject;
			}
		}
		
		// A door just added, with no leaf mesh yet, has nothing to measure or move.
		MeshRenderer meshrend = MeshUtil.getBiggestMesh(hoja);
		if(meshrend == null) {
			return;
		}
		Vector3 size = MeshUtil.getMeshSize(meshrend.gameObject);
		anchoHoja = size.x;
		
		hojaTrans = hoja.transform;
	}

	public override void Update() {
		base.Update();

		if(_cerrar && Time.time - tiempoCierre >= SEGUNDOS_RETARDO_CIERRE) {
			_cerrar = false;
			ejecutarAccion();
		}
	}
	
	public override void ejecutarAccion() {
		base.ejecutarAccion();
		// After the base call ejecutandoAccion is always true, so the counter is not reset here.
		if(!ejecutandoAccion) {
			accumTrans = 0;
		}
	}
	
	override protected void doEjecutandoAccion() {
		float sentido = 1;
		if(invertirSentido) {
			sentido = -1;
		}
		if(abierta) {
			Vector3 trans = sentido * FUERZA * TimeManager.deltaTime;
			hojaTrans.Translate(trans);
		} else {
			Vector3 trans = -1 * sentido * FUERZA * TimeManager.deltaTime;
			hojaTrans.Translate(trans);
		}
			
		
		accumTrans += Mathf.Abs(FUERZA.x * TimeManager.deltaTime);
		// Example: a leaf 1.2 wide finishes after 1.2 seconds of summed deltaTime.
		if(accumTrans >= anchoHoja) {
			ejecutandoAccion = false;
			accumTrans = 0;
		}
	}
	
	public override string getNombre() {
		return NOMBRE_OBJETO_2;
	}
	
	void OnTriggerEnter(Collider col){
		_cerrar = false;
		if(!abierta) {
			ejecutarAccion();
		}
	}

	void OnTriggerExit(Collider col){
		if(abierta) {
			cerrar();
		}
		
	}
	
	private void cerrar() {
		tiempoCierre = Time.time;
		_cerrar = true;
  	}

	public override bool isAccionable() {
		return false;
	}
}
