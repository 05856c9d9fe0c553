/*
 * Sash window that raises or lowers its leaf along its own y axis, following the same steps as the
 * sliding window. Start records the leaf, its height scaled by cantidadApertura and its closed
 * position. doEjecutandoAccion moves the leaf each frame until the summed distance reaches that
 * height, then snaps it to the end point.
 */
using UnityEngine;

[AddComponentMenu("")]
public class VentanaGuillotina : VentanaAbstracta
{
    private float altoHoja;
    private float accumTrans;
    private Transform hojaTrans;
    private Vector3 hojaOriginalPos;

    public VentanaGuillotina()
    {

    }

    private static Vector3 FUERZA = new Vector3(0, 1, 0);

    override public string getNombre()
    {
        return "Ventana de Guillotina";
    }

    public override void Start()
    {
        // As the sliding window: set up at the first Start, from the leaf's closed pose.
        if (hojaTrans == null || !abierta)
        {
            base.Start();
            if (hoja == null)
            {
                MeshRenderer biggerMesh = MeshUtil.getBiggestMesh(gameObject);
                if (biggerMesh != null)
                {
                    hoja = biggerMesh.gameObject;
                }
            }
            MeshRenderer hojaRenderer = MeshUtil.getBiggestMesh(hoja);
            Vector3 hojaSize = MeshUtil.getMeshSize(hojaRenderer.gameObject);
            altoHoja = hojaSize.y;
            // For example, a leaf 1.0 high at 30 gives 0.3 of travel.
            altoHoja = altoHoja * cantidadApertura / 100;
            hojaTrans = hoja.transform;
            hojaOriginalPos = hojaTrans.localPosition;
        }
    }

    override public void ejecutarAccion()
    {
        base.ejecutarAccion();
        if (!ejecutandoAccion)
        {
            accumTrans = 0f;
        }
    }

    protected override void doEjecutandoAccion()
    {
        // With invertirSentido set, the leaf opens downward instead of upward in its own space.
        int sentido = invertirSentido ? -1 : 1;
        Vector3 trans;
        if (abierta)
        {
            trans = sentido * FUERZA * TimeManager.deltaTime;
            hojaTrans.Translate(trans);

        }
        else
        {
            trans = -1 * sentido * FUERZA * TimeManager.deltaTime;
            hojaTrans.Translate(trans);
        }
        accumTrans += Mathf.Abs(trans.y);
       
        if (accumTrans >= altoHoja)
        {
            //PUNTO DE PARADA
            Vector3 localPos = hojaTrans.localPosition;
            if (abierta)
            {
                // The open end is the closed position plus the travel; closing returns exactly to
                // the stored position, so errors from frame steps do not build up over repeated
                // cycles.
                localPos.y = hojaOriginalPos.y + altoHoja * sentido;
            }
            else
            {
                localPos.y = hojaOriginalPos.y;
            }
            hojaTrans.localPosition = localPos;
            
            ejecutandoAccion = false;
            accumTrans = 0f;
        }
    }
}
