/*
 * Stores user settings in PlayerPrefs under short fixed keys: a scene path, the user id and
 * profile, and five on/off flags saved as 1 or 0. The profile and the flags are cached in static
 * fields, each with its own dirty flag. Every setter writes PlayerPrefs and marks its cache dirty,
 * and the next getter reads PlayerPrefs once and clears the flag. All dirty flags start true, so
 * the first get of each value reads storage.
 */
using UnityEngine;

/// <summary>
/// Clase para gestionar las preferencias guardadas en el dispositivo
/// </summary>
[AddComponentMenu("")]
public static class SimuldivPrefs
{
	/// <summary>
	/// These strings are the persisted identifiers; renaming one makes previously saved values
	/// unreachable under the new key.
	/// </summary>
	static string KEY_BACK_SCENE = "KBS";
	static string KEY_PERFIL_USUARIO = "KPU";
	static string KEY_ID_USUARIO = "KIU";
	static string KEY_OCULTAR_ZONAS = "KOZ";
	static string KEY_OCULTAR_ENTIDADES_FICTICIAS = "KOEF";
	static string KEY_RESALTAR_ENTIDADES = "KRE";
	static string KEY_MODO_DEBUG = "KMD";
	static string KEY_INSPECTOR_AVANZADO = "KIA";

	/// <summary>
	/// Cached profile, meaningful only after getPerfilUsuario has cleared perfilDirty.
	/// </summary>
	static SimuldivUsuarios.PERFILES perfil;
	static bool perfilDirty = true;
	
	static bool ocultarZonas = false;
	static bool ocultarZonasDirty = true;
	
	static bool ocultarEntidadesFicticias = false;
	static bool ocultarEntidadesFicticiasDirty = true;
	
	static bool modoDebug = false;
	static bool modoDebugDirty = true;
	
	static bool resaltarEntidades = false;
	static bool resaltarEntidadesDirty = true;
	
	static bool inspectorAvanzado = false;
	static bool inspectorAvanzadoDirty = true;
	
	//Funciones para establecer escenas

	public static void setBackToScene(string scenePath)
	{
		PlayerPrefs.SetString(KEY_BACK_SCENE, scenePath);
	}

	public static string getBackToScene()
	{
		// No default is passed, so an unsaved key yields PlayerPrefs' own default string.
		return PlayerPrefs.GetString(KEY_BACK_SCENE);
	}

	//Funciones para establecer el perfil del usuario
	public static void setPerfilUsuario(int idPerfil)
	{
		PlayerPrefs.SetInt(KEY_PERFIL_USUARIO, idPerfil);
		// Only the dirty flag is set; the cached enum is refreshed lazily by the next
		// getPerfilUsuario call.
		SimuldivPrefs.perfilDirty = true;
	}

	public static SimuldivUsuarios.PERFILES getPerfilUsuario() 
	{
		if(SimuldivPrefs.perfilDirty)
		{
			SimuldivPrefs.perfilDirty = false;
			// A missing key defaults to 0, which maps to PERFILES.Universal; an int with no enum
			// member is still cast without error.
			int idperfil = PlayerPrefs.GetInt(KEY_PERFIL_USUARIO, 0);
			SimuldivPrefs.perfil = (SimuldivUsuarios.PERFILES) idperfil;
		}
		return SimuldivPrefs.perfil;
	}

	//Funciones para establecer el id del usuario
	public static void setIdUsuario(int idUsuario)
	{
		PlayerPrefs.SetInt(KEY_ID_USUARIO, idUsuario);
	}

	public static int getIdUsuario() 
	{
		// -1 is returned when no user id has been saved.
		return PlayerPrefs.GetInt(KEY_ID_USUARIO, -1);
	}

	//Funciones para la visión de las zonas
	public static void setOcultarZonas(bool ocultar)
	{
		SimuldivPrefs.ocultarZonasDirty = true;
		// Booleans are persisted as ints: 1 for true, 0 for false.
		int value = ocultar?1:0;
		PlayerPrefs.SetInt(KEY_OCULTAR_ZONAS, value);
	}

	public static bool isOcultarZonas()
	{
		if(SimuldivPrefs.ocultarZonasDirty)
		{
			SimuldivPrefs.ocultarZonasDirty = false;
			int value = PlayerPrefs.GetInt(KEY_OCULTAR_ZONAS, 0);
			// Any nonzero stored int reads as true, e.g. 5 gives true; a missing key defaults to 0
			// and gives false.
			SimuldivPrefs.ocultarZonas = (value==0)?false:true;
		}
		return SimuldivPrefs.ocultarZonas;
	}
	
	//Funciones para la visión de las entidades ficticias/no ficticias
	public static void setOcultarEntidadesFicticias(bool ocultar)
	{
		SimuldivPrefs.ocultarEntidadesFicticiasDirty = true;
		int value = ocultar?1:0;
		PlayerPrefs.SetInt(KEY_OCULTAR_ENTIDADES_FICTICIAS, value);
	}
	
	public static bool isOcultarEntidadesFicticias()
	{
		if(SimuldivPrefs.ocultarEntidadesFicticiasDirty)
		{
			SimuldivPrefs.ocultarEntidadesFicticiasDirty = false;
			int value = PlayerPrefs.GetInt(KEY_OCULTAR_ENTIDADES_FICTICIAS, 0);
			SimuldivPrefs.ocultarEntidadesFicticias = (value==0)?false:true;
		}
		return SimuldivPrefs.ocultarEntidadesFicticias;
	}

	public static void setModoDebug(bool modoDebug)
	{
		SimuldivPrefs.modoDebugDirty = true;
		int value = modoDebug?1:0;
		PlayerPrefs.SetInt(KEY_MODO_DEBUG, value);
	}

	public static bool isModoDebug()
	{
		if(SimuldivPrefs.modoDebugDirty)
		{
			SimuldivPrefs.modoDebugDirty = false;
			int value = PlayerPrefs.GetInt(KEY_MODO_DEBUG, 0);
			SimuldivPrefs.modoDebug = (value==0)?false:true;
		}
		return SimuldivPrefs.modoDebug;
	}

	public static void setInspectorAvanzado(bool avanzado)
	{
		SimuldivPrefs.inspectorAvanzadoDirty = true;
		int value = avanzado?1:0;
		PlayerPrefs.SetInt(KEY_INSPECTOR_AVANZADO, value);
	}

	public static bool isInspectorAvanzado()
	{
		if(SimuldivPrefs.inspectorAvanzadoDirty)
		{
			SimuldivPrefs.inspectorAvanzadoDirty = false;
			int value = PlayerPrefs.GetInt(KEY_INSPECTOR_AVANZADO, 0);
			SimuldivPrefs.inspectorAvanzado = (value==0)?false:true;
		}
		return SimuldivPrefs.inspectorAvanzado;
	}

	//Funciones para resaltar las entidades
	public static void setResaltarEntidades(bool resaltar)
	{
		SimuldivPrefs.resaltarEntidadesDirty = true;
		int value = resaltar?1:0;
		PlayerPrefs.SetInt(KEY_RESALTAR_ENTIDADES, value);
	}
	
	public static bool isResaltarEntidades()
	{
		if(SimuldivPrefs.resaltarEntidadesDirty)
		{
			SimuldivPrefs.resaltarEntidadesDirty = false;
			// Same lazy read as the other flags: the getter clears the flag before reading, so
			// PlayerPrefs is read once per set.
			int value = PlayerPrefs.GetInt(KEY_RESALTAR_ENTIDADES, 0);
			SimuldivPrefs.resaltarEntidades = (value==0)?false:true;
		}
		return SimuldivPrefs.resaltarEntidades;
	}
	
}
