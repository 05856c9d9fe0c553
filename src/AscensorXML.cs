/*
 * Reads lift accessibility limits from an XML text asset into public fields that other code
 * compares against. loadXML loads the asset from Resources, finds every Ascensores element and
 * handles each child by its element name. Plain values are parsed directly. Pasamanos, Botones,
 * ZonaEmbarque and IndicadorPlanta go to helper methods that read attributes or nested elements.
 * Those helpers either write fields themselves or return a value or struct that loadXML stores. A
 * field whose element is absent from the file keeps its previous value.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

public class AscensorXML
{
    #region Constantes

    /// <summary>
    /// Resource path relative to a Resources folder and without a file extension, as Resources.Load
    /// expects.
    /// </summary>
    private const string PATH = "Config/Normativa/Entidades/Ascensores";

    #endregion

    #region Datos

    /// <summary>
    /// Set only by loadXML; on a fresh instance with no matching element these stay 0 or false.
    /// </summary>
    public float anchoMin;
    public float profundidadMin;
    public float pasamanosAlturaMin;
    public float pasamanosAlturaMax;
    public float diametroZonaEmbarque;
    public bool intercomunicador;

    /// <summary>
    /// Filled as a whole by procesaBotones; because it is a struct, each load replaces every
    /// member, and a missing child element leaves its member at 0 or false.
    /// </summary>
    public struct Botones 
    {
        public float alturaMin;
        public float alturaMax;
        public float separacionEsquinas;
        public float diametro;
        public bool braille;
        public bool colores;
    }

    /// <summary>
    /// Built by procesaIndicadorPlanta from the Ancho, Alto and Altura child elements.
    /// </summary>
    public struct IndicadorPlanta
    {
        public float ancho;
        public float alto;
        public float altura;
    }


    public Botones botones;
    public IndicadorPlanta indicadorPlanta;
    #endregion

    #region Métodos

    public AscensorXML()
    {
    }

    public void loadXML()
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external references such as DTDs or external entities are not fetched
        // while loading.
        xmlDoc.XmlResolver = null;

        // If the asset is missing or is not a TextAsset, the cast or the bytes access throws, so
        // loadXML fails before any field is set.
        xmlDoc.Load(new MemoryStream(((TextAsset)Resources.Load(PATH)).bytes));
        // Matches Ascensores elements at any depth; with several, each is processed in document
        // order and later values overwrite earlier ones.
        XmlNodeList Ascensores = xmlDoc.GetElementsByTagName("Ascensores");
        foreach (XmlNode node in Ascensores)
        {
            // ChildNodes also yields text and comment nodes, whose names such as #comment match no
            // branch and are skipped; names compare case-sensitively.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.Name == "AnchoMin")
                {
                    // The invariant culture makes "0.9" parse as 0.9 whatever the device locale;
                    // text that is not a number throws FormatException.
                    anchoMin = float.Parse(item.InnerText, CultureInfo.InvariantCulture);
                }
                else if (item.Name == "ProfundidadMin")
                {
                    profundidadMin = float.Parse(item.InnerText, CultureInfo.InvariantCulture);
                }
                else if (item.Name == "Pasamanos")
                {
                    procesaPasamanos(item);
                }
                else if (item.Name == "Intercomunicador")
                {
                    // bool.Parse accepts True or False in any letter case; any other text throws.
                    intercomunicador = bool.Parse(item.InnerText);
                }
                else if (item.Name == "Botones")
                {
                    botones = procesaBotones(item);
                }
                else if (item.Name == "ZonaEmbarque")
                {
                    diametroZonaEmbarque = procesaZonaEmbarque(item);
                }
                else if (item.Name == "IndicadorPlanta")
                {
                    indicadorPlanta = procesaIndicadorPlanta(item);
                    
                }

            }
        }
    }

    private IndicadorPlanta procesaIndicadorPlanta(XmlNode indicadorPlanta)
    {
        IndicadorPlanta result;
        result = new IndicadorPlanta();
        // Enumerating the node walks its child nodes; a child that is absent leaves its member at
        // 0.
        foreach (XmlNode item in indicadorPlanta)
        {
            if (item.Name == "Ancho")
            {
                result.ancho = float.Parse(item.InnerText, CultureInfo.InvariantCulture);
            }
            else if (item.Name == "Alto")
            {
                result.alto = float.Parse(item.InnerText, CultureInfo.InvariantCulture);
            }
            else if (item.Name == "Altura")
            {
                result.altura = float.Parse(item.InnerText, CultureInfo.InvariantCulture);
            }

        }
        return result;
    }

    private float procesaZonaEmbarque(XmlNode item)
    {
        float result = 0;
        // Only the diametro attribute counts; without it the result stays 0, so
        // diametroZonaEmbarque is reset to 0 rather than keeping an earlier value.
        foreach (XmlAttribute attribute in item.Attributes)
        {

            if (attribute.Name == "diametro")
            {
                result = float.Parse(attribute.InnerText, CultureInfo.InvariantCulture);
            }

        }
        return result;
    }

    private Botones procesaBotones(XmlNode botones)
    {
        Botones result;
        result = new Botones();
        foreach (XmlNode item in botones)
        {
            if (item.Name == "Altura")
            {
                // Passed by ref because Botones is a struct, so the heights land in the caller's
                // result; for example <Altura min="0.8" max="1.2"/> sets alturaMin to 0.8 and
                // alturaMax to 1.2.
                procesaAlturaBotones(item, ref result);
            }
            else if (item.Name == "SeparacionEsquinas")
            {
                result.separacionEsquinas = float.Parse(item.InnerText, CultureInfo.InvariantCulture);
            }
            else if (item.Name == "Braille")
            {
                result.braille = bool.Parse(item.InnerText);
            }
            else if (item.Name == "Colores")
            {
                result.colores = bool.Parse(item.InnerText);
            }
            else if (item.Name == "Diametro")
            {
                result.diametro = float.Parse(item.InnerText, CultureInfo.InvariantCulture);
            }
            
        }
        return result;
    }

    private void procesaAlturaBotones(XmlNode alturaBotones, ref Botones result)
    {
        foreach (XmlAttribute attribute in alturaBotones.Attributes)
        {

            if (attribute.Name == "min")
            {
                result.alturaMin = float.Parse(attribute.InnerText, CultureInfo.InvariantCulture);
            }
            else if (attribute.Name == "max")
            {
                result.alturaMax = float.Parse(attribute.InnerText, CultureInfo.InvariantCulture);
            }

        }

    }

    
    /// <summary>
    /// Writes both handrail fields directly instead of returning a value; an absent attribute
    /// leaves its field unchanged.
    /// </summary>
    private void procesaPasamanos(XmlNode item)
    {
        foreach (XmlAttribute attribute in item.Attributes)
        {
            
            if (attribute.Name == "min")
            {
                pasamanosAlturaMin = float.Parse(attribute.InnerText, CultureInfo.InvariantCulture);
            }
            else if (attribute.Name == "max")
            {
                pasamanosAlturaMax = float.Parse(attribute.InnerText, CultureInfo.InvariantCulture);
            }

        }
    }
    #endregion
}
