using UnityEngine;

[AddComponentMenu("")]
public class Espejo : Entidad
{
	
	/// <summary>
	/// Shared by every mirror; loaded only once.
	/// </summary>
	private static EspejoXML xml;
	

	public override void cargaNormativa ()
	{
		base.cargaNormativa ();

		if (xml == null) {
			xml = new EspejoXML();
            xml.loadXML();
		}
	}
	
	/**
	 * Obtiene el nombre de la entidad
	 */
	public override string getNombre ()
	{
		return "Espejo";
	}
	
	/**
	 * TRUE si la entidad presenta una ventana de Accesibilidad y False si no consta de ella
	 */
	public override bool tieneVentanaAccesibilidad ()
	{
		return true;
	}

	/**
	 * Dibuja una ventana con los datos relativos a la accesibilidad de la Entidad
     * 
     * ventanaSize es para centrar los labels y que no se desborden los textos
     * recibida como argumento. Incrementa en 15 para compensar el tamaño de las barras de scroll
	 */
	public override bool dibujaVentanaAccesibilidad (bool noScroll, ref Vector2 scroll, Rect ventanaSize)
	{
        base.dibujaVentanaAccesibilidad (noScroll, ref scroll, ventanaSize);
        // The panel must repeat checkAccesibilidad's thresholds and comparisons, or the labels
        // will disagree with the overall result.
        scroll = GUIBuilder.BeginScrollView (scroll);
		
		// TAMAÑO DEL ESPEJO
		
		//Calculamos las dimensiones de la caja
		Vector3 size = MeshUtil.getMeshSize(gameObject);		
		// Width is x and height is y in the mesh's own measurement, so this assumes the mirror
		// stands in the XY plane.
		float ancho = size.x;
		float alto = size.y;
		
		//Calculamos la inclinación del rectángulo con respecto a la vertical:
		float angulo = calculaAngulo();
		
		
		GUIBuilder.createAccesField("Ancho:", ancho, ancho >= xml.anchoMin, ventanaSize.width);
		GUIBuilder.createInfoField("(Ancho Mínimo " + MetricsUtil.getUnitValue(xml.anchoMin) + " " + MetricsUtil.getUnitName(xml.anchoMin) + ")", ventanaSize.width);
		GUIBuilder.createAccesField("Alto:", alto, alto >= xml.altoMin, ventanaSize.width);
		GUIBuilder.createInfoField("(Alto Mínimo " + MetricsUtil.getUnitValue(xml.altoMin) + " " + MetricsUtil.getUnitName(xml.altoMin) + ")", ventanaSize.width);
		// The limit applies to the absolute angle, so leaning either way counts the same.
		GUIBuilder.createAccesField("Ángulo:", angulo, Mathf.Abs(angulo) <= xml.anguloInclinacionMax, "°", ventanaSize.width);
		GUIBuilder.createInfoField("(Ángulo Máximo " + xml.anguloInclinacionMax + " °)", ventanaSize.width);
		
		// The lower edge height is only checked when the mirror is upright or has a negative tilt,
		// and only for these two profiles. A positive angle skips the check.
		if(angulo <= 0) {
			SimuldivUsuarios.PERFILES perfilUsuario = SimuldivPrefs.getPerfilUsuario();
			if(perfilUsuario == SimuldivUsuarios.PERFILES.Universal || perfilUsuario == SimuldivUsuarios.PERFILES.MovilidadReducida) {
				float alturaBordeInferior = EntidadUtil.calcularAlturaObjeto(gameObject, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Inferior);
				GUIBuilder.createAccesField("Altura del borde inferior:", alturaBordeInferior,
					                        alturaBordeInferior <= xml.alturaMaxBordeInferior, ventanaSize.width);
				GUIBuilder.createInfoField("(Altura máxima " + MetricsUtil.getUnit(xml.alturaMaxBordeInferior) + ")", ventanaSize.width);
			
			}
		}
		
        GUIBuilder.EndScrollView ();

        return true;
	}
	
	
	/**
	 * Comprueba la accesibilidad del objeto en base a las normativas
	 */
	public override Entidad.ACCESIBILIDAD checkAccesibilidad ()
	{
		base.checkAccesibilidad ();

		
		// TAMAÑO DEL ESPEJO
		
		//Calculamos las dimensiones de la caja
		Vector3 size = MeshUtil.getMeshSize(gameObject);		
		float ancho = size.x;
		float alto = size.y;
		
		//Calculamos la inclinación del rectángulo con respecto a la vertical:
		float angulo = calculaAngulo();
		
		if (ancho < xml.anchoMin) {
			return Entidad.ACCESIBILIDAD.Nula;
		}
		
		if (alto < xml.altoMin) {
			return Entidad.ACCESIBILIDAD.Nula;
		}
		
		// Ángulo (positivo hacia fuera)
		if (Mathf.Abs(angulo) > xml.anguloInclinacionMax) {
			return Entidad.ACCESIBILIDAD.Nula;
		}
		
		// Altura
		if(angulo <= 0) {
			SimuldivUsuarios.PERFILES perfilUsuario = SimuldivPrefs.getPerfilUsuario();
			if(perfilUsuario == SimuldivUsuarios.PERFILES.Universal || perfilUsuario == SimuldivUsuarios.PERFILES.MovilidadReducida) {
				float alturaBordeInferior = EntidadUtil.calcularAlturaObjeto(gameObject, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Inferior);
				// A lower edge exactly at the maximum height still passes.
				if (alturaBordeInferior > xml.alturaMaxBordeInferior) {
					return Entidad.ACCESIBILIDAD.Nula;
				}
			}
		}
		
		return Entidad.ACCESIBILIDAD.Total;
	}
	
	/// <summary>
	/// The result is the angle between world up and the mirror's up, from 0 to 180, with its sign
	/// taken from the cross product along the mirror's own X axis, the one it leans about as it
	/// stands in its XY plane: leaning 10° one way or the other gives +10 or -10.
	/// </summary>
	private float calculaAngulo() {
		// Calcula el ángulo de inclinación del espejo
		float angulo = Vector3.Angle (Vector3.up, transform.up);
		// Si el producto vectorial sobre el eje X del espejo es negativo, el ángulo es negativo
		if (Vector3.Dot (Vector3.Cross (Vector3.up, transform.up), transform.right) < 0) {
			angulo = -angulo;
		}
		return angulo;
	}
}
