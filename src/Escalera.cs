/*
 * Evaluates a staircase against the rules in EscaleraXML in two ways: as a pass/fail report drawn
 * in the accessibility window, and as a single ACCESIBILIDAD verdict. Both paths measure the
 * largest mesh the same way. EscaleraUtil.getProperties supplies the height, step count, riser and
 * tread, and the mesh size gives the width along x and the depth along z. The window shows every
 * rule, while checkAccesibilidad stops at the first failure. Child Ficticia components feed into
 * both paths.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("")]
public class Escalera: Entidad {

	// Opcionales
	public Material materialEscalera = null;
	/// <summary>
	/// The checks read these inspector flags as given facts: franjas for the contrast strips at
	/// both ends, antideslizante for the slip-resistant floor, and bandas for the anti-slip band on
	/// each step.
	/// </summary>
	public bool franjas = false;
	public bool antideslizante = false;
	public bool bandas = false;
	/// <summary>
	/// Only whether each reference is null matters, and how many are required depends on the stair
	/// width compared with xml.barandillasAnchura.
	/// </summary>
	public GameObject barandillaIzquierda = null;
	public GameObject barandillaDerecha = null;
	
	// XML normativa
	private static EscaleraXML xml = null;
	
	/// <summary>
	/// xml is static, so the first instance to run this loads the rules for every staircase and
	/// later calls reuse them. Drawing or checking a stair that has a mesh reads xml, so this must
	/// have run first or a NullReferenceException follows.
	/// </summary>
	public override void cargaNormativa(){
		base.cargaNormativa();
		if (xml == null) {
			xml = new EscaleraXML ();
			xml.loadXML ();
		}
	}

	public override string getNombre(){
		return "Escalera";
	}

	public override bool tieneVentanaAccesibilidad(){
		return true;
	}

	public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize){
		base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

		// With no mesh, nothing is drawn, no scroll view is opened, and the method returns false.
		MeshRenderer mesh = MeshUtil.getBiggestMesh(this.gameObject);		
		bool tieneMesh = false;
		
		if (mesh != null){
			tieneMesh = true;
			// The scroll view opens only when the caller allows it. It closes before the Ficticia
			// obstacles are drawn, so those rows sit outside it.
			if (!noScroll){
				scroll = GUIBuilder.BeginScrollView(scroll);
			}			
			Vector3 scale = TransformUtil.accumulateScale(mesh.transform);
			
			MeshFilter mshFilter = mesh.gameObject.GetComponent<MeshFilter>();
			EscaleraUtil.EscaleraProperties escProp = EscaleraUtil.getProperties(mshFilter.sharedMesh, scale);
			
			Vector3 meshSize = MeshUtil.getMeshSize(mesh.gameObject);
			
			float alturaMaxima = escProp.altura;
			// The horizontal run is taken along z and the width along x, and the slope uses the
			// height from getProperties.
			float anchuraMaxima = meshSize.x;
			float profundidadMaxima = meshSize.z;			
						
			// Ancho mínimo
			GUIBuilder.createAccesField("Ancho", anchuraMaxima, anchuraMaxima >= xml.anchoMin, ventanaSize.width);
			GUIBuilder.createInfoField("(Ancho Mínimo " + MetricsUtil.getUnitValue(xml.anchoMin) + " " 
			                           + MetricsUtil.getUnitName(xml.anchoMin) + ")", ventanaSize.width);
			
			
			// Ángulo de Inclinación
			float anguloInclinacion = calculaAngulo(alturaMaxima, profundidadMaxima);
			// The limits are inclusive, so an angle equal to either bound passes, the same as in
			// checkAccesibilidad.
			GUIBuilder.createAccesField("Ángulo de Inclinación", MetricsUtil.roundValue(anguloInclinacion), 
			                            anguloInclinacion >= xml.anguloInclinacionMin && anguloInclinacion <= xml.anguloInclinacionMax, "°", ventanaSize.width);
			GUIBuilder.createInfoField("(mínimo " + MetricsUtil.roundValue(xml.anguloInclinacionMin) + "°, máximo " + MetricsUtil.roundValue(xml.anguloInclinacionMax) + "°)", ventanaSize.width);
			
			
			// Nº Escalones
			GUIBuilder.createAccesField("N° de Escalones", escProp.escalones, (escProp.escalones >= xml.peldaniosMin && !(escProp.escalones > xml.peldaniosMax)), string.Empty, ventanaSize.width);
			GUIBuilder.createInfoField("(mínimo " + xml.peldaniosMin + ", máximo " + xml.peldaniosMax + ")", ventanaSize.width);
			
			
			// Altura de tabica
			float minimo = (62f - escProp.anchuraHuella*100)/2/100;
			// The riser limits come from 62 ≤ 2·tabica + huella ≤ 64 in centimetres, solved for
			// the riser and converted back to metres. For a 0.28 tread this gives a minimum of (62
			// − 28)/2/100 = 0.17 and a maximum of (64 − 28)/2/100 = 0.18.
			float maximo = (64f - escProp.anchuraHuella*100)/2/100;
			bool enRango = escProp.alturaTabica >= minimo && escProp.alturaTabica <= maximo;
			GUIBuilder.createAccesField("Altura de Tabica", escProp.alturaTabica, enRango, ventanaSize.width);
			GUIBuilder.createInfoField("(mínimo " + MetricsUtil.getUnitValue(minimo) + " " + MetricsUtil.getUnitName(minimo) + 
			                           ", máximo " + MetricsUtil.getUnitValue(maximo) + " " + MetricsUtil.getUnitName(maximo) + ")", 
			                           ventanaSize.width);
			
			
			// Anchura de huella
			minimo = (62f - 2 * escProp.alturaTabica*100)/100;
			// The same rule is solved for the tread, using the measured riser. A 0.17 riser gives
			// a range from (62 − 34)/100 = 0.28 to (64 − 34)/100 = 0.30.
			maximo = (64f - 2 * escProp.alturaTabica*100)/100;
			enRango = escProp.anchuraHuella >= minimo && escProp.anchuraHuella <= maximo;
			GUIBuilder.createAccesField("Anchura de Huella", escProp.anchuraHuella, enRango, ventanaSize.width);
			GUIBuilder.createInfoField("(mínimo " + MetricsUtil.getUnitValue(minimo) + " " + MetricsUtil.getUnitName(minimo) +
			                           ", máximo " + MetricsUtil.getUnitValue(maximo) + " " + MetricsUtil.getUnitName(maximo) + ")", 
			                           ventanaSize.width);


			SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
			// Contrast strips and anti-slip bands are only required for the Universal and
			// VisionReducida profiles.
			if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.VisionReducida){
				if (franjas){
					GUIBuilder.createPassLabel("La escalera cuenta con franjas de señalización de textura y color " +
				                          "contrastado antes del primer escalón y después del último.", 
					                          ventanaSize.width);
				}
				else{
					GUIBuilder.createNoPassLabel("La escalera no cuenta con franjas de señalización de textura y color " +
				                          "contrastado antes del primer escalón y después del último.", 
					                          ventanaSize.width);
				}

				if (bandas){
					GUIBuilder.createPassLabel("Todos los escalones incluyen, en la huella, una banda antideslizante " +
			                           "de 5 cm de anchura, abarcando toda la longitud del peldaño", 
					                           ventanaSize.width);
				}
				else{
					GUIBuilder.createNoPassLabel("Todos los escalones deberán incluir, en la huella, una banda antideslizante " +
					                           "de 5 cm de anchura, abarcando toda la longitud del peldaño", 
					                           ventanaSize.width);
				}
			}

			
			// The slip-resistant floor is required for every profile.
			if (antideslizante){
				GUIBuilder.createPassLabel("El pavimento de la escalera es estable, antideslizante y sin rugosidades",
					ventanaSize.width);
			}
			else{
				GUIBuilder.createNoPassLabel("El pavimento de la escalera debe ser estable, antideslizante y sin rugodisades",
					ventanaSize.width);
			}
			
			// A stair at or above xml.barandillasAnchura needs both handrails, while a narrower
			// one passes with either.
			if (anchuraMaxima >= xml.barandillasAnchura){
				if (barandillaIzquierda != null && barandillaDerecha != null){
					GUIBuilder.createPassLabel("La escalera tiene barandillas a ambos lados.", ventanaSize.width);
				}
				else{
					GUIBuilder.createNoPassLabel("La escalera debe tener barandillas a ambos lados.", ventanaSize.width);
					
				}
			}
			else{
				if (barandillaIzquierda != null || barandillaDerecha != null){
					GUIBuilder.createPassLabel("La escalera cuenta con al menos una barandilla.", ventanaSize.width);
				}
				else{
					GUIBuilder.createNoPassLabel("La escalera debe tener al menos una barandilla en uno de sus lados.", 
						ventanaSize.width);
				}
			}

			if (!noScroll){
				GUIBuilder.EndScrollView();
			}

			// Each child Ficticia whose own check is Nula draws its obstacles below the report,
			// and passing ones add nothing.
			Ficticia [] ficticias = this.GetComponentsInChildren<Ficticia>();
			if (ficticias != null){
				foreach (Ficticia ficticia in ficticias){
					ACCESIBILIDAD checkAccesibilidadFicticia = ficticia.checkAccesibilidad();
					if (checkAccesibilidadFicticia == ACCESIBILIDAD.Nula){
						ficticia.dibujaObstaculos(ventanaSize);
					}
				}
			}
		}

		// The result is false only when no mesh was found. Failed rules do not affect it.
		return tieneMesh;
	}
	
	/// <summary>
	/// Returns Total when there is no mesh. Otherwise the rules run in the window's order and the
	/// first failure returns Nula. Strips and bands are checked only for the Universal and
	/// VisionReducida profiles.
	/// </summary>
	public override ACCESIBILIDAD checkAccesibilidad(){
		
		MeshRenderer mesh = MeshUtil.getBiggestMesh(this.gameObject);	
		
		if (mesh != null){
			Vector3 scale = TransformUtil.accumulateScale(mesh.transform);
			
			MeshFilter mshFilter = mesh.gameObject.GetComponent<MeshFilter>();
			EscaleraUtil.EscaleraProperties escProp = EscaleraUtil.getProperties(mshFilter.sharedMesh, scale);			
			Vector3 meshSize = MeshUtil.getMeshSize(mesh.gameObject);
			
			float alturaMaxima = escProp.altura;
			float anchuraMaxima = meshSize.x;
			float profundidadMaxima = meshSize.z;

			// Ancho mínimo
			if (anchuraMaxima < xml.anchoMin){
				return ACCESIBILIDAD.Nula;
			}

			// Ángulo de Inclinación
			float anguloInclinacion = calculaAngulo(alturaMaxima, profundidadMaxima);
			if (anguloInclinacion > xml.anguloInclinacionMax || anguloInclinacion < xml.anguloInclinacionMin){
				return ACCESIBILIDAD.Nula;
			}

			// Nº Escalones			
			if (escProp.escalones > xml.peldaniosMax || escProp.escalones < xml.peldaniosMin){
				return ACCESIBILIDAD.Nula;
			}

			// Altura de tabica
			float minimo = (62f - escProp.anchuraHuella*100)/2/100;
			float maximo = (64f - escProp.anchuraHuella*100)/2/100;
			bool enRango = escProp.alturaTabica >= minimo && escProp.alturaTabica <= maximo;
			if (!enRango) {
				return ACCESIBILIDAD.Nula;
			}

			// Anchura de huella
			minimo = (62f - 2 * escProp.alturaTabica*100)/100;
			maximo = (64f - 2 * escProp.alturaTabica*100)/100;
			enRango = escProp.anchuraHuella >= minimo && escProp.anchuraHuella <= maximo;
			if (!enRango) {
				return ACCESIBILIDAD.Nula;
			}

			SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
			if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.VisionReducida){
				if (!franjas){
					return ACCESIBILIDAD.Nula;
				}

				if (!bandas){
					return ACCESIBILIDAD.Nula;
				}
			}

			if (!antideslizante){
				return ACCESIBILIDAD.Nula;
			}

			if (anchuraMaxima >= xml.barandillasAnchura){
				if (barandillaIzquierda == null || barandillaDerecha == null){
					return ACCESIBILIDAD.Nula;
				}
			}
			else{
				if (barandillaIzquierda == null && barandillaDerecha == null){
					return ACCESIBILIDAD.Nula;
				}
			}
			// Any child Ficticia that fails makes the whole stair Nula.
			Ficticia [] ficticias = this.GetComponentsInChildren<Ficticia>();
			if (ficticias != null){
				foreach (Ficticia ficticia in ficticias){
					ACCESIBILIDAD checkAccesibilidadFicticia = ficticia.checkAccesibilidad();
					if (checkAccesibilidadFicticia == ACCESIBILIDAD.Nula){
						return ACCESIBILIDAD.Nula;
					}
				}
			}
		}
		return ACCESIBILIDAD.Total;
	}

	private float calculaAngulo(float altura, float profundidad){
		// Returns the rise over run as an angle in degrees. A height of 1 over a depth of 2 gives
		// atan2(1, 2) ≈ 26.57°.
		return Mathf.Atan2(altura, profundidad)*Mathf.Rad2Deg;
	}

	/// <summary>
	/// Stores the material and applies it recursively from the largest mesh's object. With no mesh,
	/// only the field changes.
	/// </summary>
	public void setMaterial(Material mat){
		materialEscalera = mat;

		MeshRenderer mesh = MeshUtil.getBiggestMesh(this.gameObject);
		if (mesh != null){
			ColorUtil.aplicarMaterialRecur(mat, mesh.gameObject);
		}
	}
}
