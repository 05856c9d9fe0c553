using UnityEngine;

/// <summary>
/// Clase que indica si el usuario tiene el control de la simulación (moverse, mirar y actuar sobre los elementos).
/// </summary>
public static class ControlsManager
{
	private static bool controlUsuario = true;

	/// <summary>
	/// Indica si el usuario tiene el control
	/// </summary>
	/// <returns>Si el control del usuario está activo</returns>
	public static bool isUserControlEnabled()
	{
		return controlUsuario;
	}

	/// <summary>
	/// Activa o desactiva el control del usuario
	/// </summary>
	/// <param name="activo">Si el control del usuario debe estar activo</param>
	public static void setUserControlEnabled(bool activo)
	{
		controlUsuario = activo;
	}
}
