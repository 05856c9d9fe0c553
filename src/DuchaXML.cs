/*
 * Loads shower limits from an XML text asset into public fields. loadXML walks the children of
 * every Ducha element and sends each known child to a helper. DimensionesMin and
 * DimensionesMinAsistentes give width and length pairs from their ancho and largo attributes,
 * AlturaGrifo gives the tap height range and EspacioLibre the free side space. Each helper writes
 * its fields directly, so an absent attribute leaves its field as it was.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

public class DuchaXML {
    #region Constantes

    private const string PATH = "Config/Normativa/Entidades/Banio/Ducha";

    #endregion

    #region Datos

	/// <summary>
	/// Two size pairs; both helpers read the same attribute names, so only the parent element
	/// decides whether the plain pair or the Asistentes pair is set.
	/// </summary>
	public float anchoMin;
	public float largoMin;
	public float anchoMinAsistentes;
	public float largoMinAsistentes;
	public float alturaGrifoMin;
	public float alturaGrifoMax;
    public float espacioLibreLadoMin;

    #endregion

    #region Métodos

    public DuchaXML()
    {
    }

    public void loadXML()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        xmlDoc.Load(new MemoryStream(((TextAsset)Resources.Load(PATH)).bytes));
        XmlNodeList ducha = xmlDoc.GetElementsByTagName("Ducha");
        foreach (XmlNode node in ducha)
        {
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.Name == "DimensionesMin")
                {
                    procesaDimensionesMin(item);
                }
                else if(item.Name == "DimensionesMinAsistentes"){
                    procesaDimensionesMinAsistentes(item);
                }
                else if (item.Name == "AlturaGrifo")
                {
                    // The tap height range is inclusive of min and max attributes read as floats
                    // with the invariant culture's decimal point.
                    procesaAlturaGrifo(item);
                }
                else if (item.Name == "EspacioLibre")
                {
                    procesaEspacioLibre(item);
                }

            }
        }
    }

	/// <summary>
	/// For example &lt;DimensionesMin ancho="0.8" largo="1.2"/&gt; sets anchoMin to 0.8 and
	/// largoMin to 1.2; attribute order does not matter, since each attribute is matched by name.
	/// </summary>
	private void procesaDimensionesMin(XmlNode item)
	{
        XmlAttributeCollection attrs = item.Attributes;
        foreach (XmlNode attr in attrs)
        {

            if (attr.Name == "ancho")
            {
				anchoMin  = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
            }
            else if (attr.Name == "largo")
            {
				largoMin = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
            }
        }
	}
	
	private void procesaDimensionesMinAsistentes(XmlNode item)
	{ 
		XmlAttributeCollection attrs = item.Attributes;
        foreach (XmlNode attr in attrs)
        {

            if (attr.Name == "ancho")
            {
				anchoMinAsistentes  = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
            }
            else if (attr.Name == "largo")
            {
				largoMinAsistentes = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
            }
        }
	}

	private void procesaAlturaGrifo(XmlNode item)
	{ 
		XmlAttributeCollection attrs = item.Attributes;
        foreach (XmlNode attr in attrs)
        {

            if (attr.Name == "min")
            {
				alturaGrifoMin  = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
            }
            else if (attr.Name == "max")
            {
				alturaGrifoMax = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
            }
        }
	}

    /// <summary>
    /// Only ladoMin is read; any other attribute on EspacioLibre is ignored.
    /// </summary>
    private void procesaEspacioLibre(XmlNode item)
    {
        foreach (XmlAttribute attribute in item.Attributes)
        {

            if (attribute.Name == "ladoMin")
            {
                espacioLibreLadoMin = float.Parse(attribute.InnerText, CultureInfo.InvariantCulture);
            }
        }
    }
    
    #endregion
}
