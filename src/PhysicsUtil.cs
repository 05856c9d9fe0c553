/*
 * Adds colliders to mesh objects that lack them, probes the space covered by an object's world
 * mesh bounds for other colliders, and reports the hits in editor GUI panels. The public overlap
 * probe reads bounds from MeshUtil.calculateGlobalBounds, splits them into rows and hands each row
 * to a private overload that runs Physics.OverlapSphere along it. The drawing and listing methods
 * take the hits, look up an Entidad for each collider and sort them by zone id or root tag. Probe
 * results depend on the scene's colliders at call time, so colliders added or toggled here change
 * later probes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Utilidad para añadir colliders a los objetos que no los tienen y comprobar si hay obstáculos en un objeto.
/// </summary>
public static class PhysicsUtil {
	
	#region Creación de Colliders

	/// <summary>
	/// Añade el componente collider sCollider si tiene componente mesh y no posee collider.
	/// </summary>
	/// <param name="objeto">GameObject</param>
	/// <param name="sCollider">Componenete que se añadirá.</param>
	public static void createColliderRecur(GameObject objeto, string sCollider) {
		// A null object ends that branch silently. Each child is visited depth-first after its
		// parent, so one call covers the whole hierarchy.
		if(objeto != null) {
			createCollider(objeto, sCollider);

			for(int i=0; i < objeto.transform.childCount; i++) {
				createColliderRecur(objeto.transform.GetChild(i).gameObject, sCollider);
			}
		}
	}

	public static void createCollider(GameObject objeto, string sCollider) {
		if(objeto != null) {
			Transform t = objeto.transform;
			// Only objects that render a mesh, have no collider of any kind and carry no Ficticia
			// component get one, so a second call adds nothing.
			if(t.GetComponent<MeshRenderer>() != null && t.GetComponent<Collider>() == null
			   	&& t.GetComponent<Ficticia>() == null) {
				// The component is added by type name through Unity's string overload, so
				// sCollider must name a component type such as MeshCollider.
				objeto.AddComponent(sCollider);
			}
		}
	}

	public static void removeColliderRecur(GameObject objeto) {
		// There is no null check, so a null object throws. DestroyImmediate removes colliders at
		// once, and this also works in edit mode.
		Collider[] colliders = objeto.GetComponentsInChildren<Collider>();
		foreach(Collider c in colliders) {
			MonoBehaviour.DestroyImmediate(c);
		}
	}

	#endregion
	
	#region Obstáculos y zonas
	/// <summary>
	/// Covers the global bounds with rows of spheres whose radius is the smallest extent that is not
	/// zero. Rows step along y, or along the shorter horizontal axis when y is smallest (or flat).
	/// With extents (1,2,3), radius is 1 and rows sit at y offsets -1, 0 and 1. Each row has spheres
	/// at z offsets 2, 1, 0, -1 and -2.
	/// </summary>
	public static Collider[] getObstaculosEditorOverlap(GameObject gameObject) {
		// Stays null unless some collider passes the filters below, so callers test for null and
		// not for an empty array.
		Collider[] colliders = null;
		List<Collider> colliderList = new List<Collider>();
		Bounds boundsMesh = MeshUtil.calculateGlobalBounds(gameObject, true);
		// The radius starts as the smaller horizontal extent. recorrerLargo stays true when x is
		// not larger than z: each row then runs along z, and rows step along x in the flat-y case.
		float radius = boundsMesh.extents.x;
		bool recorrerLargo = true;
		if(radius > boundsMesh.extents.z) {
			radius = boundsMesh.extents.z;
			recorrerLargo = false;
		}
		bool minY = false;
		// minY is set before the zero-extent correction. A flat plane with extents (5, 0, 5) still
		// sets minY, although the radius later becomes 5.
		if(radius > boundsMesh.extents.y){
			radius = boundsMesh.extents.y;
			minY = true;
		}
		// A flat side, as a plane's, gives no radius to step by: the smallest extent that is not
		// zero is taken instead.
		foreach(float extent in new float[] {boundsMesh.extents.x, boundsMesh.extents.y, boundsMesh.extents.z}) {
			// Trace for (5, 0, 5): the checks above leave the radius at 0. The x extent raises it
			// to 5, the zero y is skipped, and z does not lower it.
			if(extent > 0f && (radius == 0f || extent < radius)) radius = extent;
		}
		int i = 0;
		Collider[] aux;
		float despl = 0f;
		bool recorrerAlto = true;
		// Rows start one radius in from the low face and advance one radius per pass. A row is
		// probed only while its far edge stays short of the high face.
		do {
			if(!minY) {
				despl = -boundsMesh.extents.y + radius + (radius*i);
			}
			else {
				if(recorrerLargo) {
					despl = -boundsMesh.extents.x + radius + (radius*i);
				}
				else {
					despl = -boundsMesh.extents.z + radius + (radius*i);
				}
			}
			if(!minY) {
				recorrerAlto = despl + radius < boundsMesh.extents.y;
			}
			else {
				if(recorrerLargo) {
					recorrerAlto = despl + radius < boundsMesh.extents.x;
				}
				else {
					recorrerAlto = despl + radius < boundsMesh.extents.z;
				}
			}
			if(recorrerAlto) {
				aux = getObstaculosEditorOverlap(boundsMesh, radius, recorrerLargo, minY, despl);
				if(aux != null) colliderList.AddRange(aux);
				i++;
			}
		} while(recorrerAlto);
		// The last row always sits flush against the high face, which covers the top strip. It may
		// repeat an earlier row; the set below absorbs that. For (5, 0, 5) the loop adds nothing,
		// and this is the only row, at x offset 0.
		if(!minY) {
			despl = boundsMesh.extents.y - radius;
		}
		else {
			if(recorrerLargo) {
				despl = boundsMesh.extents.x - radius;
			}
			else {
				despl = boundsMesh.extents.z - radius;
			}
		}
		aux = getObstaculosEditorOverlap(boundsMesh, radius, recorrerLargo, minY, despl);
		if(aux != null) colliderList.AddRange(aux);

		if(colliderList.Count > 0) {
			// Overlapping spheres report the same collider many times, so hits are deduplicated
			// before filtering.
			HashSet<Collider> auxHash = new HashSet<Collider>(colliderList);
			colliderList.Clear();
			foreach(Collider c in auxHash) {
				// Trigger BoxColliders are dropped; every other collider type is kept, trigger or
				// not. Colliders that EntidadUtil.isChild ties to the probed object are also
				// dropped, so it never counts as its own obstacle.
				if((c.GetComponent<BoxCollider>() != null && !c.GetComponent<BoxCollider>().isTrigger) || c.GetComponent<BoxCollider>() == null) {
					if(!EntidadUtil.isChild(c.transform, gameObject.transform)) {
						colliderList.Add(c);
					}
				}
			}
			if(colliderList.Count > 0) colliders = colliderList.ToArray();
		}
		return colliders;
	}

	/// <summary>
	/// Probes one row. The first sphere sits one radius in from the +z face, or from the -x face
	/// when recorrerLargo is false. despl shifts the row along y, or along the row-stepping axis
	/// when minY is set.
	/// </summary>
	private static Collider[] getObstaculosEditorOverlap(Bounds bounds, float radio, bool recorrerLargo, bool minY, float despl) {
		List<Collider> colliders = new List<Collider>();
		Vector3 pos;
		if(recorrerLargo) {
			pos = new Vector3(bounds.center.x, bounds.center.y, bounds.center.z + bounds.extents.z - radio);
			if(!minY) pos.y += despl;
			else pos.x += despl;
		}
		else {
			pos = new Vector3(bounds.center.x - bounds.extents.x + radio, bounds.center.y, bounds.center.z);
			if(!minY) pos.y += despl;
			else pos.z += despl;
		}
		bool cond = true;
		// Spheres advance one radius at a time, so neighbours overlap by half their width. The
		// loop stops once the next center would fall within one radius of the far face.
		do {
			colliders.AddRange(Physics.OverlapSphere(pos, radio));
			if(recorrerLargo) {
				pos = new Vector3(pos.x, pos.y, pos.z - radio);
				cond = pos.z > bounds.center.z - bounds.extents.z + radio;
			}
			else {
				pos = new Vector3(pos.x + radio, pos.y, pos.z);
				cond = pos.x < bounds.center.x + bounds.extents.x - radio;
			}
		} while(cond);
		// A final sphere is forced flush with the far face, and its center may repeat the previous
		// one.
		if(recorrerLargo) {
			pos = new Vector3(pos.x, pos.y, bounds.center.z - bounds.extents.z + radio);
		}
		else {
			pos = new Vector3(bounds.center.x + bounds.extents.x - radio, pos.y, pos.z);
		}
		colliders.AddRange(Physics.OverlapSphere(pos, radio));
		// Returns null rather than an empty array; the caller checks for null before AddRange.
		if(colliders.Count == 0) return null;
		return colliders.ToArray();
	}

	/// <summary>
	/// Differs from the overlap probe in two ways. The radius is only the smaller horizontal
	/// extent, and rows always step along y. The private overload sweeps spheres along the longer
	/// horizontal axis.
	/// </summary>
	public static RaycastHit[] getObstaculosEditorSphereCast(GameObject gameObject) {
		RaycastHit[] rayCasts = null;
		List<RaycastHit> listado = new List<RaycastHit>();
		Bounds boundsMesh = MeshUtil.calculateGlobalBounds(gameObject, true);
		float radius = boundsMesh.extents.x;
		if(radius > boundsMesh.extents.z){
			radius = boundsMesh.extents.z;
		}
		int i = 0;
		RaycastHit[] aux;
		float desplY = 0f;
		bool recorrerAlto = true;
		// The radius > 0 test stops stepping after one row when the smaller horizontal extent is
		// zero, because despl would otherwise never advance.
		do {
			desplY = -boundsMesh.extents.y + radius + (radius*i);
			recorrerAlto = desplY + radius < boundsMesh.extents.y;
			if(recorrerAlto) {
				aux = getObstaculosEditorSphereCast(gameObject, desplY);
				if(aux != null) listado.AddRange(aux);
				i++;
			}
		} while(recorrerAlto && radius > 0f);
		// The closing row sits one radius below the top face. With extents (1, 4, 3) the radius is
		// 1, and rows sit at y offsets -3, -2, -1, 0, 1, 2 and 3.
		desplY = boundsMesh.extents.y - radius;
		aux = getObstaculosEditorSphereCast(gameObject, desplY);
		if(aux != null) listado.AddRange(aux);

		if(listado.Count > 0) rayCasts = listado.ToArray();
		return rayCasts;
	}

	private static RaycastHit[] getObstaculosEditorSphereCast(GameObject gameObject, float desplY) {
		List<RaycastHit> rayCasts = new List<RaycastHit>();
		// Bounds and radius are recomputed from the object, which gives the caller's radius.
		// recorrerLargo picks z as the sweep axis when x is not larger.
		Bounds boundsMesh = MeshUtil.calculateGlobalBounds(gameObject, true);
		float radius = boundsMesh.extents.x;
		bool recorrerLargo = true;
		if(radius > boundsMesh.extents.z) {
			radius = boundsMesh.extents.z;
			recorrerLargo = false;
		}
		Vector3 start;
		Vector3 end;
		Vector3 direction1;
		Vector3 direction2;
		float distance;
		if(recorrerLargo) {
			start = new Vector3(boundsMesh.center.x, boundsMesh.center.y + desplY, boundsMesh.center.z + boundsMesh.extents.z - radius);
			end = new Vector3(boundsMesh.center.x, boundsMesh.center.y + desplY, boundsMesh.center.z - boundsMesh.extents.z + radius);
			direction1 = -1f * Vector3.forward;
			direction2 = Vector3.forward;
			// Each sweep covers the row length minus one sphere diameter, ending where a sphere
			// centered at the opposite end would sit.
			distance = (boundsMesh.size.z - (radius*2));
		}
		else {
			start = new Vector3(boundsMesh.center.x - boundsMesh.extents.x + radius, boundsMesh.center.y + desplY, boundsMesh.center.z);
			end = new Vector3(boundsMesh.center.x + boundsMesh.extents.x - radius, boundsMesh.center.y + desplY, boundsMesh.center.z);
			direction1 = Vector3.right;
			direction2 = -1f * Vector3.right;
			distance = (boundsMesh.size.x - (radius*2));
		}
		// A zero length, as when both horizontal extents are equal, is raised to 0.001 so the cast
		// still moves.
		if(Mathf.Abs(distance) < 0.001f) distance = 0.001f;
		Gizmos.DrawSphere(start, radius);
		Gizmos.DrawSphere(end, radius);
		// The row is swept from both ends in opposite directions and both hit lists are kept. A
		// collider can therefore appear twice, since no deduplication happens here or in the
		// caller.
		rayCasts.AddRange(Physics.SphereCastAll(start, radius, direction1, distance));
		rayCasts.AddRange(Physics.SphereCastAll(end, radius, direction2, distance));
		if(rayCasts.Count == 0) return null;
		return rayCasts.ToArray();
	}

	/// <summary>
	/// Returns the scroll position for the next GUI pass. It changes only when a scroll view is
	/// opened because something was listed.
	/// </summary>
	public static Vector2 DibujarObstaculosEditor(Entidad entidad, Vector2 scrollPos, float width) {
		Collider[] coll = PhysicsUtil.getObstaculosEditorOverlap(entidad.gameObject);
		if(coll != null) {
			HashSet<GameObject> gameObs = new HashSet<GameObject>();
			HashSet<GameObject> obstObs = new HashSet<GameObject>();
			Entidad auxEnt;
			foreach(Collider c in coll) {
				auxEnt = EntidadUtil.buscaEntidad(c.collider.gameObject);
				// Hits that EntidadUtil.isChild relates to the inspected entity are ignored. Other
				// entities are listed only when isEspacioLibre is false, and colliders with no
				// Entidad are listed unless their root has the Player tag.
				if(!EntidadUtil.isChild(entidad, auxEnt)) {
					if(auxEnt != null) {
						if(!auxEnt.isEspacioLibre()) {
							gameObs.Add(auxEnt.gameObject);
						}
					}
					else {
						string tag = c.collider.gameObject.transform.root.tag;
						if(tag != SimuldivTags.PLAYER) {
							obstObs.Add(c.collider.gameObject);
						}
					}
				}
			}
			// The scroll view begins and ends under the same condition, so Begin and End stay
			// paired. If every hit was filtered out, the free-zone label appears, just as when
			// nothing was hit.
			if(gameObs.Count > 0 || obstObs.Count > 0) {
				scrollPos = GUIBuilder.BeginScrollView(scrollPos, 300);
				GUIBuilder.createNoPassLabel("Obstáculos detectados:", width);
			}
			else {
				GUIBuilder.createPassLabel("La zona está libre de obstáculos", width);
			}
			if(gameObs.Count > 0) {
				GUIBuilder.createInfoField("Entidades:", width);
				GUIBuilder.beginPanel();
				GUIBuilder.Separator();
				foreach(GameObject go in gameObs) {
					GUIBuilder.createObjectField(go, typeof(GameObject));
				}
				GUIBuilder.endPanel();
			}
			if(obstObs.Count > 0) {
				GUIBuilder.createInfoField("Otros Obstáculos:", width);
				GUIBuilder.Separator();
				GUIBuilder.beginPanel();
				foreach(GameObject go in obstObs) {
					GUIBuilder.createObjectField(go, typeof(GameObject));
				}
				GUIBuilder.endPanel();
			}
			if(gameObs.Count > 0 || obstObs.Count > 0) {
				GUIBuilder.EndScrollView();
			}
		}
		else {
			GUIBuilder.createPassLabel("La zona está libre de obstáculos", width);
		}

		return scrollPos;
	}

	/// <summary>
	/// Unlike DibujarObstaculosEditor, the scroll view opens whenever any collider was hit.
	/// Non-entity colliders, the player's included, all go to the other-elements list.
	/// </summary>
	public static Vector2 dibujarEntidadesZona(Zona zona, int idZona, Vector2 scrollPos, float width) {
		Collider[] coll = getObstaculosEditorOverlap(zona.gameObject);
		if(coll != null) {
			scrollPos = GUIBuilder.BeginScrollView(scrollPos, 300f);
			HashSet<GameObject> gameObs = new HashSet<GameObject>();
			HashSet<GameObject> gameObsOtrasZonas = new HashSet<GameObject>();
			HashSet<GameObject> otrosElementos = new HashSet<GameObject>();
			Entidad auxEnt;
			foreach(Collider c in coll) {
				auxEnt = EntidadUtil.buscaEntidad(c.collider.gameObject);
				if(!EntidadUtil.isChild(zona, auxEnt)) {
					if(auxEnt != null) {
						// An entity's zone comes from its class's entry in SimuldivListaEntidades
						// when one exists, otherwise from getIdZona. A match with idZona lists it
						// in the zone; any other value lists it as belonging elsewhere.
						EntidadesXML.Entidad e = SimuldivListaEntidades.getConfigEntidadPorClase(auxEnt.GetType().Name);
						if(e == null) {
							if(auxEnt.getIdZona() == idZona) {
								gameObs.Add(auxEnt.gameObject);
							}
							else {
								gameObsOtrasZonas.Add(auxEnt.gameObject);
							}
						}
						else if(e.zona == idZona) {
							gameObs.Add(auxEnt.gameObject);
						}
						else {
							gameObsOtrasZonas.Add(auxEnt.gameObject);
						}
					}
					else{
						otrosElementos.Add(c.collider.gameObject);
					}
				}
			}
			if(gameObsOtrasZonas.Count > 0 || otrosElementos.Count > 0 || gameObs.Count > 0) {
				GUIBuilder.createLabel("Entidades detectadas en la Zona:", width);
			}
			else {
				GUIBuilder.createLabel("La Zona no tiene entidades", width);
			}
			if(gameObs.Count > 0) {
				GUIBuilder.createInfoField("Entidades de la Zona:", width);
				GUIBuilder.beginPanel();
				GUIBuilder.Separator();
				foreach(GameObject go in gameObs) {
					GUIBuilder.createObjectField(go, typeof(GameObject));
				}
				GUIBuilder.endPanel();
			}
			if(gameObsOtrasZonas.Count > 0) {
				GUIBuilder.createInfoField("Entidades que no pertenecen a la Zona:", width);
				GUIBuilder.beginPanel();
				GUIBuilder.Separator();
				foreach(GameObject go in gameObsOtrasZonas) {
					GUIBuilder.createObjectField(go, typeof(GameObject));
				}
				GUIBuilder.endPanel();
			}
			if(otrosElementos.Count > 0) {
				GUIBuilder.createInfoField("Otros Elementos:", width);
				GUIBuilder.beginPanel();
				GUIBuilder.Separator();
				foreach(GameObject go in otrosElementos) {
					GUIBuilder.createObjectField(go, typeof(GameObject));
				}
				GUIBuilder.endPanel();
			}
			GUIBuilder.EndScrollView();
		}
		else {
			GUIBuilder.createLabel("La Zona no tiene entidades", width);
		}
		return scrollPos;
	}

	/// <summary>
	/// Applies the zone test of dibujarEntidadesZona without drawing. It returns an empty list,
	/// never null, and an entity hit through several colliders is added once per collider.
	/// </summary>
	public static List<Entidad> getEntidadesZona(Zona zona, int idZona) {
		List<Entidad> lista = new List<Entidad>();
		Collider[] coll = getObstaculosEditorOverlap(zona.gameObject);
		if(coll != null) {
			Entidad auxEnt;
			foreach(Collider c in coll) {
				auxEnt = EntidadUtil.buscaEntidad(c.collider.gameObject);
				if(!EntidadUtil.isChild(zona, auxEnt) && auxEnt != null) {
					EntidadesXML.Entidad e = SimuldivListaEntidades.getConfigEntidadPorClase(auxEnt.GetType().Name);
					if(e == null) {
						if(auxEnt.getIdZona() == idZona) {
							lista.Add(auxEnt);
						}
					}
					else if(e.zona == idZona) {
						lista.Add(auxEnt);
					}
				}
			}
		}
		return lista;
	}

	#endregion

	#region Físicas del escenario
	/// <summary>
	/// Método para añadir físicas (MeshCollider) a los objetos del escenario que no lo tienen.
	/// </summary>
	public static void generarFisicasEscenario() {
		// FindObjectsOfType returns only active objects. Each renderer is handled alone, not
		// recursively.
		MeshRenderer[] meshes = (MeshRenderer[]) GameObject.FindObjectsOfType(typeof(MeshRenderer));
		foreach(MeshRenderer m in meshes) {
			Transform rootT = m.transform.root;
			string tag = rootT.tag;

			// Renderers under a root tagged Player or PuntoInicio, and renderers belonging to an
			// Entidad, are skipped. createCollider also skips anything already holding a collider.
			if(tag != SimuldivTags.PLAYER && tag != SimuldivTags.PUNTO_INICIO
			   	&& EntidadUtil.buscaEntidad(m.gameObject) == null) {
				createCollider(m.gameObject, "MeshCollider");
			}
		}
	}
	#endregion
	
	#region Modificar el estado de los colliders
	public static void setColliderEnabled(GameObject objeto, bool enabled) {
		if(objeto != null) {
			// A null object is ignored. Colliders on inactive children are not returned by
			// GetComponentsInChildren and keep their state.
			Collider[] cols = objeto.GetComponentsInChildren<Collider>();
			if (cols != null) {
				foreach(Collider c in cols) {
					c.enabled = enabled;
				}
			}
		}
	}
	#endregion
}
