using UnityEngine;

/// <summary>
/// Clase utilizada para definir las capas que se usan en Simuldiv, para que sean accesibles a través de varias clases. 
/// </summary>
public static class SimuldivLayers {
	/// <summary>
	/// Constante que guarda la capa utilizada como Layer por defecto (Unity).
	/// </summary>
	public const int DEFAULT = 0;

	/// <summary>
	/// Constante que guarda el número asociado a la capa utilizada por el Player.
	/// </summary>
	public const int PLAYER = 8;
	
	/// <summary>
	/// Constante que guarda el número asociado a la capa utilizada por los objetos (entidades) en Simuldiv.
	/// </summary>
	public const int ENTIDADES = 9;
}
