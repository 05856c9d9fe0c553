/*
 * Base for drivable users. It caches the transform and audio source, stores a start pose to return
 * to, and reacts to collisions with gamepad rumble, a hit sound and calls on the struck entity.
 * Subclasses must call base.Start before using thisAudioSource and must implement
 * attachFirstPersonCamera.
 */
using System.Collections;
using UnityEngine;
using XInputDotNetPure;

[RequireComponent(typeof(AudioSource))]
public abstract class Usuario : MonoBehaviour
{
    public AudioClip hitSound;

    protected Vector3 puntoInicio;
    protected Quaternion rotacionInicio;

    protected Transform thisTransform;
    protected AudioSource thisAudioSource;

    public virtual void Start()
    {
        thisTransform = transform;
        thisAudioSource = audio;
    }

    public virtual void restablecer()
    {
        transform.position = puntoInicio;
        transform.rotation = rotacionInicio;
    }

    /// <summary>
    /// Stores the pose and moves there at once through restablecer.
    /// </summary>
    public virtual void setPuntoInicio(Vector3 punto, Quaternion rotacionInicio)
    {
        puntoInicio = punto;
        this.rotacionInicio = rotacionInicio;
        restablecer();
    }

    public void OnCollisionEnter(Collision collision)
    {
        // Squared relative speed, clamped to 1 below; e.g. 0.5 m/s gives 0.25, while anything from
        // 1 m/s up rumbles at full strength.
        float intensity = collision.relativeVelocity.sqrMagnitude;

        if (collision.contacts.Length > 0)
        {
            Vector3 point = collision.contacts[0].point;
            point = transform.InverseTransformPoint(point);

            if (intensity > 1.0f) intensity = 1.0f;

            // Contact point in local space: left of center (x < 0) puts full strength on the left
            // motor and half on the right, e.g. 0.25 and 0.125.
            if (point.x < 0)
                GamePad.SetVibration(PlayerIndex.One ,intensity, intensity*0.5f);
            else
            	GamePad.SetVibration(PlayerIndex.One, intensity*0.5f, intensity);

            thisAudioSource.PlayOneShot(hitSound, intensity);
        }
        // Started even when there are no contact points; after 0.1 s it sets both motors to zero.
        StartCoroutine(stopVibration());

        Entidad entidad = EntidadUtil.buscaEntidad(collision.collider.gameObject);

        if (entidad != null) entidad.OnPlayerCollisionEnter();
    }

    public void OnCollisionExit(Collision collision)
    {
        Entidad entidad = EntidadUtil.buscaEntidad(collision.collider.gameObject);

        if (entidad != null) entidad.OnPlayerCollisionExit();
    }

    IEnumerator stopVibration()
    {
        yield return new WaitForSeconds(0.1f);

        GamePad.SetVibration(PlayerIndex.One,0.0f,0.0f);

    }

    public abstract void attachFirstPersonCamera(Transform camera);
}
