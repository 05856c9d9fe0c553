/*
 * Checks a stair or ramp landing against four rules. It must be linked to a stair or ramp, be at
 * least as wide as that element's largest mesh, be at least MesetaXML.profundidadMin deep, and
 * have a handrail. The window draws each result, and checkAccesibilidad returns Nula at the first
 * failure and Total when the landing has no mesh. The rules are held in a static xml that
 * cargaNormativa loads once for all instances.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("")]
public class Meseta: Entidad {
	
	private static MesetaXML xml = null;
	/// <summary>
	/// Logs the loaded minimum depth. It reads xml, so cargaNormativa must have run first.
	/// </summary>
	private static void logXML(){
		Debug.Log("XML Mesetas:");
		Debug.Log("Profundidad Mínima:" + xml.profundidadMin);
	}

	// Escalera o Rampa accesible desde la meseta
	public GameObject escaRampa = null; // necesaria
	// Barandilla en la meseta
	public GameObject barandilla = null; // necesaria
	
	// Material asignado opcional
	public Material materialMeseta = null;

	public override void cargaNormativa(){
		base.cargaNormativa();
		if (xml == null) {
			xml = new MesetaXML ();
			xml.loadXML ();
		}
	}
		
	public override string getNombre (){
		return("Meseta");
	}	
	
	// Ventana de accesibilidad
	public override bool tieneVentanaAccesibilidad(){
		return true;
	}

	/// <summary>
	/// Returns the x size of the linked element's largest mesh, or 0 when nothing is linked or it
	/// has no mesh. In that case the width rule passes for any landing.
	/// </summary>
	private float getAnchoEscaRampa(){
		float ancho = 0;
		if (escaRampa != null){
			MeshRenderer msr = MeshUtil.getBiggestMesh (escaRampa);
			if (msr != null){
				ancho = MeshUtil.getMeshSize (msr.gameObject).x;
			}
		}
		return ancho;
	}

	public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize){

		base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

		bool tieneMesh = false;
		
		MeshRenderer mesh = MeshUtil.getBiggestMesh(this.gameObject);
		if (mesh != null){
			tieneMesh = true;
			if (!noScroll){
				scroll = GUIBuilder.BeginScrollView(scroll);
			}

			Vector3 meshSize = MeshUtil.getMeshSize(mesh.gameObject);
			
			float anchuraMaxima = meshSize.x;
			float profundidadMaxima = meshSize.z;

			// Without a linked stair or ramp, only this message appears and the width, depth and
			// handrail rows are left out.
			if (escaRampa == null){
				GUIBuilder.createNoPassLabel("Debe asociar la meseta a una rampa o escalera", ventanaSize.width);
			}
			else{
				// Anchura
				float anchoEscaRampa = getAnchoEscaRampa();
				GUIBuilder.createAccesField("Ancho", anchuraMaxima, 
				                            (anchuraMaxima >= anchoEscaRampa)
                                            , ventanaSize.width);
				GUIBuilder.createInfoField("(Ancho Mínimo " + MetricsUtil.getUnitValue(anchoEscaRampa) + " " + 
				                           MetricsUtil.getUnitName(anchoEscaRampa) + ")", ventanaSize.width);
				// Profundidad
				GUIBuilder.createAccesField("Longitud", profundidadMaxima, (profundidadMaxima >= xml.profundidadMin),
				                            ventanaSize.width);
				GUIBuilder.createInfoField("(Longitud Mínima " + MetricsUtil.getUnitValue(xml.profundidadMin) + " " 
				                           + MetricsUtil.getUnitName(xml.profundidadMin) + ")", ventanaSize.width);
				
				// Barandilla
				if (barandilla == null) {
					GUIBuilder.createNoPassLabel("La meseta no tiene barandilla(s)", ventanaSize.width);					
				}
				else {
					GUIBuilder.createPassLabel("La meseta cuenta con barandilla(s)", ventanaSize.width);
				}		
			}

			

			if (!noScroll){
				GUIBuilder.EndScrollView();
			}
		}
		
		return tieneMesh;
	}
	
	public override ACCESIBILIDAD checkAccesibilidad(){
		MeshRenderer msr = MeshUtil.getBiggestMesh(this.gameObject);
		// The check measures from the shared mesh bounds multiplied by the accumulated scale and
		// takes absolute values, so a negative scale still gives a positive size. A renderer with
		// no MeshFilter also ends in Total.
		MeshFilter mshFltr = (msr != null) ? msr.GetComponent<MeshFilter>() : null;
		
		if (mshFltr != null){
			Vector3 scaleWorld = TransformUtil.accumulateScale(msr.transform);
			float anchuraMaxima = Mathf.Abs(mshFltr.sharedMesh.bounds.size.x * scaleWorld.x);
			float profundidadMaxima = Mathf.Abs(mshFltr.sharedMesh.bounds.size.z * scaleWorld.z);

			if (escaRampa == null){
				return ACCESIBILIDAD.Nula;
			}

			if (anchuraMaxima < getAnchoEscaRampa()){
				return ACCESIBILIDAD.Nula;
			}

			if (profundidadMaxima < xml.profundidadMin){
				return ACCESIBILIDAD.Nula;
			}
			
			if (barandilla == null) {
				return ACCESIBILIDAD.Nula;
			}
		}
		return ACCESIBILIDAD.Total;
	}

	/// <summary>
	/// Stores the material and applies it recursively from the largest mesh's object, if there is
	/// one.
	/// </summary>
	public void setMaterial(Material mat){
		materialMeseta = mat;
		MeshRenderer msr = MeshUtil.getBiggestMesh(this.gameObject);
		if (msr != null) {
			ColorUtil.aplicarMaterialRecur (mat, msr.gameObject);
		}
	}
}
