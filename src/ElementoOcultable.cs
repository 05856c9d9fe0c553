using UnityEngine;

/// <summary>
/// Comportamiento que indica que un determinado elemento puede ocultarse.
/// El elemento tiene dos componentes que lo pueden ocultar, su MeshRender y su Collider.
/// Se pueden ocultar sólo los MeshRender, sólo los Collider o los dos a la vez.
/// </summary>
public interface ElementoOcultable
{
	/// <summary>
	/// Indica si está ocultado o no (es lo mismo que ver qué MeshRenderer o Collider están activos)
	/// </summary>
	/// <returns>El valor de si está ocultado o no</returns>
	bool isOcultado();

	/// <summary>
	/// Oculta o muestra el GameObject, de manera que se facilita ocultar/mostrar también sus hijos.
	/// Su funcionalidad es igual al método GameObject.SetActiveRecursively, pero tiene la ventaja de que
	/// es posible que encajen entre sí elementos ComplejoEntidad (relacionados con scripting) con GameObject
	/// (relacionados con composición geométrica) de manera que los hijos de un GameObject incluyan ComplejoEntidad.
	/// </summary>
	/// <param name="ocultado">Si debe ocultarse el elemento o no</param>
	void setOcultado(bool ocultado);

	/// <summary>
	/// Obtiene el nombre del objeto
	/// </summary>
	/// <returns>El nombre</returns>
	string getNombre();

	/// <summary>
	/// Cambia el nombre del objeto
	/// </summary>
	/// <param name="nombre">El nuevo nombre del objeto</param>
	void setNombre(string nombre);

	/// <summary>
	/// Obtiene el GameObject relacionado con el objeto
	/// </summary>
	/// <returns>El GameObject</returns>
	GameObject getGameObject();
}
