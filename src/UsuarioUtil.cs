/*
 * Returns the Usuario on the object or its nearest ancestor holding one, else null.
 */
using UnityEngine;

public static class UsuarioUtil {
	public static Usuario buscaUsuario(GameObject gameObject) {
		Usuario usuario = null;
		if(gameObject != null) {
			usuario = gameObject.GetComponent<Usuario>();
			if(usuario == null && gameObject.transform.parent != null) {
				usuario = buscaUsuario(gameObject.transform.parent.gameObject);
			}
		}
		return usuario;
	}
}
