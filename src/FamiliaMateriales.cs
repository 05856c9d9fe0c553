using UnityEngine;

/// <summary>
/// Script que asocia un GameObject con una lista de materiales diferentes (en la variable materiales).
/// Es posible usar un nombre para la familia de materiales (en la variable nombreFamilia).
/// </summary>
[AddComponentMenu("")]
public class FamiliaMateriales : MonoBehaviour 
{
	//Lista de materiales. Por ejemplo: Rojo, Azul, Verde, Marron
	public Material[] materiales;

	//El nombre de la familia de materiales es opcional. Por ejemplo: "Familia de colores": Rojo, Azul, Verde, Marron
	public string nombreFamilia;

	/// <summary>
	/// Obtiene la lista de materiales disponibles, convertidos a array de GUIContent
	/// que es usable con GUILayout.Popup
	/// </summary>
	/// <returns>Un array de contenido de GUI para los distintos materiales</returns>
	public GUIContent[] getMaterialesPopup()
	{
		// Stays null rather than an empty array when materiales is null or empty, so callers must
		// check before passing it to GUILayout.Popup.
		GUIContent[] materialesPopup = null;
		if(materiales != null && materiales.Length > 0)
		{
			materialesPopup = new GUIContent[materiales.Length];
			for(int i = 0; i<materiales.Length; i++)
			{
				// Each entry uses the material's name as its label and its main texture as its
				// icon, so entry i matches materiales[i].
				materialesPopup[i] = new GUIContent(materiales[i].name, materiales[i].mainTexture);
			}
		}
		return materialesPopup;
	}
	
	/// <summary>
	/// Obtiene el índice del material asociado a este objeto
	/// </summary>
	/// <param name="mat">Material al que se quiere consultar el índice</param>
	/// <returns>El índice del material en la lista de materiales o -1 si no se encuentra el material</returns>
	public int getMaterialIndex(Material mat)
	{
		int index = 0;
		bool found = false;
		// Linear search by reference that stops at the first match, so a material listed twice
		// reports its first index.
		while(!found && index < materiales.Length)
		{
			if(materiales[index] == mat)
			{
				found = true;
			}
			else
			{
				index++;
			}
		}
		if(!found)
		{
			index = -1;
		}
		return index;
	}
}
