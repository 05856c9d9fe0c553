using UnityEngine;

/// <summary>
/// Información en pantalla durante la simulación: el elemento inspeccionado, su acción cuando es
/// accionable y el obstáculo en altura que haya sobre el usuario. Es un componente del GameObject con
/// el tag "GUI"; el Inspector le comunica lo que encuentra.
/// </summary>
[AddComponentMenu("")]
public class HUD : MonoBehaviour {

	/// <summary>Entidad que está inspeccionando el usuario, null si no hay ninguna.</summary>
	private static Entidad entidadInspeccionada;

	/// <summary>Obstáculo en altura sobre el usuario, null si no hay ninguno.</summary>
	private static GameObject obstaculoAltura;

	/// <summary>Altura del obstáculo sobre el suelo.</summary>
	private static float alturaObstaculo;

	/// <summary>
	/// Cambia la entidad inspeccionada que se muestra.
	/// </summary>
	/// <param name="entidad">La entidad inspeccionada, null si no hay ninguna</param>
	public static void setEntidadInspeccionada(Entidad entidad) {
		entidadInspeccionada = entidad;
	}

	/// <summary>
	/// Cambia el obstáculo en altura que se muestra.
	/// </summary>
	/// <param name="obstaculo">El obstáculo, null si no hay ninguno</param>
	/// <param name="altura">La altura del obstáculo sobre el suelo</param>
	public static void setObstaculoAltura(GameObject obstaculo, float altura) {
		obstaculoAltura = obstaculo;
		alturaObstaculo = altura;
	}

	/// <summary>
	/// Muestra el nombre del elemento inspeccionado, su acción y el obstáculo en altura.
	/// </summary>
	void OnGUI() {
		if (entidadInspeccionada != null) {
			GUILayout.Label("Elemento: " + entidadInspeccionada.getNombre());

			// Solo se muestra la acción cuando se puede ejecutar
			EntidadAccionable accionable = entidadInspeccionada as EntidadAccionable;
			if (accionable != null && accionable.isAccionable()) {
				GUILayout.Label("Acción: " + accionable.getNombreAccion());
			}
		}

		if (obstaculoAltura != null) {
			// El obstáculo se nombra por su entidad cuando la tiene
			Entidad entidad = EntidadUtil.buscaEntidad(obstaculoAltura);
			string nombre = entidad != null ? entidad.getNombre() : obstaculoAltura.name;
			GUILayout.Label("Obstáculo en altura: " + nombre + " a " +
			                MetricsUtil.roundValue(MetricsUtil.getUnitValue(alturaObstaculo)) + " " +
			                MetricsUtil.getUnitName(alturaObstaculo));
		}
	}
}
