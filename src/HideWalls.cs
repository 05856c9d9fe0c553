using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script para ocultar objetos que esten entre el jugador y la cámara.
/// </summary>
public class HideWalls : MonoBehaviour {

	//El jugador
	public Transform player;
	//Camaara actual
	public Transform currentCamera;
    //layer de los objetos a ocultar
	public LayerMask layerMask;
    //radio en el que se van a esconeder los objetos
	public float radio = 0.3f;
	//objetos ocultos actuales
	
	private HashSet<Transform> hiddenObjects = new HashSet<Transform>();
    /// <summary>
    /// Refilled each frame with what the sweep hit. Anything in hiddenObjects but not here gets
    /// shown again.
    /// </summary>
    private HashSet<Transform> _hitsTransformSet = new HashSet<Transform>();

    //lista auxiliar para eliminar objetos ocultos.
    private List<Transform> _removeHidden = new List<Transform>();

    //determina si se ocultaran los objetos o no
    private bool autoHide = true;

    /// <summary>
    /// setea si se van a ocultar o no los objetos ocultos
    /// </summary>
    /// <param name="autoHide"></param>
    public void setAutoHide(bool autoHide)
    {
        // Turning auto-hide off re-enables every hidden renderer and forgets them, because Update
        // no longer runs the restore pass.
        if (this.autoHide != autoHide)
        {
            this.autoHide = autoHide;
            if (!autoHide)
            {
                foreach (Transform t in hiddenObjects)
                {
                    if (t != null && t.renderer != null)
                    {
                        t.renderer.enabled = true;
                    }
                }
                hiddenObjects.Clear();
            }
        }

    }
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update () {
        //comprobamos si estan activados los autohide
        if (autoHide)
        {
            //obtenemos la direccion y distancia entre el jugador y la camara
            Vector3 direction = player.position - currentCamera.position;
            // Only objects on layerMask within radio of the camera-to-player segment are hidden.
            float distance = direction.magnitude;
            //realizamos todos los castcast 
            RaycastHit[] hits = Physics.SphereCastAll(currentCamera.position, radio, direction, distance, layerMask);
            //limpiamos el hashset auxiliar
            _hitsTransformSet.Clear();
            //por cada uno de los objetos obtenidos
            for (int i = 0; i < hits.Length; i++)
            {

                // RaycastHit.transform is the rigidbody's transform when there is one. Only the
                // renderer on that transform is toggled, not its children's.
                Transform hitTransform = hits[i].transform;
                //añadimos al hashset que solo posee la referencia a los transforms de los objetos 
                _hitsTransformSet.Add(hitTransform);
                //miramos si en los objetos ocultos no esta y lo añadimos
                if (!hiddenObjects.Contains(hitTransform))
                {
                    // Renderers are disabled only on the first frame an object is hit; ones
                    // already hidden are left alone.
                    hiddenObjects.Add(hitTransform);
                    if (hitTransform.renderer != null)
                    {
                        hitTransform.renderer.enabled = false;
                    }
                }
            }
            //limpiamos el hashset auxiliar para eliminar los objetos
            _removeHidden.Clear();
            //por cada uno de los objetos ocultos
            foreach (Transform t in hiddenObjects)
            {
                //miramos si ya no estan en el hashset de las referencias de los objetos a ocultar
                if (!_hitsTransformSet.Contains(t))
                {
                    if (t != null && t.renderer != null)
                    {
                        t.renderer.enabled = true;
                    }
                    //como ya no se ocultan lo añadimos al hashset auxiliar
                    _removeHidden.Add(t);
                }
            }
            //eliminamos los objetos que no se van a ocultar
            foreach (Transform t in _removeHidden)
            {
                // Removal waits until after the loop because a HashSet cannot change while it is
                // enumerated.
                hiddenObjects.Remove(t);
            }
        }
	}
}
