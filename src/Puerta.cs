/*
 * Animates a door leaf that swings by angulo degrees about its up axis, and adds an opening-angle
 * rule to the inherited checks. Each doEjecutandoAccion call turns the door one step and clears
 * ejecutandoAccion once the full angle is covered. ejecutarAccion and restablecer reset the
 * progress counter, and contact with the player pauses the swing.
 */
using UnityEngine;

[AddComponentMenu("")]
[ExecuteInEditMode]
public class Puerta: PuertaAbstracta {
	
	public float angulo = ANGULO_DEFAULT;
	public const float ANGULO_DEFAULT = 90.0f;

	private const float velocidad = 50;

	public Transform bisagra;

	// Animación
	private float accumulatedAngle = 0;
	private Vector3 rotationPoint;
	private bool playerCollision = false;

	private bool primeraRotacion = true;

	public override void Start(){
		base.Start();
		primeraRotacion = true;
	}

	protected override void doEjecutandoAccion(){
		if (playerCollision){
			return;
		}
		int factor = (angulo < 0.0f)? -1:1;
		// The pivot is fixed on the first step only. It is the bisagra position if set, otherwise
		// the centre of the leaf's largest mesh moved half its scaled local width along its right
		// axis.
		if (primeraRotacion){
			primeraRotacion = false;
			if (bisagra != null){
				rotationPoint = bisagra.position;
			}
			else{
				MeshRenderer mshRnr = MeshUtil.getBiggestMesh(this.hoja);
				if (mshRnr != null){
					Vector3 scale = mshRnr.transform.lossyScale;
					rotationPoint = mshRnr.bounds.center;
					MeshFilter mshFlt = mshRnr.gameObject.GetComponent<MeshFilter>();
					rotationPoint = rotationPoint + mshFlt.sharedMesh.bounds.extents.x*scale.x*mshRnr.transform.right;
				}
			}
		}

		float signedRotation = 0;
		if (abierta){
			// Each step is velocidad times TimeManager.deltaTime, and a negative angulo reverses
			// the direction through factor. The last step is trimmed so the total equals |angulo|:
			// with 88° covered of 90° and a 5° step, it turns only 2°.
			signedRotation = factor*velocidad*TimeManager.deltaTime;
			if (accumulatedAngle + Mathf.Abs(signedRotation) > Mathf.Abs(angulo)){
				signedRotation = factor*(Mathf.Abs(angulo) - Mathf.Abs(accumulatedAngle));
			}			
			thisTransform.RotateAround(rotationPoint, thisTransform.up, signedRotation);
		}
		else{
			// Closing turns the opposite way, and faster by VELOCIDAD_RETORNO_MULT when
			// retornando.
			signedRotation = -factor*velocidad*TimeManager.deltaTime;
			if (retornando){
				signedRotation *= VELOCIDAD_RETORNO_MULT;
			}
			if (accumulatedAngle + Mathf.Abs(signedRotation) > Mathf.Abs(angulo)){
				signedRotation = -factor*(Mathf.Abs(angulo) - Mathf.Abs(accumulatedAngle));
			}			
			thisTransform.RotateAround(rotationPoint, thisTransform.up, signedRotation);
		}	 
		accumulatedAngle += Mathf.Abs(signedRotation);

		if (accumulatedAngle >= Mathf.Abs(angulo)){
			ejecutandoAccion = false;
			accumulatedAngle = 0;
		}
	}

	public override void ejecutarAccion(){
		base.ejecutarAccion();
		// The counter is cleared only when no swing is running after the base call, so a swing in
		// progress keeps its progress.
		if (!ejecutandoAccion){
			accumulatedAngle = 0;
		}
	}

	public override void restablecer(){
		base.restablecer();
		accumulatedAngle = 0;
	}
	
	public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize){
		
		// Setting this before the base call keeps the scroll view open for the angle rows, which
		// this method then closes.
		this.noCerrarScroll = true;
		bool tieneMesh = base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);
		
		if (tieneMesh){
			float angulo = Mathf.Abs(this.angulo);
			GUIBuilder.createAccesField("Ángulo de Apertura", angulo, angulo >= xml.anguloMin, 
			                                      "°", ventanaSize.width);
			GUIBuilder.createInfoField ("(Ángulo Mínimo " + xml.anguloMin +
			                                       " °)", ventanaSize.width);
			if (!noScroll){
				GUIBuilder.EndScrollView();
			}
		}
		
		return tieneMesh;
	}
	
	public override ACCESIBILIDAD checkAccesibilidad(){
		// A base result other than Total is returned unchanged. Only after that must the absolute
		// angle reach xml.anguloMin.
		ACCESIBILIDAD acces = base.checkAccesibilidad();
		if (ACCESIBILIDAD.Total == acces){
			
			float angulo = Mathf.Abs(this.angulo);
			
			if (angulo < xml.anguloMin){
				return ACCESIBILIDAD.Nula;
			}
		}
		else{
			return acces;
		}
		return ACCESIBILIDAD.Total;
	}

	public override void OnPlayerCollisionEnter(){
		playerCollision = true;
	}

	public override void OnPlayerCollisionExit(){
		playerCollision = false;
	}

}
