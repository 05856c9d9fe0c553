using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Proporciona utilidades para la clase Rampa.
/// </summary>
public static class RampaUtil {
	/// <summary>
	/// Proporciona la altura de la mesh proporcionada.
	/// </summary>
	/// <returns>Devuelve la diferencia de la altura máxima y mínima de la mesh proporcionada.</returns>
	/// <param name="mesh">Mesh.</param>
	public static float getHeight(Mesh mesh, Vector3 scale) {
		// Height is the highest minus the lowest of the top heights at each (x, z) position. With
		// vertices (0,0,0), (0,2,0) and (1,1,0), the tops are 2 and 1, so the result is 1, not 2.
		// An empty mesh yields positive infinity.
		SortedDictionary<Vector2, float> diccAlts = getDiccionarioAlturas(mesh, scale);
		float max = float.MinValue;
		float min = float.MaxValue;
		foreach(KeyValuePair<Vector2, float> kvp in diccAlts) {
			if(kvp.Value > max) max = kvp.Value;
			if(kvp.Value < min) min = kvp.Value;
		}
		return Mathf.Abs(max - min);
	}

	/// <summary>
	/// Guarda en una estructura tipo diccionario (key, value) los vértices de la malla
	/// sólo con una componesición en (x y) -> x= (x,y) y sólo con las alturas máximas de cada vértice. (z,y) -> y (alt). 
	/// </summary>
	/// <returns>
	/// El diccionario
	/// </returns>
	/// <param name='mesh'>
	/// La malla
	/// </param>
	public static SortedDictionary<Vector2, float> getDiccionarioAlturas(Mesh mesh, Vector3 scale){
		// Vertices merge only when their scaled x and z compare exactly equal. Scale is applied
		// per axis in mesh space, with no rotation.
		SortedDictionary<Vector2, float> diccionario = 
						new SortedDictionary<Vector2, float>(new ComparadorProfundidad());
		Vector2 v;
		float alt = 0f;
		foreach(Vector3 p in mesh.vertices){
			v = new Vector2(p.x*scale.x, p.z*scale.z);
			if(diccionario.TryGetValue(v, out alt)){
				if(p.y*scale.y > alt){
					diccionario[v] = p.y*scale.y;
				}
			}
			else{
				diccionario.Add (v,p.y*scale.y);
			}
		}
		return diccionario;
	}
	
}

/// <summary>
/// Compara dos vectores dependiendo de su 'y'. Devuelve -1 si [a.y < b.y] y 1 si [b.y < a.y].
/// En el caso de que [a.y = b.y], se compara por 'x', devuelve un valor negativo si [a.x < b.x] y positivo si [b.x < a.x].
/// </summary>
internal class ComparadorProfundidad: IComparer<Vector2> {
	public ComparadorProfundidad() {
	}

	/// <summary>
	/// Compara ambos vectores a y b, dependiendo de su posición vertical. Si tienen igual posición vertical,
	/// se compara su posición horizontal.
	/// </summary>
	/// <param name="a">Vector2 proporcionado en la posición 'x' del diccionario</param>
	/// <param name="b">Vector2 proporcionado en la posición 'y' del diccionario</param>
	public int Compare(Vector2 a, Vector2 b) {
		// In the heights dictionary, the key's y holds the scaled z. Two keys are equal only when
		// both components are equal.
		if(a.y < b.y) return -1;
		else if(a.y > b.y) return 1;
		return a.x.CompareTo(b.x);
	}
}
