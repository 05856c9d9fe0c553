using UnityEngine;

/*
 * Entidad Ficticia
 */

[ExecuteInEditMode]
[AddComponentMenu( "" )]
public class Ficticia : Entidad {

	/// <summary>
	/// Name shown in the panel title, and what getNombre returns.
	/// </summary>
	public string nombre = "Ficticia";

	public bool checkAnchoMin = false;
	public float anchoMin = 1;
	public bool checkAltoMin = false;
	public float altoMin = 1;
	public bool checkProfundidadMin = false;
	public float profundidadMin = 1;

	public bool checkAnchoMax = false;
	public float anchoMax = 1;
	public bool checkAltoMax = false;
	public float altoMax = 1;
	public bool checkProfundidadMax = false;
	public float profundidadMax = 1;

	public bool checkObstaculos = false;

	private Vector2 scrollObstaculos;


	public override string getNombre() {
		return nombre;
	}
	
	public override void Update() {
		base.Update();

		// Únicamente en el editor
		if( !Application.isPlaying ) {

			// Gestion de la visibilidad de la entidad ficticia
			// Si no es hija de una zona puede gestionar su visibilidad
			if( transform.parent == null ||  transform.parent.GetComponent<Zona>() == null ) {

				// Comprueba si pertenece a una capa
				Capa c = GetComponentInParent<Capa>();

				// La visbilidad esta supeditada tanto a criterios propios como a los de las posibles capas del objeto
				GetComponent<MeshRenderer>().enabled = !SimuldivPrefs.isOcultarEntidadesFicticias() && ( c == null || !c.isOcultado() );
			}
			// Si es hija de zona deja a la zona elegir su visibilidad
		}
	}


	public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize) {

		// The base call draws the title and separator. Its return value is replaced below.
		bool tieneVentana = base.dibujaVentanaAccesibilidad( noScroll, ref scroll, ventanaSize );

		cargaNormativa();

		// Scroll bar
		if( !noScroll )
			scroll = GUIBuilder.BeginScrollView( scroll );

		MeshFilter meshEntidad = GetComponentInChildren<MeshFilter>();

		// The panel only counts as present when a mesh is found. With no mesh, only the title is
		// drawn.
		tieneVentana = false;

		if( meshEntidad != null ) {

			// Muestra y comprueba si el ancho actual es mayor que el minimo o cumple en ambos mínimo y máximo
			tieneVentana = true;

			// Each measured size is the mesh's local bounds times the accumulated scale. For
			// example, a bounds width of 2 with an accumulated x scale of 1.5 gives 3.
			Vector3 scaleAccumEditor = TransformUtil.accumulateScale( transform );
			float datoEntidad;

			if( checkAnchoMin ) {
				datoEntidad = meshEntidad.sharedMesh.bounds.size.x * scaleAccumEditor.x;
				// When both minimum and maximum are enabled, this single field checks the whole
				// range, so the max block below adds only its info line.
				GUIBuilder.createAccesField( "Ancho", datoEntidad, datoEntidad >= anchoMin && ( !checkAnchoMax || datoEntidad <= anchoMax ), ventanaSize.width  );
				GUIBuilder.createInfoField( "(Ancho Mínimo " + MetricsUtil.getUnitValue(anchoMin) + " " + MetricsUtil.getUnitName(anchoMin) + ")", ventanaSize.width );
			}
			if( checkAnchoMax ) {
				// The field is drawn here only when the min block has not already drawn it, to
				// avoid a duplicate row.
				if( !checkAnchoMin ) {
					datoEntidad = meshEntidad.sharedMesh.bounds.size.x * scaleAccumEditor.x;
					GUIBuilder.createAccesField( "Ancho", datoEntidad, datoEntidad <= anchoMax, ventanaSize.width );
				}
				GUIBuilder.createInfoField( "(Ancho Máximo " + MetricsUtil.getUnitValue(anchoMax) + " " + MetricsUtil.getUnitName(anchoMax) + ")", ventanaSize.width );
			}

			if( checkAltoMin ) {
				datoEntidad = meshEntidad.sharedMesh.bounds.size.y * scaleAccumEditor.y;
				GUIBuilder.createAccesField( "Alto", datoEntidad, datoEntidad >= altoMin && ( !checkAltoMax || datoEntidad <= altoMax ), ventanaSize.width  );
				GUIBuilder.createInfoField( "(Alto Mínimo " + MetricsUtil.getUnitValue(altoMin) + " " + MetricsUtil.getUnitName(altoMin) + ")", ventanaSize.width );
			}
			if( checkAltoMax ) {
				if( !checkAltoMin ) {
					datoEntidad = meshEntidad.sharedMesh.bounds.size.y * scaleAccumEditor.y;
					GUIBuilder.createAccesField( "Alto", datoEntidad, datoEntidad <= altoMax, ventanaSize.width  );
				}
				GUIBuilder.createInfoField( "(Alto Máximo " + MetricsUtil.getUnitValue(altoMax) + " " + MetricsUtil.getUnitName(altoMax) + ")", ventanaSize.width );
			}

			if( checkProfundidadMin ) {
				datoEntidad = meshEntidad.sharedMesh.bounds.size.z * scaleAccumEditor.z;
				// "Largo" is the label shown for depth, measured along z.
				GUIBuilder.createAccesField( "Largo", datoEntidad, datoEntidad >= profundidadMin && ( !checkProfundidadMax || datoEntidad <= profundidadMax), ventanaSize.width  );
				GUIBuilder.createInfoField( "(Largo Mínimo " + MetricsUtil.getUnitValue(profundidadMin) + " " + MetricsUtil.getUnitName(profundidadMin) + ")", ventanaSize.width );
			}
			if( checkProfundidadMax ) {
				if( !checkProfundidadMin ) {
					datoEntidad = meshEntidad.sharedMesh.bounds.size.z * scaleAccumEditor.z;
					GUIBuilder.createAccesField( "Largo", datoEntidad, datoEntidad <= profundidadMax, ventanaSize.width  );
				}
				GUIBuilder.createInfoField( "(Largo Máximo " + MetricsUtil.getUnitValue(profundidadMax) + " " + MetricsUtil.getUnitName(profundidadMax) + ")", ventanaSize.width );
			}

			// Listado de entidades dentro de la entidad fisica, solo en el editor
			dibujaObstaculos(ventanaSize);
		}

		// Must mirror the BeginScrollView condition so the scroll view opens and closes in pairs.
		if( !noScroll )
			GUIBuilder.EndScrollView();

		return tieneVentana;
	}


	public void dibujaObstaculos(Rect ventanaSize) {
		
		// Muestra el botón para ver los obstaculos presentes en la entidad fisica
		if( checkObstaculos ) {
			scrollObstaculos = PhysicsUtil.DibujarObstaculosEditor( this, scrollObstaculos, ventanaSize.width );
		}
	}

	// Incluye a todas las entidades que puedan tener ventana de informacion con normativa de accesibilidad
	public override bool tieneVentanaAccesibilidad() {
		return true;
	}

	public override void OnDrawGizmos() {

		if( !SimuldivPrefs.isOcultarEntidadesFicticias() ) {

			// Muestra la escala de la caja de colisiones de los objetos
			EntidadUtil.dibujaCajaAccesibilidad(this);
		}
	}
	
	/// <summary>
	/// The first failing check returns Nula. This method never returns Parcial, and an object with
	/// no mesh is always Total.
	/// </summary>
	public override ACCESIBILIDAD checkAccesibilidad() {
		
		MeshFilter meshEntidad = GetComponentInChildren<MeshFilter>();
		if( meshEntidad != null ) {

			Vector3 scaleAccum = TransformUtil.accumulateScale( transform );
			float datoEntidad;
			
			if( checkAnchoMin ) {
				// Measured the same way as in the panel, so the highlight colour and the panel
				// fields agree.
				datoEntidad = meshEntidad.sharedMesh.bounds.size.x * scaleAccum.x;
				if( datoEntidad < anchoMin )
					return ACCESIBILIDAD.Nula;
			}
			if( checkAnchoMax ) {
				datoEntidad = meshEntidad.sharedMesh.bounds.size.x * scaleAccum.x;
				if( datoEntidad > anchoMax )
					return ACCESIBILIDAD.Nula;
			}
			if( checkAltoMin ) {
				datoEntidad = meshEntidad.sharedMesh.bounds.size.y * scaleAccum.y;
				if( datoEntidad < altoMin )
					return ACCESIBILIDAD.Nula;
			}
			if( checkAltoMax ) {
				datoEntidad = meshEntidad.sharedMesh.bounds.size.y * scaleAccum.y;
				if( datoEntidad > altoMax )
					return ACCESIBILIDAD.Nula;
			}
			if( checkProfundidadMin ) {
				datoEntidad = meshEntidad.sharedMesh.bounds.size.z * scaleAccum.z;
				if( datoEntidad < profundidadMin )
					return ACCESIBILIDAD.Nula;
			}
			if( checkProfundidadMax ) {
				datoEntidad = meshEntidad.sharedMesh.bounds.size.z * scaleAccum.z;
				if( datoEntidad > profundidadMax )
					return ACCESIBILIDAD.Nula;
			}

			if( checkObstaculos ) {

				//Busca entidades con las que colisione
				Collider[] colliders = PhysicsUtil.getObstaculosEditorOverlap( gameObject );
				// A null result means no overlaps, so the obstacle check passes.
				if( colliders != null ) {

					Entidad entidadHit;	
					string tagHit;

					foreach( Collider col in colliders ) {

						entidadHit = EntidadUtil.buscaEntidad( col.collider.gameObject );

						// Comprueba que no sea hija de la entidad ficticia o incluso que sea la propia entidad
						if( !EntidadUtil.isChild( this, entidadHit ) ) {

							// Comprueba que la entidad sea ficticia u otra entidad de produccion
							if( entidadHit != null) {

								// Comprueba si la colision es atravesable o no
								if( !entidadHit.isEspacioLibre() )
									return ACCESIBILIDAD.Nula;
							}
							else {
									// A collider that belongs to no entity blocks, unless its root
									// object is tagged Player.
									tagHit = col.collider.gameObject.transform.root.tag;
									if( tagHit != "Player" )
										return ACCESIBILIDAD.Nula;
							}
						}
					}
				}
			}
		}

		return ACCESIBILIDAD.Total;
	}
}
