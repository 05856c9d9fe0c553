using UnityEngine;

[AddComponentMenu("")]
[RequireComponent (typeof(Light))]
/// <summary>
/// Comportamiento que se aplica a todos los prefabs para Luz
/// </summary>
public class EmisorLuz : MonoBehaviour
{
	//Representación esférica de la luz (dentro de la Y<0)
	public GameObject lightGeometry;
	//Material a aplicar a la representación de la luz
	public Material lightMaterial;
	
	//Material original para restaurar cuando la luz se apaga
	private Material originalMaterial;
	//Controlamos el estado de la luz
	private bool luzEnabled;

	bool primeraEjecucion = true;
	

	/// <summary>
	/// Al comenzar, creamos una nueva instancia del material y guardamos el que hay actualmente asociado
	/// a la representación de la luz
	/// </summary>
	void Start ()
	{
		// Copied so that setting its color does not alter the shared material asset used
		// elsewhere.
		lightMaterial = new Material(lightMaterial);
		originalMaterial = lightGeometry.renderer.material;
	}

	/// <summary>
	/// Actualiza el material de la representación de la luz si se cambia su estado On/Off
	/// </summary>
	void Update ()
	{
		//Comprobación de cambios de estado para optimizar el cálculo
		if(primeraEjecucion || luzEnabled != light.enabled)
		{
			// Forces one pass on the first frame, whatever the initial on/off state.
			primeraEjecucion = false;

			//Guardamos el estado para detectar la próxima ejecución
			luzEnabled = light.enabled;

			//Si la luz está encendida, actualizamos el material a ese color
			if(light.enabled)
			{
				lightGeometry.renderer.material = lightMaterial;
				// The color is copied only when the light switches on. Changing the light's color
				// while it stays on does not update the geometry.
				lightMaterial.color = light.color;
			}
			else
			{
				lightGeometry.renderer.material = originalMaterial;
			}
		}
	}
}
