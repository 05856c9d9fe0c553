/*
 * Door whose leaf slides along local X by the share of its width given in percent by
 * cantidadApertura. Start records the closed local position. doEjecutandoAccion slides
 * thisTransform at FUERZA per second, at a tenth of that while retornando, and snaps it to the end
 * once the travel is covered. The window and the rating add one rule: when the part of the leaf
 * left unopened is under DISTANCIA_APERTURA_MIN, the window shows a label and a Total rating drops
 * to Parcial.
 */
using UnityEngine;

[AddComponentMenu("")]
[ExecuteInEditMode]
public class PuertaCorredera : PuertaAbstracta {
	public const int CANTIDAD_APERTURA_MIN = 0;
	public const int CANTIDAD_APERTURA_MAX = 100;
	
	private const float DISTANCIA_APERTURA_MIN = 0.05f;
	
	private const string NOMBRE_OBJETO_2 = "Puerta Corredera";
	
	private static  Vector3 FUERZA = new Vector3(1, 0, 0);
	private float anchoHoja;
	private float accumTrans;
	private Vector3 hojaOriginalPos;
	
	public int cantidadApertura = CANTIDAD_APERTURA_MAX;
	public bool invertirSentido;
	
	public override void Start() {
		// Taken at the first Start, where a door placed open stands a full travel from its closed
		// position; a later Start while open is skipped, so the open pose is not taken as closed.
		if(thisTransform == null || !abierta) {
			base.Start();
			MeshRenderer mesh = getBiggestMesh();
			Vector3 size = MeshUtil.getMeshSize(mesh.gameObject);
			anchoHoja = size.x;
			
			// Example: a leaf 1.0 wide with cantidadApertura 80 travels 0.8.
			anchoHoja = ((anchoHoja * cantidadApertura) / 100f);
			hojaOriginalPos = thisTransform.localPosition;
			if(abierta) {
				hojaOriginalPos.x -= anchoHoja * (invertirSentido ? -1 : 1);
			}
		}
	}
	
	private MeshRenderer getBiggestMesh() {
		MeshRenderer mesh = null;
		
		if(hoja == null) {
			mesh = MeshUtil.getBiggestMesh(gameObject);
			if(mesh != null) {
				hoja = mesh.gameObject;
			}
		}

		mesh = MeshUtil.getBiggestMesh(hoja);
		return mesh;
	}
	
	public override void ejecutarAccion() {
		base.ejecutarAccion();
		if(!ejecutandoAccion) {
			accumTrans = 0;
		}
	}

	public override void restablecer() {
		base.restablecer();
		accumTrans = 0;
	}
	
	override protected void doEjecutandoAccion() {
		float sentido = 1;
		if(invertirSentido) {
			sentido = -1;
		}
		Vector3 trans;
		if(abierta) {
			trans = sentido * FUERZA * TimeManager.deltaTime;
			thisTransform.Translate(trans);
		} else {
			trans = -1 * sentido * FUERZA * TimeManager.deltaTime;
			if(retornando) {
				trans *= VELOCIDAD_RETORNO_MULT;
			}
			thisTransform.Translate(trans);
			
		}

		accumTrans += Mathf.Abs(trans.x);
		if(accumTrans >= anchoHoja) {
			Vector3 posAct = thisTransform.localPosition;
			if(abierta) {
				// Snapping to the exact end removes the overshoot left by the last frame's step.
				posAct.x = hojaOriginalPos.x + (anchoHoja * sentido);
			} else {
				posAct.x = hojaOriginalPos.x;
			}
			thisTransform.localPosition = posAct;
			ejecutandoAccion = false;
			accumTrans = 0;
		}
	}
	
	public override string getNombre() {
		return NOMBRE_OBJETO_2;
	}

	public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize) {
		// Keeps the base scroll view open so the opening label lands inside it; it is closed
		// below.
		noCerrarScroll = true;
		bool ret = base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);
		if(ret) {
			MeshRenderer mesh = getBiggestMesh();
			Vector3 size = MeshUtil.getMeshSize(mesh.gameObject);
			// Example: a width of 0.9 at 100 leaves 0, which is under 0.05. At 90 it leaves 0.09,
			// which passes.
			float valor = size.x - ((size.x * cantidadApertura) / 100f);
			if(valor < DISTANCIA_APERTURA_MIN) {
				GUIBuilder.createSemiPassLabel("Se debe dejar una distancia de apertura con respecto al marco de la puerta de 5cm", ventanaSize.width);
			}
			
			if(!noScroll) {
				GUIBuilder.EndScrollView();
			}
		}
		return ret;
	}

	public override ACCESIBILIDAD checkAccesibilidad() {
		ACCESIBILIDAD resultado = base.checkAccesibilidad();
		if(resultado == ACCESIBILIDAD.Total) {
			MeshRenderer mesh = getBiggestMesh();
			Vector3 size = MeshUtil.getMeshSize(mesh.gameObject);
			float valor = size.x - ((size.x * cantidadApertura) / 100f);
			if(valor < DISTANCIA_APERTURA_MIN) {
				return ACCESIBILIDAD.Parcial;
			}
		} else {
			return resultado;
		}
		return ACCESIBILIDAD.Total;
	}
}
