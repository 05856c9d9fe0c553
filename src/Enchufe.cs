/*
 * Models a wall socket whose accessibility adds a child-protection rule to the height rule
 * inherited from Mecanismo. The window draws the inherited rows and then a pass or fail line for
 * the protection flag. checkAccesibilidad returns Nula for a failed height check, then for a
 * missing protection flag, and returns Total otherwise.
 */
using UnityEngine;

/// <summary>
/// Socket with a flag for child protection. The flag only counts for the Universal and Ninios
/// profiles.
/// </summary>
[AddComponentMenu("")]
public class Enchufe: Mecanismo {

	// Protección para niños
	public bool proteccion;
	
	public override string getNombre(){
		return "Enchufe";
	}

	public override bool tieneVentanaAccesibilidad(){
		return true;
	}

	public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize){
		base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

		SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
		if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.Ninios){
			if (!proteccion){
				GUIBuilder.createNoPassLabel("Es conveniente que el enchufe cuente con protección para niños", ventanaSize.width);
			}
			else{
				GUIBuilder.createPassLabel("El enchufe cuenta con protección para niños", ventanaSize.width);
			}
		}
		
		return true;
	}

	public override ACCESIBILIDAD checkAccesibilidad(){
		if (base.checkAccesibilidad() == ACCESIBILIDAD.Nula){
			return ACCESIBILIDAD.Nula;
		}
		
		SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
		// Profiles other than Universal and Ninios skip the flag entirely, so an unprotected
		// socket can still be Total for them.
		if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.Ninios){
			if (!proteccion){
				return ACCESIBILIDAD.Nula;
			}
		}
		return ACCESIBILIDAD.Total;
	}
}
