/*
 * Sliding window that moves its leaf along its own x axis when opened or closed. Start picks the
 * leaf, by default the largest mesh, and records its travel and its closed position. Each frame
 * while an action runs, doEjecutandoAccion translates the leaf, sums the distance moved and snaps
 * the leaf to an exact end point once the travel is covered.
 */
using UnityEngine;

[AddComponentMenu("")]
public class VentanaCorredera : VentanaAbstracta
{
    private float anchoHoja;
    private float accumTrans;
    private Transform hojaTrans;
    private Vector3 hojaOriginalPos;

	public VentanaCorredera()
	{
	
	}

    private static Vector3 FUERZA = new Vector3(1, 0, 0);

    override public string getNombre()
    {
        return "Ventana Corredera";
    }

    public override void Start()
    {
        // Measurement and the original position are taken at the first Start, where the leaf
        // still stands closed even if an action came first, and never again while open, so the
        // stop points are computed from the closed pose.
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
            anchoHoja = hojaSize.x;
            // The multiplication is done in float first, so nothing is truncated: a 1.2-wide leaf
            // at 50 gives 0.6 of travel.
            anchoHoja = anchoHoja * cantidadApertura / 100;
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
        int sentido = invertirSentido ? -1 : 1;
        Vector3 trans;
        if (abierta)
        {
            // Translate works in the leaf's own space, moving the one-unit FUERZA vector scaled by
            // TimeManager.deltaTime; sentido of -1 reverses the direction.
            trans = sentido  * FUERZA * TimeManager.deltaTime;
            hojaTrans.Translate(trans);
        }
        else
        {
            trans = -1 * sentido * FUERZA * TimeManager.deltaTime;
            hojaTrans.Translate(trans);
        }
        accumTrans += Mathf.Abs(trans.x);
       
        // For example, with a travel of 0.6 and steps of 0.25, the motion stops on the third frame
        // at 0.75, and the snap removes the 0.15 overshoot; a travel of 0 stops on the first
        // frame.
        if (accumTrans >= anchoHoja)
        {
            //PUNTO DE PARADA
            Vector3 localPos = hojaTrans.localPosition;
            if (abierta)
            {
                // This sets localPosition, which lines up with the travel axis when the leaf is
                // not rotated against its parent.
                localPos.x = hojaOriginalPos.x + anchoHoja * sentido;
            }
            else
            {
                localPos.x = hojaOriginalPos.x;
            }
            hojaTrans.localPosition = localPos;

            ejecutandoAccion = false;
            accumTrans = 0f;
        }
    }
}
