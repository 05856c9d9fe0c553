/*
 * Appliance that can be switched on and off and is rated by its audible feedback. For the
 * Universal and VisionReducida profiles it needs both an on and an off sound clip, or it is Nula;
 * every other profile gets Total. ejecutarAccion toggles the on state and plays the matching clip
 * on the required AudioSource. getNombreAccion labels the next action from that state.
 */
using System;

using UnityEngine;
using SimuldivCommon;
using SimuldivGUI;
using static SimuldivUsuarios;

[RequireComponent (typeof(AudioSource))]
[AddComponentMenu("")]
public class Electrodomestico : Entidad,  EntidadAccionable
{
    /// <summary>
    /// The appliance starts off, and only ejecutarAccion flips this flag.
    /// </summary>
    private bool encendido = false;

    public AudioClip sonidoEncendido;
    public AudioClip sonidoApagado;

    public override void Start()
    {
        base.Start();
        // These settings make sounds play only on demand, once per switch.
        audio.playOnAwake = false;
        audio.loop = false;
    }

    public override bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    public override String getNombre()
    {
        // Uses the GameObject's name, so each appliance shows its own scene name.
        return this.gameObject.name;
    }

    public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        // This is the same profile and clip test as in checkAccesibilidad, so the label matches
        // the level.
        if (perfil == PERFILES.Universal || perfil == PERFILES.VisionReducida)
        {
            if(sonidoApagado == null || sonidoEncendido == null)
            {
                GUIBuilder.createNoPassLabel("Los electrodomésticos deben proporcionar, junto con información visual, una clara información auditiva en su pulsación.", ventanaSize.width);
            }
            else
            {
                GUIBuilder.createPassLabel("Este electrodoméstico proporciona información auditiva en su funcionamiento.", ventanaSize.width);
            }
        }
        else
        {
            GUIBuilder.createLabel("Este electrodoméstico no tiene restricciones de accesibilidad para el perfil seleccionado.", ventanaSize.width);
        }
        return true;
    }

    public override ACCESIBILIDAD checkAccesibilidad()
    {
        base.checkAccesibilidad();

        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        
        if (perfil == PERFILES.Universal || perfil == PERFILES.VisionReducida)
        {
            if (sonidoApagado == null || sonidoEncendido == null)
            {
                return ACCESIBILIDAD.Nula;
            }
        }
        return ACCESIBILIDAD.Total;
    }

    public String getNombreAccion()
    {
        if (encendido)
        {
            return "Apagar";
        }
        else
        {
            return "Encender";
        }

    }
    
    public  void ejecutarAccion()
    {
        // The clip for the state being left is chosen before the flip. For example, while on, the
        // off sound plays and encendido becomes false. A missing clip skips the sound, but the
        // state still toggles.
        if(encendido && sonidoApagado != null)
        {
            audio.Stop();
            audio.clip = sonidoApagado;
            audio.Play();
        }
        else if(!encendido && sonidoEncendido != null)
        {
            audio.Stop();
            audio.clip = sonidoEncendido;
            audio.Play();
        }

        encendido = !encendido;
    }
    
    public  bool isAccionable()
    {
        return true;
    }
    
    public void setAccionable(bool accionable)
    {
    }
}
