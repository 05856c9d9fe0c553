/*
 * Sign entity that checks its height above the floor against limits from RotuloXML, unless
 * ignorarAltura is set. In that case it is named a pictogram and always passes. The limits are
 * loaded once, through cargaNormativa, into a static field shared by all instances.
 */
using UnityEngine;

[AddComponentMenu("")]
public class Rotulo : Entidad
{
    /// <summary>
    /// Shared by every sign and loaded only while still null; the window and the check read it
    /// without loading it, so cargaNormativa must have run first.
    /// </summary>
    private static RotuloXML xml;
    public Texture2D imagen;
    public GameObject objetoImagen;
    public bool ignorarAltura;

	
	public Rotulo()
	{
	
	}

    override public void cargaNormativa()
    {
        base.cargaNormativa();
        if (xml == null)
        {
            xml = new RotuloXML();
            xml.loadXML();
        }
    }
	
	override public string getNombre()
	{
        if (ignorarAltura)
        {
            return "Pictograma";
        }
        return "Rótulo";
	}
	
	override public bool tieneVentanaAccesibilidad ()
	{
		return true;
	}
	
	override public bool dibujaVentanaAccesibilidad (bool noScroll, ref Vector2 scroll, Rect ventanaSize)
	{
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        if (!ignorarAltura)
        {
            float altura = EntidadUtil.calcularAlturaObjeto(gameObject, typeof(Suelo));
            // Both bounds are inclusive: with limits of 1.4 and 1.7, a height of 1.7 passes and
            // 1.71 fails.
            GUIBuilder.createAccesField("Altura:", altura, altura >= xml.alturaMin && altura <= xml.alturaMax, ventanaSize.width);
            GUIBuilder.createInfoField("(Altura mínima " + MetricsUtil.getUnit(xml.alturaMin) + ", máxima " + MetricsUtil.getUnit(xml.alturaMax) + ")",
                ventanaSize.width);
        }
		return true;
	}
	
	override public Entidad.ACCESIBILIDAD checkAccesibilidad ()
	{
        // The base result is not used; only the height decides the outcome.
        base.checkAccesibilidad();
        if (!ignorarAltura)
        {
            float altura = EntidadUtil.calcularAlturaObjeto(gameObject, typeof(Suelo));
            if (altura < xml.alturaMin || altura > xml.alturaMax)
            {
                return ACCESIBILIDAD.Nula;
            }
        }
        return ACCESIBILIDAD.Total;
	}
	
}
