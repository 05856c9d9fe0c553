/*
 * Entity whose displayed name is its editable nombre field, and which draws no gizmos.
 */
using UnityEngine;

[AddComponentMenu("")]
public class Generica : Entidad {
 
	public string nombre = "Generica";

	public override string getNombre(){
		return nombre;
	}

	public override void OnDrawGizmos(){

	}

}
