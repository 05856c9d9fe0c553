/*
 * Loads configuration values from XML text assets bundled as Unity resources: one reader class per
 * kind of element, plus EntidadesXML for the catalogue of zones and entities. Each loadXML reads
 * its asset by path, finds the root element by tag name, walks its direct children and stores
 * values into public fields that callers read afterwards. Values come either from element text or
 * from attributes, depending on the element. Unknown elements and attributes are ignored, and a
 * field whose element is absent keeps its default of zero or null. Decimals are parsed with the
 * invariant culture, so they need a dot as separator on any system locale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System.IO;

/// <summary>
/// Holds the catalogue of zones and entities; callers read zonas and entidades after loadXML has
/// run.
/// </summary>
public class EntidadesXML
{
	/// <summary>
	/// The path is relative to a Resources folder and has no file extension, as Resources.Load
	/// expects.
	/// </summary>
	private const string PATH = "Config/ListadoEntidades";
	
	/// <summary>
	/// Null until loadXML meets a Zonas element; a later Zonas element replaces the list instead of
	/// adding to it.
	/// </summary>
	public List<Zona> zonas;
	public List<Entidad> entidades;
	
	/// <summary>
	/// A missing id attribute leaves 0 and a missing nombre leaves null.
	/// </summary>
	public class Zona
	{
		public int id;
		public string nombre;
	}
	
	/// <summary>
	/// clasePadre is set only for nested entries, and subtipos stays null for entries without
	/// nested Entidad elements; it is never an empty list.
	/// </summary>
	public class Entidad
	{
		public int id;
		public string nombre;
		public string clase;
		public int zona;
		public bool fisicas;
		public string clasePadre;
		public List<Entidad> subtipos;
	}
	
	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		// The asset must exist at PATH, since the cast and the bytes access need a loaded
		// TextAsset. Loading from a stream lets XmlDocument take the encoding from the content.
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		// GetElementsByTagName searches the whole document, so every ListadoEntidades element at
		// any depth is walked.
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("ListadoEntidades");

		foreach (XmlNode node in docNodes) {
			// Enumerating a node yields its direct children, including text and comment nodes,
			// which the name checks skip.
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("Zonas")) {
					zonas = procesaZonas (item);
				} else if (item.Name.Equals ("Entidades")) {
					entidades = procesaEntidades (item);
				}
			}
		}
	}
	
	/// <summary>
	/// Only Zona children become entries, kept in document order; duplicated ids are kept as
	/// separate entries.
	/// </summary>
	private List<Zona> procesaZonas (XmlNode zonas)
	{
		List<Zona> ret = new List<Zona> ();
		
		foreach (XmlNode item in zonas) {
			if (item.Name.Equals ("Zona")) {
				Zona zon = procesaZona (item);
				ret.Add (zon);
			}
		}
		
		return ret;
	}
	
	private Zona procesaZona (XmlNode item)
	{
		Zona zon = new Zona ();
		
		foreach (XmlAttribute attr in item.Attributes) {
			if (attr.Name.Equals ("id")) {
				// int.Parse uses the current culture and throws FormatException on non-numeric
				// text, which aborts the whole load.
				zon.id = int.Parse (attr.InnerText);
			} else if (attr.Name.Equals ("nombre")) {
				zon.nombre = attr.InnerText;
			}
		}
		
		return zon;
	}
	
	/// <summary>
	/// Only direct Entidad children are taken here; deeper ones are gathered by the recursion in
	/// procesaEntidad.
	/// </summary>
	private List<Entidad> procesaEntidades (XmlNode entidades)
	{
		List<Entidad> ret = new List<Entidad> ();
		
		foreach (XmlNode item in entidades) {
			if (item.Name.Equals ("Entidad")) {
				Entidad ent = procesaEntidad (item);
				ret.Add (ent);
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Reads the attributes first, then processes each nested Entidad element the same way, so
	/// trees of any depth become subtipos lists. For example, an entity with clase Puerta and two
	/// nested Entidad elements yields two subtipos, each with clasePadre Puerta.
	/// </summary>
	private Entidad procesaEntidad (XmlNode entidad)
	{
		Entidad ent = new Entidad ();
		
		foreach (XmlAttribute attr in entidad.Attributes) {
			if (attr.Name.Equals ("id")) {
				ent.id = int.Parse (attr.InnerText);
			} else if (attr.Name.Equals ("nombre")) {
				ent.nombre = attr.InnerText;
			} else if (attr.Name.Equals ("clase")) {
				ent.clase = attr.InnerText;
			} else if (attr.Name.Equals ("zona")) {
				ent.zona = int.Parse (attr.InnerText);
			} else if (attr.Name.Equals ("fisicas")) {
				// bool.Parse accepts True or False in any letter case; any other text throws.
				ent.fisicas = bool.Parse(attr.InnerText);
			}
		}
		
		List<Entidad> subEntidades = new List<Entidad>();
		
		foreach (XmlNode item in entidad) {
			if (item.Name.Equals ("Entidad")) {
				Entidad subEnt = procesaEntidad (item);
				// Assigned after the recursive call and from the direct parent, so a grandchild
				// gets its parent's clase, not the root's. This relies on the attribute loop above
				// having already read ent.clase.
				subEnt.clasePadre = ent.clase;
				subEntidades.Add(subEnt);
			}
		}
		
		// Leaves subtipos null for leaf entries, so callers test for null rather than for Count.
		if (subEntidades.Count > 0) {
			ent.subtipos = subEntidades;
		}
		
		return ent;
	}
}

/// <summary>
/// AnchoMin is read from element text, while every other stair limit comes from attributes of its
/// own element.
/// </summary>
public class EscaleraXML
{
	private const string PATH = "Config/Normativa/Entidades/Escaleras";
	
	public float anchoMin;
	public float alturaLibreObstaculos;
	public float anguloInclinacionMin;
	public float anguloInclinacionMax;
	public float tabicaAlturaMax;
	public float barandillasAnchura;
	public int peldaniosMin;
	public int peldaniosMax;
	
	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Escaleras");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("AnchoMin")) {
					anchoMin = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("Peldanios")) {
					procesaPeldanios (item);
				} else if (item.Name.Equals ("AnguloInclinacion")) {
					procesaAnguloInclinacion(item);
				} else if (item.Name.Equals ("Tabica")) {
					procesaTabica(item);
				} else if (item.Name.Equals ("Obstaculos")) {
					procesaObstaculos(item);
				} else if (item.Name.Equals ("Barandillas")) {
					procesaBarandillas(item);
				}
			}
		}
	}
	
	private void procesaBarandillas (XmlNode item)
	{
		// Attributes can be enumerated as XmlNode because XmlAttribute derives from XmlNode.
		foreach (XmlNode attr in item.Attributes) {
			if (attr.Name.Equals ("anchura")) {
				barandillasAnchura = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
	
	private void procesaObstaculos (XmlNode obstaculosNode)
	{
		foreach (XmlNode attr in obstaculosNode.Attributes) {
			if (attr.Name.Equals ("alturaLibre")) {
				alturaLibreObstaculos = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
	
	private void procesaPeldanios (XmlNode peldaniosNode)
	{
		foreach (XmlNode attr in peldaniosNode.Attributes) {
			if (attr.Name.Equals ("min")) {
				// Step counts are integers, so a value such as 3.0 throws here.
				peldaniosMin = int.Parse(attr.InnerText);
			} else if (attr.Name.Equals ("max")) {
				peldaniosMax = int.Parse(attr.InnerText);
			}
		}
	}
	
	private void procesaAnguloInclinacion (XmlNode anguloInclinacionNode)
	{
		foreach (XmlNode attr in anguloInclinacionNode.Attributes) {
			if (attr.Name.Equals ("min")) {
				anguloInclinacionMin = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
			} else if (attr.Name.Equals ("max")) {
				anguloInclinacionMax = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
	
	private void procesaTabica (XmlNode tabicaNode)
	{
		foreach (XmlNode attr in tabicaNode.Attributes) {
			if (attr.Name.Equals ("alturaMax")) {
				tabicaAlturaMax = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
}

/// <summary>
/// Reads a single diameter from the text of a Diametro element under the EspacioLibre root.
/// </summary>
public class EspacioLibreXML
{
	private const string PATH = "Config/Normativa/Entidades/Banio/EspacioLibre";
	
	public float diametro;
	
	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("EspacioLibre");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("Diametro")) {
					diametro = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				}
			}
		}
	}
}

/// <summary>
/// All four mirror limits are plain element text; each name must match its element exactly, case
/// included.
/// </summary>
public class EspejoXML
{
	private const string PATH = "Config/Normativa/Entidades/Banio/Espejo";
	
	public float anchoMin;
	public float altoMin;
	public float anguloInclinacionMax;
	public float alturaMaxBordeInferior;
	
	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Espejo");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("AnchoMin")) {
					anchoMin = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("AltoMin")) {
					altoMin = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("AnguloInclinacionMax")) {
					anguloInclinacionMax = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("AlturaMaxBordeInferior")) {
					alturaMaxBordeInferior = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				}
			}
		}
	}
}

/// <summary>
/// Toilet limits come from three elements: PlanoAsiento and EspacioLibre carry attributes, and
/// BarrasAyuda nests further elements.
/// </summary>
public class InodoroXML
{
	private const string PATH = "Config/Normativa/Entidades/Banio/Inodoro";
	
	public float planoAsientoMin;
	public float planoAsientoMax;
	public float espacioLibreLadoMin;
	public int barrasCantidad;
	public int barrasAbatibles;
	public float distanciaBarraInodoroMin;
	public float distanciaBarraInodoroMax;
	public float alturaBarraMin;
	public float alturaBarraMax;
	
	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Inodoro");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("PlanoAsiento")) {
					procesaPlanoAsiento(item);
				} else if (item.Name.Equals ("EspacioLibre")) {
					procesaEspacioLibre(item);
				} else if (item.Name.Equals ("BarrasAyuda")) {
					procesaBarrasAyuda(item);
				}
			}
		}
	}

	/// <summary>
	/// Walks child elements, not attributes: Cantidad and Abatibles are integer text, while
	/// DistanciaInodoro and Altura each carry a min/max attribute pair.
	/// </summary>
	private void procesaBarrasAyuda (XmlNode barrasAyuda)
	{
		foreach (XmlNode item in barrasAyuda) {
			if (item.Name.Equals ("Cantidad")) {
				barrasCantidad = int.Parse (item.InnerText);
			} else if (item.Name.Equals ("Abatibles")) {
				barrasAbatibles = int.Parse (item.InnerText);
			} else if (item.Name.Equals ("DistanciaInodoro")) {
				procesaDistanciaInodoro (item);
			} else if (item.Name.Equals ("Altura")) {
				procesaAltura (item);
			}
		}
	}

	private void procesaAltura (XmlNode item)
	{
		foreach (XmlAttribute attr in item.Attributes) {
			if (attr.Name.Equals ("min")) {
				alturaBarraMin = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			} else if (attr.Name.Equals ("max")) {
				alturaBarraMax = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}

	private void procesaDistanciaInodoro (XmlNode item)
	{
		foreach (XmlAttribute attr in item.Attributes) {
			if (attr.Name.Equals ("min")) {
				distanciaBarraInodoroMin = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			} else if (attr.Name.Equals ("max")) {
				distanciaBarraInodoroMax = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}

	private void procesaEspacioLibre (XmlNode item)
	{
		foreach (XmlAttribute attr in item.Attributes) {
			if (attr.Name.Equals ("ladoMin")) {
				espacioLibreLadoMin = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}

	/// <summary>
	/// A missing min or max leaves the matching field at 0.
	/// </summary>
	private void procesaPlanoAsiento (XmlNode item)
	{
		foreach (XmlAttribute attr in item.Attributes) {
			if (attr.Name.Equals ("min")) {
				planoAsientoMin = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			} else if (attr.Name.Equals ("max")) {
				planoAsientoMax = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
}

/// <summary>
/// Both washbasin heights are plain element text under the Lavabo root.
/// </summary>
public class LavaboXML
{
	private const string PATH = "Config/Normativa/Entidades/Banio/Lavabo";
	
	public float alturaLibreInferior;
	public float alturaMaximaSuperior;
	
	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Lavabo");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("AlturaLibreInferior")) {
					alturaLibreInferior = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("AlturaMaximaSuperior")) {
					alturaMaximaSuperior = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				}
			}
		}
	}
}

/// <summary>
/// Reads only ProfundidadMin; any other child of Mesetas is ignored.
/// </summary>
public class MesetaXML
{
	private const string PATH = "Config/Normativa/Entidades/Mesetas";
	
	public float profundidadMin;
	
	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Mesetas");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("ProfundidadMin")) {
					profundidadMin = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				}
			}
		}
	}
}

/// <summary>
/// Each height element carries one attribute per profile: movilidadReducida fills the MR fields and
/// tallaBaja fills the TB fields.
/// </summary>
public class MobiliarioXML
{
	private const string PATH = "Config/Normativa/Entidades/Mobiliario";
	
	public float alturaMinMR;
	public float alturaMaxMR;
	public float alturaMinTB;
	public float alturaMaxTB;
	
	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Mobiliario");

		// AlturaMin and AlturaMax are handled by separate helpers with the same attribute names,
		// so swapping the element names swaps the minimums and maximums.
		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("AlturaMin")) {
					procesaAlturaMin (item);
				} else if (item.Name.Equals ("AlturaMax")) {
					procesaAlturaMax (item);
				}
			}
		}
	}

	private void procesaAlturaMax (XmlNode item)
	{
		foreach (XmlAttribute attr in item.Attributes) {
			if (attr.Name.Equals ("movilidadReducida")) {
				alturaMaxMR = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			} else if (attr.Name.Equals ("tallaBaja")) {
				alturaMaxTB = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}

	private void procesaAlturaMin (XmlNode item)
	{
		foreach (XmlAttribute attr in item.Attributes) {
			if (attr.Name.Equals ("movilidadReducida")) {
				alturaMinMR = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			} else if (attr.Name.Equals ("tallaBaja")) {
				alturaMinTB = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
}

/// <summary>
/// Width and length are element text; the turning diameter is an attribute of CambioSentido.
/// </summary>
public class PasilloXML
{
	private const string PATH = "Config/Normativa/Entidades/Pasillos";

	public float anchoMin;
	public float largoMax;
	public float cambioSentidoDiametroMin;

	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Pasillos");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("AnchoMin")) {
					anchoMin = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("LargoMax")) {
					largoMax = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("CambioSentido")) {
					cambioSentidoDiametroMin = procesaCambioSentido(item);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns 0 when the diametroMin attribute is absent, and that 0 overwrites any value set by
	/// an earlier CambioSentido element.
	/// </summary>
	private float procesaCambioSentido (XmlNode item)
	{
		float valor = 0;
		
		XmlAttributeCollection attrs = item.Attributes;
		foreach (XmlNode attr in attrs) {
			if (attr.Name.Equals ("diametroMin")) {
				valor = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
		
		return valor;
	}
}

/// <summary>
/// Three limits are element text; handle heights and clear diameter come from attributes of their
/// elements.
/// </summary>
public class PuertaXML
{
	private const string PATH = "Config/Normativa/Entidades/Puertas";
	
	public float anchoMin;
	public float altoMin;
	public float anguloMin;
	public float alturaPomoMin;
	public float alturaPomoMax;
	public float espacioLibreDiametro;
	
	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Puertas");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("AnchoMin")) {
					anchoMin = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("AltoMin")) {
					altoMin = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("AnguloMin")) {
					anguloMin = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("AlturaPomo")) {
					procesaAlturaPomo(item);
				} else if (item.Name.Equals ("EspacioLibre")) {
					procesaEspacioLibre(item);
				}
			}
		}
	}
	
	private void procesaEspacioLibre (XmlNode item)
	{
		XmlAttributeCollection attrs = item.Attributes;
		foreach (XmlNode attr in attrs) {
			if (attr.Name.Equals ("diametro")) {
				espacioLibreDiametro = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}

	private void procesaAlturaPomo (XmlNode pomoNode)
	{
		XmlAttributeCollection attrs = pomoNode.Attributes;
		foreach (XmlNode attr in attrs) {
			if (attr.Name.Equals ("min")) {
				alturaPomoMin = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			} else if (attr.Name.Equals ("max")) {
				alturaPomoMax = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
}

/// <summary>
/// The ramp limits mix element text (AnchoMin, LongitudMax), attributes (Obstaculos, Barandillas)
/// and a list of Pendiente elements.
/// </summary>
public class RampaXML
{
	private const string PATH = "Config/Normativa/Entidades/Rampas";
	
	public float anchoMin;
	public float longitudMax;
	public float alturaLibreObstaculos;
	public float barandillasPendiente;
	public float barandillasAlturaSalvada;
	
	/// <summary>
	/// Null until a Pendientes element is read; each entry comes from one Pendiente child, in
	/// document order.
	/// </summary>
	public Pendiente[] pendientes;
	
	/// <summary>
	/// One length range, taken from the min and max attributes, paired with the inclination given
	/// as the element's text.
	/// </summary>
	public class Pendiente
	{
		public float longMin;
		public float longMax;
		public float inclinacion;
	}
	
	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Rampas");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("AnchoMin")) {
					anchoMin = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("LongitudMax")) {
					longitudMax = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("Pendientes")) {
					pendientes = procesaPendientes(item);
				} else if (item.Name.Equals ("Obstaculos")) {
					alturaLibreObstaculos = procesaObstaculos(item);
				} else if (item.Name.Equals ("Barandillas")) {
					procesaBarandillas(item);
				}
			}
		}
	}
	
	private void procesaBarandillas (XmlNode item)
	{
		XmlAttributeCollection attrs = item.Attributes;
		foreach (XmlNode attr in attrs) {
			if (attr.Name.Equals ("pendiente")) {
				barandillasPendiente = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			} else if (attr.Name.Equals ("alturaSalvada")) {
				barandillasAlturaSalvada = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
	
	/// <summary>
	/// An empty Pendientes element gives an empty array, not null.
	/// </summary>
	private Pendiente[] procesaPendientes (XmlNode pendientesNode)
	{
		ArrayList arrayPendientes = new ArrayList ();
		
		foreach (XmlNode item in pendientesNode) {
			if (item.Name.Equals ("Pendiente")) {
				arrayPendientes.Add (procesaPendiente (item));
			}
		}
		
		// ToArray with a type builds a typed array, so the as cast yields the Pendiente[]
		// directly.
		return arrayPendientes.ToArray (typeof(Pendiente)) as Pendiente[];
	}
	
	private Pendiente procesaPendiente (XmlNode pendienteNode) {
		Pendiente pen = new Pendiente ();
		
		XmlAttributeCollection attrs = pendienteNode.Attributes;
		foreach (XmlNode attr in attrs) {
			if (attr.Name.Equals ("min")) {
				pen.longMin = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			} else if (attr.Name.Equals ("max")) {
				pen.longMax = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
		
		// InnerText is the element's whole text content, so it must be a number alone. For
		// example, min="3" max="6" with text 8 gives longMin 3, longMax 6 and inclinacion 8; an
		// element with no text throws FormatException.
		pen.inclinacion = float.Parse (pendienteNode.InnerText, CultureInfo.InvariantCulture);
		
		return pen;
	}
	
	/// <summary>
	/// Returns 0 when alturaLibre is absent, overwriting any earlier value.
	/// </summary>
	private float procesaObstaculos (XmlNode obstaculosNode)
	{
		float alturaLibre = 0;
		
		XmlAttributeCollection attrs = obstaculosNode.Attributes;
		foreach (XmlNode attr in attrs) {
			if (attr.Name.Equals ("alturaLibre")) {
				alturaLibre = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
		
		return alturaLibre;
	}
}

/// <summary>
/// Sign height limits come only from the min and max attributes of Altura.
/// </summary>
public class RotuloXML
{
	private const string PATH = "Config/Normativa/Entidades/Rotulos";
	
	public float alturaMin;
	public float alturaMax;
	
	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Rotulos");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("Altura")) {
					procesaAltura(item);
				}
			}
		}
	}
	
	private void procesaAltura (XmlNode item)
	{
		XmlAttributeCollection attrs = item.Attributes;
		foreach (XmlNode attr in attrs) {
			if (attr.Name.Equals ("min")) {
				alturaMin = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			} else if (attr.Name.Equals ("max")) {
				alturaMax = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
}

/// <summary>
/// Reads one maximum height from AlturaMax text under the Toallero root.
/// </summary>
public class ToalleroXML
{
	private const string PATH = "Config/Normativa/Entidades/Banio/Toallero";

	public float alturaMax;

	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Toallero");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("AlturaMax")) {
					alturaMax = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				}
			}
		}
	}
}

/// <summary>
/// The maximum lower clearance is element text, the clear space is given by attributes, and the
/// grab bar values are nested elements.
/// </summary>
public class UrinarioXML
{
	private const string PATH = "Config/Normativa/Entidades/Banio/Urinario";

	public float alturaLibreInferiorMaxima;
	public float espacioLibreAncho;
	public float espacioLibreLargo;
	public float asideroAlturaMin;
	public float asideroDistanciaEjeMax;
	public float asideroLargoMin;

	public void loadXML ()
	{
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (new MemoryStream (((TextAsset)Resources.Load (PATH)).bytes));
		XmlNodeList docNodes = xmlDoc.GetElementsByTagName ("Urinario");

		foreach (XmlNode node in docNodes) {
			foreach (XmlNode item in node) {
				if (item.Name.Equals ("AlturaLibreInferiorMaxima")) {
					alturaLibreInferiorMaxima = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
				} else if (item.Name.Equals ("EspacioLibre")) {
					procesaEspacioLibre (item);
				} else if (item.Name.Equals ("Asidero")) {
					procesaAsidero (item);
				}
			}
		}
	}

	/// <summary>
	/// Unlike EspacioLibre, the grab bar values are text of child elements, so the XML must keep
	/// this mix of forms.
	/// </summary>
	private void procesaAsidero (XmlNode asidero)
	{
		foreach (XmlNode item in asidero) {
			if (item.Name.Equals ("AlturaMin")) {
				asideroAlturaMin = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
			} else if (item.Name.Equals ("DistanciaEjeMax")) {
				asideroDistanciaEjeMax = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
			} else if (item.Name.Equals ("LargoMin")) {
				asideroLargoMin = float.Parse (item.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}

	private void procesaEspacioLibre (XmlNode item)
	{
		// ancho and largo are read independently, and a missing one leaves its field at 0.
		foreach (XmlAttribute attr in item.Attributes) {
			if (attr.Name.Equals ("ancho")) {
				espacioLibreAncho = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			} else if (attr.Name.Equals ("largo")) {
				espacioLibreLargo = float.Parse (attr.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
}
