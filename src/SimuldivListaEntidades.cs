using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Clase con métodos estáticos para obtener las entidades que están dadas de alta en el listado XML de entidades 
/// </summary>
public static class SimuldivListaEntidades
{
	private static EntidadesXML listadoEntidades = null;
	private static Dictionary<int, string> mapZonas = new Dictionary<int,string>();
	/// <summary>
	/// Holds only top-level entities. Subtypes are reachable only through the name and class maps.
	/// </summary>
	private static Dictionary<int, EntidadesXML.Entidad> mapEntidades = new Dictionary<int,EntidadesXML.Entidad>();
	private static Dictionary<string, EntidadesXML.Entidad> mapAllEntidadesNombre = new Dictionary<string,EntidadesXML.Entidad>();
	private static Dictionary<string, EntidadesXML.Entidad> mapAllEntidadesClase = new Dictionary<string,EntidadesXML.Entidad>();
	
	static SimuldivListaEntidades()
	{
		// Runs once, on first use of the class. Dictionary.Add throws on a repeated key, so zone
		// ids, entity ids, and the names and classes of all entities and subtypes must be unique.
		// If not, the type initializer fails and every later call throws.
		procesaListadoEntidades();
	}
	
	/// <summary>
	/// Procesa el listado XML de las entidades
	/// </summary>
	private static void procesaListadoEntidades()
	{
		if(listadoEntidades == null)
		{
			listadoEntidades = new EntidadesXML();
			listadoEntidades.loadXML();

			//Generamos el mapa de zonas ID -> nombre
			foreach(EntidadesXML.Zona zona in listadoEntidades.zonas)
			{
				mapZonas.Add(zona.id, zona.nombre);
			}
			
			//Generamos el mapa de entidades, tanto principales como subentidades
			foreach(EntidadesXML.Entidad entidad in listadoEntidades.entidades)
			{
				mapEntidades.Add(entidad.id, entidad);
				mapAllEntidadesNombre.Add(entidad.nombre, entidad);
				mapAllEntidadesClase.Add(entidad.clase, entidad);
				if(entidad.subtipos != null)
				{
					foreach(EntidadesXML.Entidad subentidad in entidad.subtipos)
					{
						mapAllEntidadesNombre.Add(subentidad.nombre, subentidad);
						mapAllEntidadesClase.Add(subentidad.clase, subentidad);
					}
				}
			}
		}
	}

	/// <summary>
	/// Obtiene la configuración de una clase de entidad en el listado
	/// </summary>
	/// <param name="nombreClaseEntidad">Nombre de la clase de la entidad a consultar</param>
	/// <returns>La configuración de entidad o null si no está configurada</returns>
	public static EntidadesXML.Entidad getConfigEntidadPorClase(string nombreClaseEntidad)
	{
		EntidadesXML.Entidad entidad;
		// A null name makes TryGetValue throw ArgumentNullException. An unknown class returns
		// null.
		if(!SimuldivListaEntidades.mapAllEntidadesClase.TryGetValue(nombreClaseEntidad, out entidad))
		{
			entidad = null;
		}
		return entidad;
	}
	
	/// <summary>
	/// Obtiene la configuración de una entidad en el listado
	/// </summary>
	/// <param name="nombreEntidad">Nombre de la entidad a consultar</param>
	/// <returns>La configuración de entidad o null si no está configurada</returns>
	public static EntidadesXML.Entidad getConfigEntidadPorNombre(string nombreEntidad)
	{
		EntidadesXML.Entidad entidad;
		// Same rules as the lookup by class, keyed by name. Subtypes are found too.
		if(!SimuldivListaEntidades.mapAllEntidadesNombre.TryGetValue(nombreEntidad, out entidad))
		{
			entidad = null;
		}
		return entidad;
	}

	/// <summary>
	/// Obtiene la lista de todas las zonas disponibles
	/// </summary>
	/// <returns>Lista de zonas disponibles</returns>
	public static string[] getZonas()
	{
		// The order is whatever the dictionary enumerates, so a position in this array is not a
		// zone id.
		return (new ArrayList(SimuldivListaEntidades.mapZonas.Values)).ToArray(typeof(string)) as string[];
	}

	/// <summary>
	/// Obtiene la lista de los posibles tipos de entidades disponibles en una zona
	/// </summary>
	/// <param name="zona">ID de la zona a consultar</param>
	/// <returns>Lista de nombres de los tipos o null si no hay ninguno</returns>
	public static string[] getTipos(int zona)
	{
		ArrayList listaTipos = new ArrayList();
		// Only top-level entities are checked, so subtypes never appear in the result.
		foreach(EntidadesXML.Entidad entidad in SimuldivListaEntidades.mapEntidades.Values)
		{
			if(entidad.zona == zona)
			{
				listaTipos.Add(entidad.nombre);
			}
		}
		if(listaTipos.Count > 0)
		{
			return listaTipos.ToArray(typeof(string)) as string[];
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Función auxiliar para encontrar el índice de un nombre dentro de una lista de nombres
	/// </summary>
	/// <param name="name">Nombre a buscar</param>
	/// <param name="names">Lista de nombres en la que buscar</param>
	/// <returns>Índice del nombre dentro de la lista, 0 si no está el nombre</returns>
	public static int getArrayIndex(string name, string[] names)
	{
		// Not found, a null list and a match at position 0 all return 0, so the result cannot tell
		// them apart.
		int index = 0;
		bool found = false;
		if(names != null)
		{
			for(int i = 0; i < names.Length && !found; i++)
			{
				if(name == names[i])
				{
					found = true;
					index = i;
				}
			}
		}
		return index;
	}

	/// <summary>
	/// Obtiene los nombres de los subtipos de una entidad
	/// </summary>
	/// <returns>Lista de nombres de los subtipos o null si la entidad no tiene subtipos</returns>
	public static string[] getSubtipos(string nombreEntidad)
	{
		string[] subtipos = null;
		EntidadesXML.Entidad entidad;
		// Subtypes are in the name map as well, so their own subtipos are returned if they have
		// any.
		if(SimuldivListaEntidades.mapAllEntidadesNombre.TryGetValue(nombreEntidad, out entidad))
		{
			if(entidad.subtipos != null)
			{
				ArrayList listaSubtipos = new ArrayList();
				foreach(EntidadesXML.Entidad subtipo in entidad.subtipos)
				{
					listaSubtipos.Add(subtipo.nombre);
				}
				subtipos = listaSubtipos.ToArray(typeof(string)) as string[];
			}
		}
		return subtipos;
	}
}
