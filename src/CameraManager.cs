using UnityEngine;

/// <summary>
/// Clase que relaciona las vistas de cámara de Simuldiv con las etiquetas de sus GameObject.
/// </summary>
public static class CameraManager
{
	/// <summary>
	/// Vistas de cámara disponibles: primera persona, tercera persona y cámara libre.
	/// </summary>
	public enum CameraViews
	{
		FIRST,
		THIRD,
		FREE
	}

	/// <summary>
	/// Obtiene la etiqueta del GameObject de la cámara de una vista
	/// </summary>
	/// <param name="vista">La vista de cámara</param>
	/// <returns>La etiqueta definida en SimuldivTags</returns>
	public static string getCameraTag(CameraViews vista)
	{
		switch (vista)
		{
			case CameraViews.FIRST:
				return SimuldivTags.FIRST_PERSON_CAMERA;
			case CameraViews.THIRD:
				return SimuldivTags.THIRD_PERSON_CAMERA;
			default:
				return SimuldivTags.FREE_CAMERA;
		}
	}
}
