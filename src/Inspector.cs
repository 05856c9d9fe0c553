/*
 * Every 0.25 s a coroutine started in Start sweeps a sphere forward, from the first-person camera
 * when that camera object exists and is active and from this object otherwise. It picks the
 * nearest qualifying entity and hands it, or null, to the HUD. The same loop casts a ray upward
 * from posSuelo to report any overhead obstacle. Update reads keys each frame against the entity
 * the loop stored last: it runs that entity's action or opens the accessibility window. The XML
 * settings are static and loaded once, by the first instance to start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


[AddComponentMenu("")]
public class Inspector : MonoBehaviour {

    /// <summary>
    /// Seconds between two inspection passes; the HUD therefore lags the view by up to this long.
    /// </summary>
    private const float TIEMPO_UPDATES = 0.25f;
    /// <summary>
    /// Sphere radius for the first-person cast, much narrower than the third-person one below.
    /// </summary>
    private const float SIZE_SPHERE_CAMARA = 0.025f;
    private const float SIZE_SPHERE_ENTIDAD = 0.5f;
    /// <summary>
    /// Length of the upward ray; assigned from the XML settings in Start.
    /// </summary>
    private static float DISTANCIA_ALTURA;
    /// <summary>
    /// Upward hits at or below this distance are reported as no obstacle.
    /// </summary>
    private static float DISTANCIA_IRRELEVANTE = 1f;
    /// <summary>
    /// Shared by all instances, so the XML is read only once.
    /// </summary>
    private static EntidadXML generalXML;

    /// <summary>
    /// Origin of the upward ray; falls back to this object's transform when unassigned.
    /// </summary>
    public Transform posSuelo;
    /// <summary>
    /// Length of both forward sphere casts.
    /// </summary>
    public float distanciaInspeccion = 1.25f;

    private Transform thisTransform;
    private Entidad entidadInspeccionada;
    private GameObject camara;

    private VentanaAccesibilidadSimulacion ventanaAccesibilidad;

    IEnumerator Start() {

        if (generalXML == null) {
            generalXML = new EntidadXML();
            generalXML.loadXML();
            DISTANCIA_ALTURA = generalXML.alturaLibreObstaculos;
        }

        thisTransform = transform;
        if (posSuelo == null) {
            posSuelo = thisTransform;
        }

        // Null when no object has that tag, and then every pass uses the third-person cast.
        camara = GameObject.FindGameObjectWithTag(CameraManager.getCameraTag(CameraManager.CameraViews.FIRST));

        GameObject objetoGUI = GameObject.FindGameObjectWithTag("GUI");
        if (objetoGUI != null)
        {
            ventanaAccesibilidad = objetoGUI.GetComponent<VentanaAccesibilidadSimulacion>();
        }

        // Runs until the object is destroyed or deactivated; each pass overwrites
        // entidadInspeccionada, which Update reads.
        while (true) {
            InspeccionaEntidad();
            yield return new WaitForSeconds(TIEMPO_UPDATES);
        }
    }

    private void InspeccionaEntidad()
    {
        // activeSelf looks only at the camera object's own flag, not at its parents.
        if (camara != null && camara.activeSelf)
        {
            entidadInspeccionada = rayCastPrimeraPersona();
        }
        else
        {
            entidadInspeccionada = rayCastTerceraPersona();
        }

        // Null is also passed, so the HUD drops the previous entity when nothing qualifies.
        HUD.setEntidadInspeccionada(entidadInspeccionada);
        comprobarObstaculosAltura();
    }

    void Update() {

        // Checked first: when an action runs in a frame, the accessibility key is not looked at in
        // that frame.
        if (ControlsManager.isUserControlEnabled() && cInput.GetKeyDown("EjecutarAccion")
            && entidadInspeccionada is EntidadAccionable && ((EntidadAccionable)entidadInspeccionada).isAccionable())
        {
            ((EntidadAccionable)entidadInspeccionada).ejecutarAccion();
        }
        else if (ventanaAccesibilidad != null && cInput.GetKeyDown("ComprobarAccesiblidad"))
        {
            // With nothing inspected the window is hidden; without a window (no object tagged GUI)
            // the key does nothing.
            if (entidadInspeccionada == null)
            {
                ventanaAccesibilidad.mostrarVentanaAccesibilidad(false, null);
            }
            else if (entidadInspeccionada.tieneVentanaAccesibilidad()) {
                ventanaAccesibilidad.mostrarVentanaAccesibilidad(true, entidadInspeccionada);
            }
        }

    }

    private void comprobarObstaculosAltura() {
        RaycastHit hit;
        // Casts against every layer except the player's.
        int layerMask = 1 << SimuldivLayers.PLAYER;
        layerMask = ~layerMask;

        if (Physics.Raycast(posSuelo.position, Vector3.up, out hit, DISTANCIA_ALTURA, layerMask)) {
            // With DISTANCIA_IRRELEVANTE at 1, a hit at 0.8 clears the HUD and a hit at 1.6
            // reports that object at 1.6.
            if (hit.distance > DISTANCIA_IRRELEVANTE) {
                HUD.setObstaculoAltura(hit.collider.gameObject, hit.distance);
            }
            else {
                HUD.setObstaculoAltura(null, 0);
            }
        }
        else {
            HUD.setObstaculoAltura(null, 0);
        }
    }

    /// <summary>
    /// Returns the nearest hit entity that is not Ficticia, Zona, Suelo or EspacioLibre. Colliders
    /// without any entity still block it when they are nearer. For example, a plain wall at 0.6 and
    /// an entity at 0.9 give null. Hits of the excluded kinds neither qualify nor block.
    /// </summary>
    private Entidad rayCastTerceraPersona() {

        Entidad res = null;

        RaycastHit[] hits = Physics.SphereCastAll(thisTransform.position, SIZE_SPHERE_ENTIDAD, thisTransform.forward, distanciaInspeccion);

        Entidad actual;
        float distanciaEntidadMasCercana = float.MaxValue;
        float distanciaEntidadSimulacionMasCercana = float.MaxValue;

        foreach (RaycastHit hit in hits){
            // A null result means the collider has no entity, and only its distance is tracked, as
            // a blocker.
            actual = EntidadUtil.buscaEntidad(hit.collider.transform.gameObject);
            if (actual == null) {
				if (hit.distance < distanciaEntidadSimulacionMasCercana) {
					distanciaEntidadSimulacionMasCercana = hit.distance;
				}
            }
            else if (!(actual is Ficticia) && !(actual is Zona) && !(actual is Suelo) && !(actual is EspacioLibre) && hit.distance < distanciaEntidadMasCercana) {
				distanciaEntidadMasCercana = hit.distance;
				res = actual;
            }
        }

		// The comparison is strict, so a blocker at exactly the entity's distance keeps the
		// entity.
		if(distanciaEntidadSimulacionMasCercana < distanciaEntidadMasCercana) {
			res = null;
		}

        return res;
    }

    /// <summary>
    /// Same selection as the third-person cast, but swept from the camera with the small radius;
    /// the caller checks beforehand that camara is set.
    /// </summary>
    private Entidad rayCastPrimeraPersona()
    {
        Entidad res = null;

        RaycastHit[] hits = Physics.SphereCastAll(camara.transform.position, SIZE_SPHERE_CAMARA, camara.transform.forward, distanciaInspeccion);

        Entidad actual;
		
        float distanciaEntidadMasCercana = float.MaxValue;
		float distanciaEntidadSimulacionMasCercana = float.MaxValue;
		
        foreach (RaycastHit hit in hits)
        {
            actual = EntidadUtil.buscaEntidad(hit.collider.transform.gameObject);
            if (actual == null) {
				if (hit.distance < distanciaEntidadSimulacionMasCercana) {
					distanciaEntidadSimulacionMasCercana = hit.distance;
				}
            }
            else if (!(actual is Ficticia) && !(actual is Zona) && !(actual is Suelo) && !(actual is EspacioLibre) && hit.distance < distanciaEntidadMasCercana) {
				distanciaEntidadMasCercana = hit.distance;
				res = actual;
            }
        }
		
		if(distanciaEntidadSimulacionMasCercana < distanciaEntidadMasCercana) {
			res = null;
		}

        return res;
    }
}
