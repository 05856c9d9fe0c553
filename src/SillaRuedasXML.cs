/*
 * Fills min/max limits for the manual chair from its own XML text resource, reading SillaRuedas
 * elements the same way SillaRuedasElectricaXML reads its powered-chair file. Each known child
 * element (Ancho, Largo, Alto, Peso, DiametroRuedas) goes to a procesa method that copies its min
 * and max attributes into the matching pair of fields. Names are compared exactly, so case
 * differences are skipped. Fields with no attribute keep their previous values, 0 on a new object.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Globalization;

public class SillaRuedasXML {
	
	public float anchoMin, anchoMax;
	public float largoMin, largoMax;
	public float altoMin, altoMax;
	public float pesoMin, pesoMax;
	public float diametroMin, diametroMax;
	
	private const string PATH = "Config/Normativa/SillaRuedas";
	
	public void loadXML(){
		XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
		// External DTDs and entities are not resolved while loading.
		xmlDoc.XmlResolver = null;
		// If the resource is missing or is not a TextAsset, the cast gives null and .bytes throws
		// before any field is set.
		xmlDoc.Load(new MemoryStream((Resources.Load(PATH) as TextAsset).bytes));
		XmlNodeList nodes = xmlDoc.GetElementsByTagName("SillaRuedas");
		foreach(XmlNode levelsNode in nodes){
			// Child text or comment nodes match none of the names and are skipped.
			foreach(XmlNode item in levelsNode){
				if(item.Name == "Ancho"){
					procesaAncho(item);
				}else if(item.Name == "Largo"){
					procesaLargo(item);
				}else if(item.Name == "Alto"){
					procesaAlto(item);
				}else if(item.Name == "Peso"){
					procesaPeso(item);
				}else if(item.Name == "DiametroRuedas"){
					procesaDiametroRuedas(item);
				}
			}
		}
	}
	
	private void procesaDiametroRuedas(XmlNode node){
		foreach(XmlNode atributo in node.Attributes){
			if(atributo.Name == "min"){
				// Culture-invariant parse. Malformed text throws and stops the rest of the load.
				diametroMin = float.Parse(atributo.InnerText, CultureInfo.InvariantCulture);
			}else if(atributo.Name == "max"){
				diametroMax = float.Parse(atributo.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
	
	private void procesaPeso(XmlNode node){
		foreach(XmlNode atributo in node.Attributes){
			if(atributo.Name == "min"){
				pesoMin = float.Parse(atributo.InnerText, CultureInfo.InvariantCulture);
			}else if(atributo.Name == "max"){
				pesoMax = float.Parse(atributo.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
	
	private void procesaAlto(XmlNode node){
		foreach(XmlNode atributo in node.Attributes){
			// Later attributes or elements with the same name overwrite earlier values.
			if(atributo.Name == "min"){
				altoMin = float.Parse(atributo.InnerText, CultureInfo.InvariantCulture);
			}else if(atributo.Name == "max"){
				altoMax = float.Parse(atributo.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
	
	private void procesaLargo(XmlNode node){
		foreach(XmlNode atributo in node.Attributes){
			if(atributo.Name == "min"){
				largoMin = float.Parse(atributo.InnerText, CultureInfo.InvariantCulture);
			}else if(atributo.Name == "max"){
				largoMax = float.Parse(atributo.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
	
	private void procesaAncho(XmlNode node){
		foreach(XmlNode atributo in node.Attributes){
			if(atributo.Name == "min"){
				anchoMin = float.Parse(atributo.InnerText, CultureInfo.InvariantCulture);
			}else if(atributo.Name == "max"){
				anchoMax = float.Parse(atributo.InnerText, CultureInfo.InvariantCulture);
			}
		}
	}
}
