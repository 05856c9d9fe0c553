/*
 * Stores a user id and profile id on a scene object.
 */
using UnityEngine;

[AddComponentMenu("")]
public class PuntoInicio : MonoBehaviour {

    public int idUsuario;
    public int idPerfil;
}
