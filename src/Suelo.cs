/*
 * Floor entity whose accessibility depends only on the sueloAntideslizante flag.
 * checkAccesibilidad returns Nula without the flag, and the window adds a pass or fail label for
 * it below the base content. setMaterial records a material and applies it to the largest mesh.
 */
using UnityEngine;

[AddComponentMenu("")]
public class Suelo : Entidad
{
    public bool sueloAntideslizante;
    public Material materialSuelo;

    public Suelo()
    {

	}
	
	override public string getNombre ()
	{
        return "Suelo";
	}
	
	override public bool tieneVentanaAccesibilidad ()
	{
		return true;
	}


    override public bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        bool result = base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);
        if (sueloAntideslizante)
        {
            GUIBuilder.createPassLabel("El pavimento es estable, antideslizante y sin rugosidades", ventanaSize.width);
        }
        else
        {
            GUIBuilder.createNoPassLabel("El pavimento debe ser estable, antideslizante y sin rugosidades", ventanaSize.width);
        }
        return result;
    }

    override public Entidad.ACCESIBILIDAD checkAccesibilidad()
    {
        if(!sueloAntideslizante){
            return ACCESIBILIDAD.Nula;
        }
        return ACCESIBILIDAD.Total;
    }

    /// <summary>
    /// If the object has no mesh renderer, the material is only stored, not applied.
    /// </summary>
    public void setMaterial(Material mat)
    {
        materialSuelo = mat;
        MeshRenderer biggerMesh = MeshUtil.getBiggestMesh(gameObject);

        if (biggerMesh != null)
        {
            ColorUtil.aplicarMaterialRecur(mat, biggerMesh.gameObject);
        }
    }
}
