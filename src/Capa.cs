using UnityEngine;

/// <summary>
/// Una capa es un elemento que puede ser ocultado con sus collider y/o sus meshcollider
/// para permitir navegar por los escenarios de mejor manera.
/// </summary>
[AddComponentMenu("")]
[ExecuteInEditMode]
public class Capa : MonoBehaviour, ElementoOcultable
{
	/// <summary>
	/// Serialized so the hidden state is saved with the scene.
	/// </summary>
	[SerializeField]
	private bool ocultado = false; //Indica si la capa está visible o no

	//Implementación métodos de ElementoOcultable

	/// <summary>
	/// Indica si está ocultado o no (es lo mismo que ver qué MeshRenderer o Collider están activos)
	/// </summary>
	/// <returns>El valor de si está ocultado o no</returns>
	public bool isOcultado()
	{
		// Returns the stored flag, not the live state of renderers and colliders. If other code
		// re-enables them, the two can differ.
		return this.ocultado;
	}

	/// <summary>
	/// Oculta o muestra la capa y sus distintos componentes
	/// </summary>
	/// <param name="ocultado">Si debe ocultarse el elemento o no</param>
	public void setOcultado(bool ocultado){
		MeshUtil.setRendererEnabled(this.gameObject, !ocultado); //Ocultamos los objetos con Meshrender
		PhysicsUtil.setColliderEnabled(this.gameObject, !ocultado); //Ocultamos los objetos con Collider
		// Colliders are switched off along with renderers, so a hidden layer is also not hit by
		// raycasts or collisions.
		this.ocultado = ocultado; //Guardamos el estado de la capa
	}

	/// <summary>
	/// Obtiene el nombre de la capa
	/// </summary>
	/// <returns>El nombre de la capa</returns>
	public string getNombre(){
		return this.gameObject.name;
	}

	/// <summary>
	/// Cambia el nombre de la capa
	/// </summary>
	/// <param name="nombre">El nuevo nombre del objeto</param>
	public void setNombre(string nombre){
		this.gameObject.name = nombre;
	}

	/// <summary>
	/// Obtiene el GameObject relacionado con la capa
	/// </summary>
	/// <returns>El GameObject de la capa</returns>
	public GameObject getGameObject(){
		return this.gameObject;
	}
	
}
