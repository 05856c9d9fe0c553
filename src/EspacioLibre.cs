using UnityEngine;


[ExecuteInEditMode]
[AddComponentMenu("")]
public class EspacioLibre : Entidad
{
	
	/// <summary>
	/// Zone id that Banio searches for; the two values must stay equal.
	/// </summary>
	private const int ID_ZONA = 1;

	private Ficticia ficticia;

    /// <summary>
    /// Shared by every free space; loaded once.
    /// </summary>
    private static EspacioLibreXML xml = null;


    public override void cargaNormativa ()
    {
        base.cargaNormativa();

        if (xml == null)
        {
            xml = new EspacioLibreXML ();
            xml.loadXML ();
        }
		
		// Captura la entidad fictícia si no está asociada
		if(ficticia == null) {
			ficticia = GetComponentInChildren<Ficticia>();
			
	        // Dimensiones
			if(ficticia != null) {
		        ficticia.checkAnchoMin = true;
		        // Width and depth both use diametro, so the checked area is a square that encloses
		        // a turning circle of that diameter.
		        ficticia.anchoMin = xml.diametro;
		        ficticia.checkProfundidadMin = true;
		        ficticia.profundidadMin = xml.diametro;
		
				// Obstáculos
				ficticia.checkObstaculos = true;
			}
		}
    }

    
    public override int getIdZona ()
    {
        return ID_ZONA;
    }

    public override bool isEspacioLibre ()
    {
        return true;
    }

    /**
     * Obtiene el nombre de la entidad
     */
    public override string getNombre ()
    {
        return "Espacio Libre del Baño";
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
     * 
     * Actualiza el valor recibido como parámetro con el valor actualizado del scroll
     */
    public override bool dibujaVentanaAccesibilidad (bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad (noScroll, ref scroll, ventanaSize);

		if(ficticia != null) {
			// Delegates to the child without opening its own scroll view and passes noScroll
			// through unchanged.
			ficticia.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);
		} else {
			GUIBuilder.createNoPassLabel("No está asociada la entidad fictícia del espacio libre", ventanaSize.width);
		}

        return true;
    }


    /**
     * Comprueba la accesibilidad del objeto en base a las normativas
     */
    public override Entidad.ACCESIBILIDAD checkAccesibilidad ()
    {
        base.checkAccesibilidad ();
		
        // Si no hay entidad ficticia, no es accesible
        if (ficticia == null)
        {
            return Entidad.ACCESIBILIDAD.Nula;
        }
		
        // The result is exactly the child's level, so a partial result is possible and Banio
        // treats it as failing.
        return ficticia.checkAccesibilidad ();
    }

}
