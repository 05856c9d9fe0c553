using UnityEngine;

/// <summary>
/// Permite realizar un seguimiento del objeto "Player" aplicando suavizado
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	//Objeto sobre el que se realiza el seguimiento
	private Transform target;

	//Ángulos de desplazamiento horizontal
	public float horizontalDesplAngles = 0;

	//Ángulos de desplazamiento vertical
	public float verticalDesplAngles = 0;

	//Sensibilidad al desplazamiento horizontal
	public float sensibilidadHorizontal = 1;

	//Sensibilidad al desplazamiento vertical
	public float sensibilidadVertical = 1;

	//Invertir el movimiento vertical
	public bool invertirEjeVertical = true;

	//La altura la cámara
	public float height = 50f;

	//La distancia de la cámara
	public float distance = 10f;

	//Suavizado para simular que la cámara la lleva el usuario
	private float heightDamping = 2f;
	private float rotationDamping = 3f;
		
	//Asigna el objeto sobre el que se realiza el seguimiento
	void SetTarget (Transform newTarget)
	{
		target = newTarget;
		// The camera is placed at the absolute height, not relative to the target, and aimed at
		// it. LateUpdate then eases it toward the follow position.
		transform.position = new Vector3 (target.position.x, height, target.position.z);
		transform.LookAt(target);
	}

	//Busca el objeto que debe seguir a partir del tag "Player"
	void Start ()
	{
		GameObject playerObject = GameObject.FindGameObjectWithTag ("Player");
		if(playerObject != null)
		{
			SetTarget (playerObject.transform);
		}
	}

	/// <summary>
	/// Input is only accumulated here. It is applied in LateUpdate, which runs after every Update,
	/// so the target has already moved this frame.
	/// </summary>
	void Update ()
	{
		
		//Comprobamos si hay permiso de mirar
		if(ControlsManager.isUserControlEnabled())
		{
			
			//Control por joysticks
			horizontalDesplAngles += cInput.GetAxis("HorizontalView") * sensibilidadHorizontal;
			//Control por ratón
			horizontalDesplAngles += Input.GetAxis("Mouse X") * sensibilidadHorizontal;
	
			//Control por joysticks. El eje está invertido
			verticalDesplAngles += cInput.GetAxis("VerticalView") * sensibilidadVertical * (invertirEjeVertical?-1:1);
			//Control por ratón. El eje está invertido
			verticalDesplAngles += Input.GetAxis("Mouse Y") * sensibilidadVertical * (invertirEjeVertical?-1:1);
	
		}
	
	}

	void LateUpdate ()
	{
		//Se necesita un objeto para seguir
		if(!target)
		{
			return;
		}
				
		//Ángulo actual de desplazamiento horizontal
		float wantedRotationAngle = target.eulerAngles.y + horizontalDesplAngles;
		//Ángulo actual de desplazamiento vertical
		float wantedHeight = target.position.y + height + verticalDesplAngles;
		
		//Los ángulos propios actuales
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		//Suavizamos los ángulos del desplazamiento de la cámara
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		//Convertimos el ángulo en una rotación
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		//Establecemos la posición con respecto al objeto objetivo
		transform.position = target.position;
		// Places the camera distance units behind the target along the smoothed heading. The y is
		// then replaced by the smoothed height.
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		
		transform.LookAt (target);
	}
}
