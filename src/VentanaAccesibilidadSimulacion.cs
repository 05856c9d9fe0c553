using UnityEngine;

/// <summary>
/// Ventana que muestra el panel de accesibilidad de la entidad inspeccionada durante la simulación.
/// Es un componente del GameObject con el tag "GUI"; el Inspector la muestra u oculta al pulsar la
/// tecla de comprobar accesibilidad.
/// </summary>
[AddComponentMenu("")]
public class VentanaAccesibilidadSimulacion : MonoBehaviour {

	/// <summary>Margen en píxeles entre la ventana y el borde de la pantalla.</summary>
	private const float MARGEN = 10f;

	/// <summary>Parte del ancho de la pantalla que ocupa la ventana.</summary>
	private const float PROPORCION_ANCHO = 0.4f;

	/// <summary>Indica si la ventana se está mostrando.</summary>
	private bool mostrar;

	/// <summary>Entidad cuyo panel de accesibilidad se muestra.</summary>
	private Entidad entidad;

	/// <summary>Posición del scroll del panel, que se conserva entre frames.</summary>
	private Vector2 scroll = Vector2.zero;

	/// <summary>
	/// Muestra u oculta la ventana de accesibilidad de una entidad.
	/// </summary>
	/// <param name="mostrar">True para mostrar la ventana, false para ocultarla</param>
	/// <param name="entidad">La entidad cuyo panel se muestra (puede ser null al ocultar)</param>
	public void mostrarVentanaAccesibilidad(bool mostrar, Entidad entidad) {
		// Al cambiar de entidad el panel vuelve a empezar desde arriba
		if (entidad != this.entidad) {
			scroll = Vector2.zero;
		}
		this.mostrar = mostrar && entidad != null;
		this.entidad = entidad;
	}

	/// <summary>
	/// Dibuja el panel de accesibilidad de la entidad mientras la ventana se muestra.
	/// </summary>
	void OnGUI() {
		// Una entidad destruida se compara igual a null y deja de mostrarse
		if (mostrar && entidad != null) {
			Rect ventana = new Rect(MARGEN, MARGEN,
			                        Screen.width * PROPORCION_ANCHO - 2 * MARGEN,
			                        Screen.height - 2 * MARGEN);
			entidad.dibujaVentanaAccesibilidad(false, ref scroll, ventana);
		}
	}
}
