/*
 * Loads general limits that apply across entities from an XML text asset: the obstacle-free height
 * and a universal height range. loadXML walks the children of every General element. Obstaculos
 * goes through procesaObstaculos, whose return value is stored, and AlturaUniversal goes through
 * procesaAlturaUniversal, which writes the min and max fields itself.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

public class EntidadXML {
    #region Constantes

    /// <summary>
    /// This path sits outside the Entidades folder used by the entity-specific loaders.
    /// </summary>
    private const string PATH = "Config/Normativa/General";

    #endregion

    #region Datos

    public float alturaLibreObstaculos;
    public float alturaUniversalMin;
    public float alturaUniversalMax;


    #endregion

    #region Métodos

    public EntidadXML()
    {
    }

    public void loadXML()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        xmlDoc.Load(new MemoryStream(((TextAsset)Resources.Load(PATH)).bytes));
        XmlNodeList general = xmlDoc.GetElementsByTagName("General");
        foreach (XmlNode node in general)
        {
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.Name == "Obstaculos")
                {
                    this.alturaLibreObstaculos = procesaObstaculos(item);
                }
                else if (item.Name == "AlturaUniversal")
                {
                    procesaAlturaUniversal(item);
                }


            }
        }
    }

    /// <summary>
    /// An absent min or max attribute leaves its field unchanged; the two values are stored as
    /// given, without being compared.
    /// </summary>
    private void procesaAlturaUniversal(XmlNode item)
    { 
        XmlAttributeCollection attrs = item.Attributes;
        foreach (XmlNode attr in attrs)
        {

            if (attr.Name == "min")
            {
                alturaUniversalMin  = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
            }
            else if (attr.Name == "max")
            {
                alturaUniversalMax = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
            }
        }
   }

    /// <summary>
    /// Lee la altura libre de obstáculos para cualquier objeto.
    /// </summary>
    /// <param name="obstaculosNode">El nodo XML que define la altura libre de obstáculos. Debe de llamarse Obstaculos</param>
    private float procesaObstaculos(XmlNode obstaculosNode)
    {
        // Stays 0 when alturaLibre is absent, so an Obstaculos element without that attribute
        // resets alturaLibreObstaculos to 0.
        float result = 0;
        XmlAttributeCollection attrs = obstaculosNode.Attributes;
        foreach (XmlNode attr in attrs)
        {
            
            if (attr.Name == "alturaLibre")
            {
                result = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
            }
        }
        return result;
    }

    #endregion
}
