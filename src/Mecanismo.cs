/*
 * Base for wall-mounted mechanisms. It checks that the object's height, measured against Suelo,
 * lies inside the universal range from Entidad.generalXML. The window shows the measured height
 * with its limits, and checkAccesibilidad returns Nula when the height is outside them. Subclasses
 * call these methods first and then add their own rules.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class Mecanismo: Entidad {

	/// <summary>
	/// When set, the height rule is skipped in both the window and the check, so the mechanism is
	/// judged on other rules only.
	/// </summary>
	public bool botoneraChild = false;

	public override bool tieneVentanaAccesibilidad(){
		return true;
	}

	public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize){		
		
		// true is always passed as noScroll here, whatever the caller requested.
		base.dibujaVentanaAccesibilidad(true, ref scroll, ventanaSize);

		if (!botoneraChild){
			// The height comes from EntidadUtil.calcularAlturaObjeto with the Inferior option,
			// measured against Suelo.
			float altura = EntidadUtil.calcularAlturaObjeto(gameObject, 
			                                          typeof(Suelo), 
			                                          EntidadUtil.ALTURA_OBJETO.Inferior);
			GUIBuilder.createAccesField ("Altura", altura, 
			                             (altura >= Entidad.generalXML.alturaUniversalMin && altura <= Entidad.generalXML.alturaUniversalMax),
			                             ventanaSize.width);
			GUIBuilder.createInfoField ("(mínimo " + MetricsUtil.getUnitValue(Entidad.generalXML.alturaUniversalMin) + " "
			                            + MetricsUtil.getUnitName(Entidad.generalXML.alturaUniversalMin) + ", máximo " + 
			                            MetricsUtil.getUnitValue(Entidad.generalXML.alturaUniversalMax) + " "
			                            + MetricsUtil.getUnitName(Entidad.generalXML.alturaUniversalMax) + ")"
			                            , ventanaSize.width);
		}
		
		return true;
	}

	public override ACCESIBILIDAD checkAccesibilidad(){
		base.checkAccesibilidad();
		if (!botoneraChild){
			float altura = EntidadUtil.calcularAlturaObjeto(gameObject, 
			                                          typeof(Suelo), 
			                                          EntidadUtil.ALTURA_OBJETO.Inferior);
			
			// Both bounds are inclusive: a height exactly at alturaUniversalMin or
			// alturaUniversalMax passes.
			if (altura < Entidad.generalXML.alturaUniversalMin || altura > Entidad.generalXML.alturaUniversalMax){
				return ACCESIBILIDAD.Nula;
			}
		}
		
		return ACCESIBILIDAD.Total;
	}
}
