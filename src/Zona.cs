/*
 * Base class for room zones, named by an inspector field. In the editor outside play mode, it
 * shows its child mesh only when zones are not hidden and no parent Capa is hidden. It draws its
 * accessibility box as a gizmo under the same zone-hiding preference.
 */
using System;

using UnityEngine;

using SimuldivCommon;
using static SimuldivUsuarios;

[ExecuteInEditMode]
[AddComponentMenu("")]
public class Zona : Entidad
{
    public string nombre = "Zona";

	public override void Update ()
	{
		base.Update();
		if (!Application.isPlaying)
		{
            MeshRenderer mr = this.GetComponentInChildren<MeshRenderer>();
			if (mr != null)
			{
				Capa capaPadre = this.GetComponentInParent<Capa>();
                mr.enabled = !SimuldivPrefs.isOcultarZonas() && (capaPadre == null || !capaPadre.isOcultado());
			}
		}
	}

	public override String getNombre()
    {
		return nombre;
	}
    
    public override void OnDrawGizmos()
    {
        if (!SimuldivPrefs.isOcultarZonas())
        {
            EntidadUtil.dibujaCajaAccesibilidad(this);
        }
    }
}
