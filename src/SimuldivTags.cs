using UnityEngine;

/// <summary>
/// Clase utilizada para definir las etiquetas que se usan en Simuldiv, para que sean accesibles a través de varias clases. 
/// </summary>
public static class SimuldivTags {
	#region Constantes de cámaras
	/// <summary>
	/// Constante que almacena el tag de Simuldiv que le corresponde a la cámara en primera persona dentro de
	/// el prefab de Prefabs/Otros/Player. El GameObject que tenga este tag es que que controla que se visualice en la escena, por ello,
	/// Simuldiv busca en la escena el GameObject que tiene este tag y lo muestra.
	/// </summary>
	public const string FIRST_PERSON_CAMERA = "FirstPersonCamera";

	/// <summary>
	/// Constante que almacena el tag de Simuldiv que le corresponde a la cámara en tercera persona dentro de
	/// el prefab de Prefabs/Otros/Player. El GameObject que tenga este tag es que que controla que se visualice en la escena, por ello,
	/// Simuldiv busca en la escena el GameObject que tiene este tag y lo muestra.
	/// </summary>
	public const string THIRD_PERSON_CAMERA = "ThirdPersonCamera";

	/// <summary>
	/// Constante que almacena el tag de Simuldiv que le corresponde a la cámara libre dentro de
	/// el prefab de Prefabs/Otros/Player. El GameObject que tenga este tag es que que controla que se visualice en la escena, por ello,
	/// Simuldiv busca en la escena el GameObject que tiene este tag y lo muestra.
	/// </summary>
	public const string FREE_CAMERA = "FreeCamera";
	#endregion
	
	#region Constantes selección de GameObject
	/// <summary>
	/// Constante que almacena el tag de Simuldiv que le corresponde a la selección de las cámaras dentro de la Jerarquía del GameObject Player.
	/// Las cámaras son de tipo GameObject, por esta razón se colocan dentro de una selección que colocará dentro de una selección a todas
	/// las cámaras de Simuldiv. El GameObject que tenga este tag lo busca el SelectionController para darlo a conocer al gestor y actuar
	/// correctamente en la aplicación.
	/// </summary>
	public const string CAMERAS = "Cameras";

	/// <summary>
	/// Constante que almacena el tag de Simuldiv que le corresponde a la selección de la GUI.
	/// </summary>
	public const string GUI = "GUI";

	/// <summary>
	/// Constante que almacena el tag de Simuldiv que le corresponde a la selección de los Managers dentro de la Manager en tiempo de ejecución.
	/// Los managers son de tipo GameObject, por esta razón se colocan dentro de una selección de managers. El GameObject que tenga este tag lo
	/// busca el SelectionController para darlo a conocer al gestor y actuar correctamente en la aplicación.
	/// </summary>
	public const string MANAGERS = "Managers";

	/// <summary>
	/// Constante que almacena el tag de Simuldiv que le corresponde a la selección del Punto de Inicio dentro del Player,
	/// en el prefab de Prefabs/Otros/Player. El GameObject seleccionado con este tag se colocará con la posición del Player.
	/// El GameObject que tenga este tag lo busca el SelectionController para darlo a conocer al gestor y actuar correctamente en la aplicación.
	/// </summary>
	public const string PUNTO_INICIO = "PuntoInicio";

    /// <summary>
    /// Constante que almacena el tag del GameObject por defecto del Jugador que utiliza SImuldiv en tiempo de ejecución.
	/// El tag pertenece al Prefab, Prefabs/Otros/Player.
	/// </summary>
	public const string PLAYER = "Player";
	#endregion
	#region Constantes para gestionar el escenario

	/// <summary>
	/// Constante que almacena el tag de Escenario que identifica al componente EscenaConfiguracion de SimuldivEditor.
	/// </summary>
	public const string ESCENA_CONFIGURACION = "EscenaConfiguracion";

	/// <summary>
	/// Constante que almacena el tag de Escenario que contiene todas las capas del escenario.
	/// </summary>
	public const string CAPAS = "Capas";

	/// <summary>
	/// Constante que almacena el tag de Escenario que identifica a cada capa del escenario.
	/// </summary>
	public const string CAPA = "Capa";

	/// <summary>
	/// Constante que almacena el tag de Escenario que describe si una capa es la geometría que se resalta.
	/// </summary>
	public const string GEOMETRIA_RESALTE = "GeometriaResalte";
	#endregion
}
