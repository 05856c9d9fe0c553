/*
 * Measures GameObjects through their meshes and renderers. getBiggestMesh searches an object and
 * its children recursively for the renderer with the largest world bounding-box volume, and caches
 * that pick per object. There are two caches, one for searches that allow Ficticia entities and
 * one for searches that skip them. The size, center, bottom, top and front helpers all read from
 * that one renderer. calculateGlobalBounds instead merges every renderer under an object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class MeshUtil {

	/// <summary>
	/// Entries stay until clearCache runs, so a cached pick does not follow later changes to the
	/// hierarchy or the transforms.
	/// </summary>
	private static Dictionary<GameObject, MeshRenderer> cacheBigMeshWithoutFicticia;
	private static Dictionary<GameObject, MeshRenderer> cacheBigMeshWithFicticia;

	static MeshUtil() {
		cacheBigMeshWithFicticia = new Dictionary<GameObject, MeshRenderer>();
		cacheBigMeshWithoutFicticia = new Dictionary<GameObject, MeshRenderer>();
	}

	private static void clearCache() {
		cacheBigMeshWithoutFicticia.Clear();
		cacheBigMeshWithFicticia.Clear();
	}
	
	/// <summary>
	/// Works in mesh local space. An empty vertex array leaves both sentinels in place and yields
	/// negative infinity.
	/// </summary>
	public static float getWidth(Mesh mesh){		
		Vector3[] meshVertex = mesh.vertices;		
		float maxX = float.MinValue;		
		float minX = float.MaxValue;		
		foreach( Vector3 v in meshVertex ){
			if( v.x > maxX ){
				maxX = v.x;
			}
			if( v.x < minX ){
				minX = v.x;
			}
		}		
		return maxX - minX;
	}
	
	public static float getHeight(Mesh mesh) {		
		Vector3[] meshVertex = mesh.vertices;		
		float maxY = float.MinValue;		
		float minY = float.MaxValue;		
		foreach( Vector3 v in meshVertex ){
			if( v.y > maxY ){
				maxY = v.y;
			}
			if( v.y < minY ){
				minY = v.y;
			}
		}		
		return maxY - minY;
	}
	
	public static float getDepth(Mesh mesh) {		
		Vector3[] meshVertex = mesh.vertices;		
		float maxZ = float.MinValue;		
		float minZ = float.MaxValue;		
		foreach( Vector3 v in meshVertex ){
			if( v.z > maxZ ){
				maxZ = v.z;
			}
			if( v.z < minZ ){
				minZ = v.z;
			}
		}		
		return maxZ - minZ;
	}

	public static MeshRenderer getBiggestMesh(GameObject objeto) {
		return getBiggestMesh(objeto, false);
	}

	/**
	 * Busca el mesh más grande a partir del GameObjeto seleccionado o sus hijos.
	 */
	public static MeshRenderer getBiggestMesh(GameObject objeto, bool permitirFicticia) {
		// A cache hit returns at once; only non-null results are stored, so an object without any
		// mesh is searched again on every call. A null object has no mesh and is no cache key.
		if (objeto == null) return null;
		if (permitirFicticia) {
			MeshRenderer meshRenderer;
			if (cacheBigMeshWithFicticia.TryGetValue(objeto, out meshRenderer)) {
				return meshRenderer;
			}
		}
		else {
			MeshRenderer meshRenderer;
			if (cacheBigMeshWithoutFicticia.TryGetValue(objeto, out meshRenderer)) {
				return meshRenderer;
			}
		}
		MeshRenderer ret = null;

		
		if(objeto != null) {
			// The object's own renderer is a candidate only if the object is not tagged
			// GeometriaResalte and, unless permitted, is not a Ficticia entity. Its children are
			// searched either way.
			if (! objeto.CompareTag("GeometriaResalte")) {
				if (permitirFicticia || ! (EntidadUtil.buscaEntidad(objeto) is Ficticia)) {
					MeshRenderer mesh = objeto.GetComponent<MeshRenderer>();
					
					if(mesh != null) {
						if(ret == null || getVolume(ret.bounds) < getVolume(mesh.bounds)) {
							ret = mesh;
						}
					}
				}
			}
			
			List<MeshRenderer> children = new List<MeshRenderer>();
			// An excluded child is skipped together with its whole subtree. Each included child is
			// resolved recursively, which also fills the cache for that child.
			foreach(Transform child in objeto.transform) {
				if (! child.gameObject.CompareTag("GeometriaResalte")) {
					if (permitirFicticia || ! (EntidadUtil.buscaEntidad(child.gameObject) is Ficticia)) {
						children.Add(getBiggestMesh(child.gameObject, permitirFicticia));
					}
				}
			}
			foreach(MeshRenderer child in children ) {
				if(child != null) {
					// Candidates are compared by world bounding-box volume with a strict
					// less-than, so ties keep the earlier one. A flat mesh has zero volume, so a
					// 10x0x10 plane loses to a 1x1x1 cube.
					if(ret == null || getVolume(ret.bounds) < getVolume(child.renderer.bounds)) {
						ret = child;
					}
				}
			}
		}

		if (ret != null) {
			if (permitirFicticia) {
				cacheBigMeshWithFicticia.Add(objeto, ret);
			}
			else {
				cacheBigMeshWithoutFicticia.Add(objeto, ret);
			}
		}

		return ret;
	}


	public static float getVolume(Bounds meshBounds ) {
		return (meshBounds.size.x * meshBounds.size.y * meshBounds.size.z);
	}
	
	/// <summary>
	/// Scales the shared mesh's local bounds size by the world lossy scale, takes absolute values
	/// and rounds to four decimals. For example, size (2,1,1) with scale (0.5,-3,1) gives (1,3,1).
	/// </summary>
	public static Vector3 getMeshSize(MeshFilter mesh) {
		Vector3 ret;
		ret = new Vector3();
		if(mesh != null) {
			ret = mesh.sharedMesh.bounds.size;
			ret.Scale(mesh.transform.lossyScale);
			ret.x = (float) System.Math.Round(Mathf.Abs(ret.x), 4);
			ret.y = (float) System.Math.Round(Mathf.Abs(ret.y), 4);
			ret.z = (float) System.Math.Round(Mathf.Abs(ret.z), 4);
		}
		return ret;
	}

	public static Vector3 getMeshSize(GameObject objeto) {
		return getSize(objeto, false);
	}
	
	/**
	 * Calcula el tamaño, del GameObject pasado como argumento, incluyendo sus hijos
	 */

	public static Vector3 getSize(GameObject objeto, bool permitirFicticia) {
		Vector3 ret;	
		ret = new Vector3();
	
		// Only the biggest renderer's mesh is measured, not a union of its children. If that
		// renderer's object has no MeshFilter, the result stays the zero vector.
		MeshRenderer mesh = getBiggestMesh(objeto, permitirFicticia);

		if(mesh != null) {
			ret = getMeshSize(mesh.gameObject.GetComponent<MeshFilter>());
		}
		return ret;
	}

	public static Vector3 getCenter(GameObject objeto) {
		return getCenter(objeto, false);
	}

	/**
	 * Calcula el centro del GameObject
	 */
	public static Vector3 getCenter(GameObject objeto, bool permitirFicticia) {	
		Vector3 ret = Vector3.zero;

		MeshRenderer mesh = getBiggestMesh(objeto, permitirFicticia);					

		if(mesh != null) {
			// This is the center of the renderer's world axis-aligned bounds. Vector3.zero also
			// means that no renderer was found.
			ret = mesh.bounds.center;
		}
		
		return ret;
	}

	public static Vector3 getBottom(GameObject objeto) {
		Vector3 ret = Vector3.zero;
		
		// Ficticia entities always count here. The result is the lowest world y of the chosen
		// bounds, at the center's x and z.
		MeshRenderer mesh = getBiggestMesh(objeto, true);					

		if(mesh != null) {
			ret = mesh.bounds.center;
			ret.y -= mesh.bounds.extents.y;
		}

		return ret;
	}

	public static Vector3 getTop(GameObject objeto) {
		Vector3 ret = Vector3.zero;
		
		MeshRenderer mesh = getBiggestMesh(objeto, true);					

		if(mesh != null) {
			ret = mesh.bounds.center;
			ret.y += mesh.bounds.extents.y;
		}

		return ret;
	}

	public static Vector3 getFront(GameObject objeto) {
		Vector3 ret = Vector3.zero;
		
		MeshRenderer mesh = getBiggestMesh(objeto, true);					

		if(mesh != null) {
			Vector3 scale = mesh.transform.lossyScale;
			MeshFilter filter = mesh.gameObject.GetComponent<MeshFilter>();
			// Steps back from the world center along the root object's forward axis by the mesh's
			// local half-depth times the world z scale. For example, center (0,1,5), half-depth
			// 0.5, scale z 2 and forward (0,0,1) give (0,1,4). The renderer's object must carry a
			// MeshFilter.
			ret = mesh.bounds.center - filter.sharedMesh.bounds.extents.z * scale.z * objeto.transform.forward;
		}

		return ret;
	}
	
	/**
	 * Settea visible en true o false en todos los Renderer del objeto pasado como parámetro y sus hijos.
	 */
	public static void setRendererEnabled(GameObject objeto, bool enabled ) {
		if(objeto != null) {
			// Includes the object itself and, when called without an argument, skips inactive
			// children.
			Renderer[] renderers = objeto.GetComponentsInChildren<Renderer>();
			if(renderers != null) {
				foreach(Renderer renderer in renderers ) {
					renderer.enabled = enabled;
				}
			}
		}
	}

	public static Bounds calculateGlobalBounds(GameObject objeto) {
		return calculateGlobalBounds(objeto, false);
	}

	public static Bounds calculateGlobalBounds(GameObject objeto, bool permitirFicticia) {
		Bounds globalBounds = new Bounds();
		// The first qualifying renderer seeds the box, so the default box at the origin is never
		// merged in. If no renderer qualifies, that default zero-size box is returned.
		bool first = true;

		foreach (Renderer renderer in objeto.GetComponentsInChildren<Renderer>()) {
			if (permitirFicticia || ! (EntidadUtil.buscaEntidad(renderer.gameObject) is Ficticia)) { 
				if (first) {
					first = false;
					globalBounds = renderer.bounds;
				} else {
					globalBounds.Encapsulate(renderer.bounds);
				}
			}
		}
		return globalBounds;
	}

}
