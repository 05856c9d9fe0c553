/*
 * Reads the configured width, length, height, mass and wheel-diameter limits for the powered chair
 * from an XML text resource into public min/max fields. loadXML parses the resource, visits the
 * children of every SillaRuedasElectrica element and sends each known child to its procesa method,
 * which copies the min and max attributes. Unknown elements and attributes are ignored. A field
 * with no matching attribute keeps its previous value, which is 0 on a fresh object.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Globalization;

public class SillaRuedasElectricaXML {
	
	public float anchoMin, anchoMax;
	public float largoMin, largoMax;
	public float altoMin, altoMax;
	public float pesoMin, pesoMax;
	public float diametroMin, diametroMax;
	
	private const string PATH = "Config/Normativa/SillaRuedasElectrica";
	
	public void loadXML(){
		XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
		// With no resolver, external DTDs and entities are not fetched during Load.
		xmlDoc.XmlResolver = null;
		// A missing resource, or one that is not a TextAsset, makes the cast yield null, and the
		// .bytes access then throws.
		xmlDoc.Load(new MemoryStream((Resources.Load(PATH) as TextAsset).bytes));
		XmlNodeList nodes = xmlDoc.GetElementsByTagName("SillaRuedasElectrica");
		// If several matching elements exist, later ones overwrite values set by earlier ones.
		foreach(XmlNode levelsNode in nodes){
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
				// Invariant culture, so "0.5" parses the same whatever the machine's locale;
				// malformed text throws and stops the load.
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
