/*
 * Loads the bathroom's minimum interior diameter from an XML text asset. loadXML finds every Banio
 * element and hands each DimensionesInteriores child to procesaDimensionesInteriores, which reads
 * the diametroMin attribute and returns it.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

public class BanioXML {
    #region Constantes

    private const string PATH = "Config/Normativa/Entidades/Banio/Banio";

    #endregion

    #region Datos

	public float dimensionesInterioresDiametro;
	
    #endregion

    #region Métodos

    public BanioXML()
    {
    }

    public void loadXML()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        xmlDoc.Load(new MemoryStream(((TextAsset)Resources.Load(PATH)).bytes));
        XmlNodeList banio = xmlDoc.GetElementsByTagName("Banio");
        foreach (XmlNode node in banio)
        {
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.Name == "DimensionesInteriores")
                {
                    dimensionesInterioresDiametro = procesaDimensionesInteriores(item);
                }

            }
        }
    }

    /// <summary>
    /// Returns 0 when diametroMin is absent, so a DimensionesInteriores element without it resets
    /// the field to 0; when several elements carry the attribute, the last one wins.
    /// </summary>
    private float procesaDimensionesInteriores(XmlNode item)
    {
		float result = 0f;
        XmlAttributeCollection attrs = item.Attributes;
        foreach (XmlNode attr in attrs)
        {

            if (attr.Name == "diametroMin")
            {
                result = float.Parse(attr.InnerText, CultureInfo.InvariantCulture);
            }
            
        }
		return result;
    }
    
    #endregion
}
