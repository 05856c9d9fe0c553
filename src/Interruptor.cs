/*
 * A wall switch that adds an advisory text panel to the height report inherited from Mecanismo. As
 * an actionable entity, the action named Pulsar toggles its linked lights.
 */
using UnityEngine;

[AddComponentMenu("")]
public class Interruptor: Mecanismo, EntidadAccionable {
	
	// Ventana accesibilidad
	private const string TEXTO_INFO = "Es conveniente que los interruptores incorporen un piloto luminoso para localizarlos " +
		"fácilmente en la penumbra u oscuridad y que estén contrastados con el paramento o cuenten con el borde exterior contrastado.";

	// Luz(es) asociadas
	public Light [] lucesAsociadas;
	
	public string nombre = "Interruptor";
	
	public override string getNombre() {
		return nombre;
	}
	
	public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize){		
		base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);
		GUIBuilder.beginPanel();
		GUIBuilder.createLabel(TEXTO_INFO, ventanaSize.width);
		GUIBuilder.endPanel();
		
		return true;
	}
	
	public string getNombreAccion(){
		return "Pulsar";
	}
	
	// Envía la señal de encendido/apagado a las luces asociadas
	public void ejecutarAccion(){
		// Null entries are skipped. Each light is flipped on its own, so lights that start in
		// different states stay in different states.
		foreach (Light luz in lucesAsociadas) {
			if (luz != null){
				luz.enabled = !luz.enabled;
			}
		}
	}

	public bool isAccionable(){
		return true;
	}

	public void setAccionable(bool accionable){
		
	}
	
}
