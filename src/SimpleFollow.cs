using UnityEngine;

/// <summary>
/// Comportamiento simple que sigue la posición de un objeto dado
/// </summary>
[AddComponentMenu("")]
public class SimpleFollow : MonoBehaviour
{
	//Objeto que debe seguir
	private Transform playerTransform;
		
	//Valores para mantener la distancia a la que comienza el script
	private Vector3 diffPosition;
	private Quaternion diffRotation;


	/// <summary>
	/// Al comenzar la escena busca el objeto ("Player") que debe seguir
	/// También calcula la posición inicial
	/// </summary>
	void Start ()
	{
		// The search runs only once, so a Player created later is never followed.
		GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
		if(playerObject != null)
		{
			playerTransform = playerObject.transform;
			// The offset is kept fixed in world space, so the follower moves with the player but
			// does not orbit when the player turns.
			diffPosition = transform.position - playerTransform.position;
			diffRotation = transform.rotation;
		}
	}

	void Update ()
	{
		//Se necesita un objeto para seguir
		if(playerTransform == null)
		{
			return;
		}
		transform.position = playerTransform.position + diffPosition;
		transform.rotation = diffRotation;
	}
}
