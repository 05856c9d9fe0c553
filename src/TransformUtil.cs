/*
 * Reads world scale, recenters an object on its largest mesh, and walks parent chains to test
 * ancestry or pick an ancestor by depth.
 */
using UnityEngine;

public static class TransformUtil {
	public static Vector3 accumulateScale(Transform objeto) {
		return objeto.lossyScale;
	}

    public static void moveObjectCenter(Transform objeto, Vector3 position) {
        MeshRenderer render = MeshUtil.getBiggestMesh(objeto.gameObject);
        if(render != null)
        {
            Vector3 meshCenter = render.bounds.center;
            Vector3 difCenters = objeto.transform.position - meshCenter;
            objeto.transform.position = position + difCenters;
        }
    }

	public static bool hasAncestor(Transform child, Transform parent) {
		if(child.parent != null) {
			if(child.parent == parent) return true;
			return hasAncestor(child.parent, parent);
		}
		return false;
	}

	/// <summary>
	/// Returns the node on child's chain with exactly level parents; three parents and level 1
	/// climb twice. Level 0 or above the count gives null.
	/// </summary>
	public static Transform getParent(Transform child, int level) {
		int cntParents = countParents(child);
		for(int i=cntParents; i>0; i--) {
			if(i == level) return child;
			child = child.parent;
		}
		return null;
	}

	/// <summary>
	/// Same, counting depth as steps below parent; null when parent is not an ancestor.
	/// </summary>
	public static Transform getParent(Transform child, Transform parent, int level) {
		int cntParents = countParents(child, parent);
		for(int i=cntParents; i>0; i--) {
			if(i == level) return child;
			child = child.parent;
		}
		return null;
	}

	private static int countParents(Transform child) {
		if(child.parent != null) {
			return 1 + countParents(child.parent);
		}
		return 0;
	}
	private static int countParents(Transform child, Transform parent) {
		if(!hasAncestor(child, parent)) return 0;
		return countParentsAux(child, parent);
	}
	private static int countParentsAux(Transform child, Transform parent) {
		if(child.parent != null) {
			if(child.parent == parent) return 1;
			return 1 + countParentsAux(child.parent, parent);
		}
		return 0;
	}
}
