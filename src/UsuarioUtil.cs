using UnityEngine;

public static class UsuarioUtil {
	/// <summary>
	/// The nearest Usuario going up toward the root wins. Null when none is found.
	/// </summary>
	public static Usuario buscaUsuario(GameObject gameObject) {
		Usuario s = null;
		if(gameObject != null) {
			s = gameObject.GetComponent<Usuario>();
			if(s == null && gameObject.transform.parent != null) {
				s = buscaUsuario(gameObject.transform.parent.gameObject);
			}
		}
		return s;
	}
}
