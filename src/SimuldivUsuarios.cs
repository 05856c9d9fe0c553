using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// Clase para gestionar los usuarios definidos en el sistema mediante un XML de usuarios
/// </summary>
public static class SimuldivUsuarios
{
	//Ruta de los recursos prefab de los usuarios
	public const string PREFABS_USUARIOS_PATH = "Usuarios/";
	
	//Perfiles disponibles
	public enum PERFILES : int
	{
		/// <summary>
		/// Values run from 0 to 5 and must equal the perfil ids in the users XML, because
		/// getNombrePerfil(PERFILES) and the stored preference cast between the two.
		/// </summary>
		Universal=0,
		MovilidadReducida,
		VisionReducida,
		AudicionReducida,
		TallaBaja,
		Ninios
	}
	
	private static UsuariosXML listadoUsuarios = null; //Listado XML con los usuarios
	private static Dictionary<int, string> mapPerfiles = new Dictionary<int, string>(); //Map para relacionar un id de Perfil con su nombre
	private static Dictionary<int, List<UsuariosXML.Usuario>> mapUsuariosPerfil = new Dictionary<int, List<UsuariosXML.Usuario>>(); //Map para relacionar un id de Perfil con la lista de usuarios de ese perfil
	private static Dictionary<int, UsuariosXML.Usuario> mapUsuarios = new Dictionary<int, UsuariosXML.Usuario>(); //Map para relacionar un id de Usuario con el usuario

	//Carga inicial del XML de los usuarios
	static SimuldivUsuarios()
	{
		// Loads once, on first use. A repeated profile or user id makes Dictionary.Add throw, and
		// the class is unusable after that.
		procesaListadoUsuarios();
	}

	/// <summary>
	/// Procesa el listado XML de usuarios y los guarda en los distintos mapas
	/// </summary>
	private static void procesaListadoUsuarios()
	{
		if(listadoUsuarios == null)
		{
			listadoUsuarios = new UsuariosXML();
			listadoUsuarios.loadXML();

			//Generamos el mapa de perfiles ID -> nombre
			foreach(UsuariosXML.Perfil perfil in listadoUsuarios.perfiles)
			{
				mapPerfiles.Add(perfil.id, perfil.nombre);
			}

			//Generamos el mapa de usuarios id->usuario y perfil->listausuarios
			foreach(UsuariosXML.Usuario user in listadoUsuarios.usuarios)
			{
				mapUsuarios.Add(user.id, user);
				// Users are grouped in XML order. getIndexUsuario relies on this order to give a
				// position that matches the list from getUsuariosPerfil. A user whose perfil is
				// not among the declared profiles still gets a group.
				int idPerfil = user.perfil;
				List<UsuariosXML.Usuario> usuariosPerfil;
				if(mapUsuariosPerfil.TryGetValue(idPerfil, out usuariosPerfil))
				{
					usuariosPerfil.Add(user);
				}
				else
				{
					usuariosPerfil = new List<UsuariosXML.Usuario>();
					usuariosPerfil.Add(user);
					mapUsuariosPerfil.Add(idPerfil, usuariosPerfil);
				}
			}
		}
	}

	/// <summary>
	/// Obtiene el nombre del recurso prefab de un usuario
	/// </summary>
	/// <param name="idUsuario">Id del usuario que se desea consultar</param>
	/// <returns>El nombre del recurso del prefab o null si no existe</returns>
	public static string getPrefabPath(int idUsuario)
	{
		UsuariosXML.Usuario usuario = null;
		string usuarioPrefab = null;
		if(mapUsuarios.TryGetValue(idUsuario, out usuario))
		{
			usuarioPrefab = usuario.prefabName;
		}
		if(usuarioPrefab == null)
		{
			return null;
		}
		else
		{
			// For example, prefabName "Silla" gives "Usuarios/Silla". The result is null when the
			// user is unknown or has no prefab name.
			return PREFABS_USUARIOS_PATH + usuarioPrefab;
		}
	}

	/// <summary>
	/// Obtiene la lista de usuarios de un perfil
	/// </summary>
	/// <param name="idPerfil">Id del perfil del que se quiere saber su lista de usuarios</param>
	/// <returns>La lista de usuarios disponibles o null si no hay usuarios</returns>
	public static List<UsuariosXML.Usuario> getUsuariosPerfil(int idPerfil)
	{
		List<UsuariosXML.Usuario> listaUsuarios = null;
		// An unknown profile leaves the list null instead of empty. The stored list itself is
		// returned, so changes made by a caller affect later lookups.
		mapUsuariosPerfil.TryGetValue(idPerfil, out listaUsuarios);
		return listaUsuarios;
	}

	/// <summary>
	/// Obtiene la escena específica de configuración de un usuario (por ejemplo, si necesita configurar las alturas de las sillas de ruedas).
	/// </summary>
	/// <param name="idUsuario">Id del usuario que se desea consultar</param>
	/// <returns>Nombre de la escena completo</returns>
	public static string getEscenaConfiguracion(int idUsuario)
	{
		UsuariosXML.Usuario usuario = null;
		string nombreConfig = null;
		if(mapUsuarios.TryGetValue(idUsuario, out usuario))
		{
			nombreConfig = usuario.escenaConfig;
		}
		return nombreConfig;
	}

	/// <summary>
	/// Obtiene el nombre de un usuario
	/// </summary>
	/// <param name="idUsuario">Id del usuario que se desea consultar</param>
	/// <returns>El nombre del usuario</returns>
	public static string getNombreUsuario(int idUsuario)
	{
		UsuariosXML.Usuario usuario = null;
		string nombreUsuario = null;
		if(mapUsuarios.TryGetValue(idUsuario, out usuario))
		{
			nombreUsuario = usuario.nombre;
		}
		return nombreUsuario;
	}

	/// <summary>
	/// Obtiene el nombre de un perfil a partir de su id
	/// </summary>
	/// <param name="idPerfil">Id del perfil</param>
	/// <returns>Nombre del perfil</returns>
	public static string getNombrePerfil(int idPerfil)
	{
		string perfil = null;
		mapPerfiles.TryGetValue(idPerfil, out perfil);
		return perfil;
	}
	
	/// <summary>
	/// Obtiene el nombre de un perfil a partir del enumerado de perfiles
	/// </summary>
	/// <param name="perfil">Perfil del que se quiere obtener el nombre</param>
	/// <returns>Nombre del perfil</returns>
	public static string getNombrePerfil(PERFILES perfil)
	{
		return getNombrePerfil((int) perfil);
	}

	/// <summary>
	/// Obtiene la lista de todos los nombres de los perfiles
	/// </summary>
	/// <returns>Lista de nombres de perfiles</returns>
	public static string[] getNombresPerfiles()
	{
		// Built from the XML list rather than mapPerfiles, so names keep the XML order. An index
		// equals a profile id only when the XML lists ids 0, 1, 2... in that order.
		string[] nombres = new string[listadoUsuarios.perfiles.Count];
		int cont = 0;
		foreach(UsuariosXML.Perfil perfil in listadoUsuarios.perfiles)
		{
			nombres[cont++] = perfil.nombre;
		}
		return nombres;
	}

	/// <summary>
	/// Obtiene el índice del usuario en la lista de usuario de su perfil
	/// </summary>
	/// <param name="idUsuario">Id del usuario que se quiere consultar</param>
	/// <returns>El índice del array (0 si no se encuentra)</returns>
	public static int getIndexUsuario(int idUsuario)
	{
		// Returns 0 both for the first user of a profile and for an unknown id.
		int index = 0;
		UsuariosXML.Usuario usuario;
		if(mapUsuarios.TryGetValue(idUsuario, out usuario))
		{
			int idPerfil = usuario.perfil;
			List<UsuariosXML.Usuario> listaUsuarios;
			if(mapUsuariosPerfil.TryGetValue(idPerfil, out listaUsuarios))
			{
				bool found = false;
				for(int i = 0; i < listaUsuarios.Count && !found; i++)
				{
					UsuariosXML.Usuario u = listaUsuarios[i];
					if(u.id == idUsuario)
					{
						found = true;
						index = i;
					}
				}
			}
		}
		return index;
	}
}
