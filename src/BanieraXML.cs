/*
 * Loads one bathtub value from an XML text asset: loadXML reads every Baniera element and parses
 * its BordeSuperior child into bordeSuperior using the invariant culture.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

public class BanieraXML {
    #region Constantes

    private const string PATH = "Config/Normativa/Entidades/Banio/Baniera";

    #endregion

    #region Datos

    public float bordeSuperior;

    

    #endregion

    #region Métodos

    public BanieraXML()
    {
    }

    public void loadXML()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        xmlDoc.Load(new MemoryStream(((TextAsset)Resources.Load(PATH)).bytes));
        XmlNodeList baniera = xmlDoc.GetElementsByTagName("Baniera");
        foreach (XmlNode node in baniera)
        {
            foreach (XmlNode item in node.ChildNodes)
            {
                // Only this child is read; if none is present, bordeSuperior keeps its previous
                // value, which is 0 on a fresh instance.
                if (item.Name == "BordeSuperior")
                {
                    bordeSuperior = float.Parse(item.InnerText, CultureInfo.InvariantCulture);
                }
            }
        }
    }
    #endregion
}
