/*
 * Base for openable windows: it keeps the open state and a moving flag, and each action toggles
 * the target state. Every frame, the subclass animates the leaf through doEjecutandoAccion until
 * the subclass itself clears the moving flag.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class VentanaAbstracta : Entidad, EntidadAccionable {

    /// <summary>
    /// Percentage of the leaf's size that the subclasses move it, so 50 gives half; nothing here
    /// clamps it to the constants below.
    /// </summary>
    public int cantidadApertura = CANTIDAD_APERTURA_MAX;  //Max 100
    public const int CANTIDAD_APERTURA_MIN = 0;
    public const int CANTIDAD_APERTURA_MAX = 100;

    /// <summary>
    /// Target state: it flips when an action starts, so during an opening animation it is already
    /// true and getNombreAccion already offers Cerrar.
    /// </summary>
    protected bool abierta;
    protected bool ejecutandoAccion;
    public Color color;
    public GameObject hoja;

    public bool invertirSentido;

    protected VentanaAbstracta(){
	
	}
	
	override public string getNombre()
	{
		return "Ventana";
	}

    override public void Update()
    {
        base.Update();
        actualizar();
    }

    protected void actualizar()
    {
        if (ejecutandoAccion)
        {
            doEjecutandoAccion();
        }
    }

    protected abstract void doEjecutandoAccion();

    private bool accionable = true;
    public string getNombreAccion()
    {
        if (abierta)
        {
            return "Cerrar";
        }
        return "Abrir";
    }
    public virtual void ejecutarAccion()
    {
        // Actions that arrive while the leaf is moving are ignored, so a motion always finishes
        // before the direction can change.
        if (!ejecutandoAccion)
        {
            abierta = !abierta;
            ejecutandoAccion = true;
        }
    }
    public bool isAccionable()
    {
        return accionable;
    }
    public void setAccionable(bool accionable){
        this.accionable = accionable;
    }

    override public bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    override public bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);
        GUIBuilder.beginPanel();
        GUIBuilder.createLabel("Conviene que las ventanas no sean pesadas, que sean de fácil apertura y a ser posible automatizadas, y que no invadan las áreas de circulación", ventanaSize.width);
        GUIBuilder.endPanel();
        return true;
    }
}
