using UnityEngine;

/// <summary>
/// getGameObject exposes the scene object behind an implementer.
/// </summary>
public interface ElementoOcultable {
	bool isOcultado();
	void setOcultado(bool ocultado);

	string getNombre();
	void setNombre(string nombre);

	GameObject getGameObject();
}
