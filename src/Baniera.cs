/*
 * Grades a bathtub object for accessibility from three things: its mesh height compared with a rim
 * limit from configuration, the anti-slip floor flag, and, for the Universal and MovilidadReducida
 * profiles only, whether a transfer seat is assigned and whether it swivels. The limit lives in a
 * static BanieraXML that cargaNormativa loads once for all instances, so cargaNormativa must run
 * before either check reads xml. dibujaVentanaAccesibilidad shows the rules as labels, and
 * checkAccesibilidad folds them into one grade.
 */
using UnityEngine;

[AddComponentMenu ("")]
public class Baniera : Entidad
{
	/// <summary>
	/// Shared by every bathtub and null until the first cargaNormativa call, which loads it and
	/// leaves it in place for later instances.
	/// </summary>
	private static BanieraXML xml;
	
	public GameObject silla;
	public bool isSillaGiratoria;
	public bool isSueloAntideslizante;
	
	public override string getNombre ()
	{
		return "Bañera";
	}
	
	public override void cargaNormativa ()
	{
		base.cargaNormativa ();
		
		if (xml == null) {
			xml = new BanieraXML();
			xml.loadXML();
		}
	}
	
	public override bool tieneVentanaAccesibilidad ()
	{
		return true;
	}

	public override bool dibujaVentanaAccesibilidad (bool noScroll, ref Vector2 scroll, Rect ventanaSize)
	{
		base.dibujaVentanaAccesibilidad (noScroll, ref scroll, ventanaSize);
		
		Vector3 mSize = MeshUtil.getMeshSize(gameObject);
		// The mesh height on the Y axis is what is compared with the maximum rim height.
		float altura = mSize.y;
		GUIBuilder.createAccesField ("Altura Borde Superior:", altura, altura <= xml.bordeSuperior, ventanaSize.width);
		GUIBuilder.createInfoField ("(Altura Máxima " + MetricsUtil.getUnitValue(xml.bordeSuperior) + " " + MetricsUtil.getUnitName(xml.bordeSuperior) + ")", ventanaSize.width);
		
		SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario ();
		if (perfil == SimuldivUsuarios.PERFILES.Universal ||
			perfil == SimuldivUsuarios.PERFILES.MovilidadReducida) {

			// With no seat assigned, the swivel flag is not consulted, so only the missing-seat
			// label appears.
			if (silla == null) {
				GUIBuilder.createNoPassLabel ("La Bañera debe tener una silla de transferencia", ventanaSize.width);
			} else if (!isSillaGiratoria) {
				GUIBuilder.createSemiPassLabel ("Se recomienda que la silla sea giratoria para facilitar la transferencia", ventanaSize.width);
			} else {
				GUIBuilder.createPassLabel ("La silla es giratoria y facilitará las transferencias", ventanaSize.width);
			}
		}

		if (!isSueloAntideslizante) {
			GUIBuilder.createNoPassLabel ("El fondo debe ser antideslizante, para ello se puede colocar una alfombrilla fijada al fondo", ventanaSize.width);
		} else {
			GUIBuilder.createPassLabel ("El fondo dispone de una alfombrilla antideslizante", ventanaSize.width);
		}

		return true;
	}
	
	#region Accesibilidad

	/// <summary>
	/// Returns Nula as soon as the rim is above the limit, the floor is not anti-slip, or a seat is
	/// missing for the two profiles. It returns Parcial only when a seat exists but does not
	/// swivel, and Total otherwise.
	/// </summary>
	public override ACCESIBILIDAD checkAccesibilidad ()
	{
		base.checkAccesibilidad ();
		
		Vector3 mSize = MeshUtil.getMeshSize(gameObject);
		float altura = mSize.y;
		
		// A height equal to the limit passes, matching the <= used in the window.
		if (altura > xml.bordeSuperior) {
			return ACCESIBILIDAD.Nula;
		}
		
		if (!isSueloAntideslizante) {
			return ACCESIBILIDAD.Nula;
		}
		
		SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario ();
		// Other profiles skip the seat rules, so they can reach Total with no seat at all.
		if (perfil == SimuldivUsuarios.PERFILES.Universal ||
			perfil == SimuldivUsuarios.PERFILES.MovilidadReducida) {

			if (silla == null) {
				return ACCESIBILIDAD.Nula;
			} else if (!isSillaGiratoria) {
				return ACCESIBILIDAD.Parcial;
			}
		}

		return ACCESIBILIDAD.Total;
	}
	
	#endregion
}
