/*
 * Declares a named action to run, with a flag read and set.
 */
using UnityEngine;

public interface EntidadAccionable {
	string getNombreAccion();
	void ejecutarAccion();
	bool isAccionable();
	void setAccionable(bool accionable);
}
