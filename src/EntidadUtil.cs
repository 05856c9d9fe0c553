/*
 * Static helpers for scene objects that carry an Entidad component. They find the owning Entidad
 * up the transform hierarchy, draw accessibility wire boxes as gizmos, and measure vertical
 * offsets between objects from mesh points or downward raycasts. They also place one entity
 * against another's front, test parenthood, and toggle Inspector visibility of components.
 * buscaEntidad is the shared lookup: the raycast height measure and the Entidad overload of
 * isChild both map colliders or parents to their Entidad through it.
 */
using UnityEngine;
using System;

public static class EntidadUtil
{
    public enum ALTURA_OBJETO { Superior, Centro, Inferior}

    /// <summary>
    /// Checks the object itself first, then climbs parent by parent, so a child collider resolves
    /// to its nearest enclosing Entidad. Returns null for a null object or when no ancestor has
    /// one.
    /// </summary>
    public static Entidad buscaEntidad(GameObject gameObject)
    {
        Entidad entidad = null;

        if (gameObject != null)
        {
            entidad = gameObject.GetComponent<Entidad>();
            if (entidad == null && gameObject.transform.parent != null) entidad = buscaEntidad(gameObject.transform.parent.gameObject);
        }

        return entidad;
    }

    public static void dibujaCajaAccesibilidad(Entidad entidad)
    {
        // Gizmos only draw inside Unity's gizmo callbacks; nothing happens at all unless the
        // static highlight flag is set.
        if (Entidad.resaltarAccesibilidad)
        {
            Capa capa = entidad.GetComponentInParent<Capa>();
            // Entities inside a hidden Capa get no box.
            if (capa != null && capa.isOcultado()) return;
            Bounds bounds = new Bounds();

            if (entidad is Ficticia)
            {
                bounds = MeshUtil.calculateGlobalBounds(entidad.gameObject, true);
            }
            else
            {
                bounds = MeshUtil.calculateGlobalBounds(entidad.gameObject);
            }
            

            // A zero-size bounds draws nothing.
            if (bounds.size.sqrMagnitude > 0)
            {
                // Each of the three accessibility levels picks its own colour; any other value
                // leaves whatever Gizmos colour was set before.
                switch (entidad.checkAccesibilidad())
                {
                    case Entidad.ACCESIBILIDAD.Total: Gizmos.color = Entidad.COLOR_PASS; break;
                    case Entidad.ACCESIBILIDAD.Parcial: Gizmos.color = Entidad.COLOR_SEMI_PASS; break;
                    case Entidad.ACCESIBILIDAD.Nula: Gizmos.color = Entidad.COLOR_NO_PASS; break;
                }
                Gizmos.DrawWireCube(bounds.center, bounds.size);
            }
        }
    }

    /// <summary>
    /// Gives how far entidadSuperior sits above entidadInferior, comparing the same reference point
    /// on both: top, bottom, or centre for Centro. Example: tops at y 3 and 1 give 2. If either
    /// object is null the result is 0, and a negative result means the first object is lower.
    /// </summary>
    public static float calcularAlturaObjeto(GameObject entidadSuperior, GameObject entidadInferior, ALTURA_OBJETO altura)
    {
        float diferenciaAltura = 0;
        if (entidadSuperior != null && entidadInferior != null)
        {
            Vector3 puntoEntidadSuperior, puntoEntidadInferior;
            switch (altura)
            {
                case ALTURA_OBJETO.Superior: puntoEntidadSuperior = MeshUtil.getTop(entidadSuperior); puntoEntidadInferior = MeshUtil.getTop(entidadInferior);
                    break;
                case ALTURA_OBJETO.Inferior: puntoEntidadSuperior = MeshUtil.getBottom(entidadSuperior); puntoEntidadInferior = MeshUtil.getBottom(entidadInferior);
                    break;
                default: puntoEntidadSuperior = MeshUtil.getCenter(entidadSuperior); puntoEntidadInferior = MeshUtil.getCenter(entidadInferior);
                    break;
            }
            
            diferenciaAltura = puntoEntidadSuperior.y - puntoEntidadInferior.y;
        }
        return diferenciaAltura;
    }

    /// <summary>
    /// Starts from the raycast distance measured from the mesh centre, then shifts it by half the
    /// mesh height to refer to the bottom or top instead. Example: distance 2 and mesh height 1
    /// give 1.5 for Inferior, 2.5 for Superior and 2 for Centro.
    /// </summary>
    public static float calcularAlturaObjeto(GameObject entidadSuperior, Type entidadInferiorType, ALTURA_OBJETO alturaObjeto)
    {
        float altura = calcularAlturaObjeto(entidadSuperior, entidadInferiorType);
        Vector3 meshSize = MeshUtil.getMeshSize(entidadSuperior);
        switch (alturaObjeto)
        {
            case ALTURA_OBJETO.Inferior: altura -= meshSize.y / 2;
                break;
            case ALTURA_OBJETO.Superior: altura += meshSize.y / 2;
                break;
        }

        return altura;
    }

    public static float calcularAlturaObjeto(GameObject entidadSuperior, Type entidadInferiorType)
    {
        float height = 0;
        if (entidadSuperior != null)
        {
            MeshRenderer mr = MeshUtil.getBiggestMesh(entidadSuperior);
            if (mr != null)
            {
                Vector3 start = mr.bounds.center;
                // RaycastAll does not sort its hits, so the loop keeps the smallest distance among
                // hits whose owning Entidad is exactly of the requested type; subclasses do not
                // match.
                RaycastHit[] hits = Physics.RaycastAll(start, -Vector3.up);
                float minDistance = float.MaxValue;
                foreach (RaycastHit hit in hits)
                {
                    Entidad entidad = buscaEntidad(hit.collider.gameObject); 
                    if (entidad != null && entidad.GetType() == entidadInferiorType)
                    {
                        if (hit.distance < minDistance) minDistance = hit.distance;
                    }
                }
                // If no hit matched, this returns float.MaxValue. It returns 0 only for a null
                // object or when no MeshRenderer is found.
                height = minDistance;
            }
        }
        return height;
    }

    /// <summary>
    /// Centers the destination on the origin's front point, pulled back by half its depth along the
    /// origin's forward. It takes the origin's rotation, so its depth is its own z: size (1,2,0.1)
    /// with forward (0,0,1) pulls back (0,0,0.05).
    /// </summary>
    public static void posicionarEntidadDestino(Entidad entidadOrigen, Entidad entidadDestino)
    {
        // The rotation is copied first, so the origin's forward used below also describes the
        // destination's facing.
        entidadDestino.transform.rotation = entidadOrigen.transform.rotation;
        Vector3 posfinalBueno = MeshUtil.getFront(entidadOrigen.gameObject);

        Vector3 halfsizePuerta = MeshUtil.getMeshSize(entidadDestino.gameObject); 
        halfsizePuerta = entidadOrigen.transform.forward * halfsizePuerta.z;
        posfinalBueno -= halfsizePuerta / 2;

        TransformUtil.moveObjectCenter(entidadDestino.transform, posfinalBueno);
    }

    /// <summary>
    /// Walks up from the child's parent, resolving each ancestor to its Entidad, until it meets
    /// entidadPadre; an entity is never its own child. When an ancestor resolves to null, the
    /// recursive call's null check ends the walk with false.
    /// </summary>
    public static bool isChild(Entidad entidadHija, Entidad entidadPadre)
    {
        bool isChild_ = false;

        if (entidadPadre != null && entidadHija != null)
        {
            Transform entidadHijaPadre = entidadHija.transform.parent;
            if (entidadHijaPadre != null)
            {
                Entidad entidadPadre_ = buscaEntidad(entidadHijaPadre.gameObject);
                if (entidadPadre_ == entidadPadre) isChild_ = true;
                else isChild_ = isChild(entidadPadre_, entidadPadre);
            }
        }

        return isChild_;
    }

    /// <summary>
    /// Does the same walk on raw transforms with no Entidad lookup. It is true only for a strict
    /// ancestor and false when entidadPadre is null.
    /// </summary>
    public static bool isChild(Transform entidadHija, Transform entidadPadre)
    {
        bool isChild_ = false;

        if (entidadPadre != null)
        {
            Transform entidadHijaPadre = entidadHija.parent;
            if (entidadHijaPadre != null)
            {
                if (entidadHijaPadre == entidadPadre) isChild_ = true;
                else isChild_ = isChild(entidadHijaPadre, entidadPadre);
            }
        }

        return isChild_;
    }

    /// <summary>
    /// Leaves only Entidad, Transform, Light and PuntoInicio visible in the Inspector. Assigning
    /// the flag replaces any other hide flags those components had.
    /// </summary>
    public static void hideOtherComponents(GameObject entidad)
    {
        Component[] components = entidad.GetComponents<Component>();
        foreach (Component b in components)
        {
            if (!(b is Entidad) && !(b is Transform) && !(b is Light) && !(b is PuntoInicio))
            {
                b.hideFlags = HideFlags.HideInInspector;
            }
        }
    }

    /// <summary>
    /// Undoes hideOtherComponents by resetting every component to None, which also clears hide
    /// flags set elsewhere. Null entries are skipped.
    /// </summary>
    public static void showAllComponents(GameObject entidad)
    {
        Component[] components = entidad.GetComponents<Component>();
        foreach (Component c in components)
        {
            if (c != null) c.hideFlags = HideFlags.None;
        }
    }

}
