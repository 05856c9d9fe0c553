using System;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Washbasin entity. Knee clearance and the missing pedestal apply only to the Universal and
/// MovilidadReducida profiles; the top height limit applies to every profile.
/// </summary>
[AddComponentMenu("")]
[ExecuteInEditMode]
public class Lavabo : Entidad
{
    private LavaboXML xml;

    public bool noPie;
    public bool alturaRegulable;

    public GameObject caraSuperior;

    public Lavabo()
    {
    }

    /// <summary>
    /// Reloads the rules on every call, unlike the other entities.
    /// </summary>
    public override void cargaNormativa()
    {
        base.cargaNormativa();
        xml = new LavaboXML();
        xml.loadXML();

        if (caraSuperior == null)
        {
            // Si no se especificó la cara superior, la buscamos comprobando cual es el Mesh de mayor altura
            caraSuperior = MeshUtil.getBiggestMesh(this.gameObject).gameObject;
        }
    }

    public override String getNombre()
    {
        return "Lavabo";
    }

    /// <summary>
    /// Other profiles get no window, although the top height check still applies to them.
    /// </summary>
    override public bool tieneVentanaAccesibilidad()
    {
        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.MovilidadReducida)
        {
            return true;
        }

        return false;
    }

    override public bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        bool ret = base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        // Always opens a scroll view, even when noScroll is true, and closes it before returning.
        scroll = GUIBuilder.BeginScrollView(scroll);

        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.MovilidadReducida)
        {
            if (noPie)
            {
                GUIBuilder.createPassLabel("El lavabo no tiene pie ni mobiliario inferior que impida el acercamiento frontal de una persona usuaria de silla de ruedas.", ventanaSize.width);
            }
            else
            {
                GUIBuilder.createNoPassLabel("El lavabo tiene pie o mobiliario inferior, ésto impide el acercamiento frontal de una persona usuaria de silla de ruedas.", ventanaSize.width);
            }

            if (alturaRegulable)
            {
                GUIBuilder.createPassLabel("El lavabo permite regular la altura de uso.", ventanaSize.width);
            }
            else
            {
                GUIBuilder.createSemiPassLabel("Siempre que sea posible se debe montar un lavabo que permita regular la altura de uso.", ventanaSize.width);
            }    

            MeshRenderer meshCaraSuperior = MeshUtil.getBiggestMesh(caraSuperior);
            if (meshCaraSuperior != null)
            {
                // Contemplamos sólo objetos que sean instancia de Suelo para calcular las alturas en la cara superior del lavabo
                float alturaInferior = EntidadUtil.calcularAlturaObjeto(caraSuperior, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Inferior);

                GUIBuilder.createAccesField("Altura Libre Inferior:", alturaInferior, (alturaInferior >= xml.alturaLibreInferior), ventanaSize.width);
                GUIBuilder.createInfoField("(Altura mínima " + MetricsUtil.getUnit(xml.alturaLibreInferior) + ")", ventanaSize.width);
            }
        }

        // Drawn for every profile, matching checkAccesibilidad.
        MeshRenderer cajaCaraSuperior = MeshUtil.getBiggestMesh(caraSuperior);
        if (cajaCaraSuperior != null)
        {
            // Contemplamos sólo objetos que sean instancia de Suelo para calcular las alturas en la cara superior del lavabo
            float alturaSuperior = EntidadUtil.calcularAlturaObjeto(caraSuperior, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Superior);

            GUIBuilder.createAccesField("Altura Superior:", alturaSuperior, (alturaSuperior <= xml.alturaMaximaSuperior), ventanaSize.width);
            GUIBuilder.createInfoField("(Altura máxima " + MetricsUtil.getUnit(xml.alturaMaximaSuperior) + ")", ventanaSize.width);
        }

        GUIBuilder.EndScrollView();

        return ret;
    }

    /// <summary>
    /// The hard failures (a pedestal, too little clearance underneath, too high a top) are checked
    /// before the adjustable height. A fixed height on its own only lowers the rating to Parcial,
    /// and that applies to every profile.
    /// </summary>
    public override ACCESIBILIDAD checkAccesibilidad()
    {
        base.checkAccesibilidad();
        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.MovilidadReducida)
        {
            if (!noPie)
            {
                return ACCESIBILIDAD.Nula;
            }

            MeshRenderer mesh = MeshUtil.getBiggestMesh(caraSuperior);
            if (mesh != null)
            {
                // Contemplamos sólo objetos que sean instancia de Suelo para calcular las alturas en la cara superior del lavabo
                float alturaInferior = EntidadUtil.calcularAlturaObjeto(caraSuperior, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Inferior);

                if (alturaInferior < xml.alturaLibreInferior)
                {
                    return ACCESIBILIDAD.Nula;
                }
            }
        }

        MeshRenderer meshCaraSuperior = MeshUtil.getBiggestMesh(caraSuperior);
        if (meshCaraSuperior != null)
        {
            // Contemplamos sólo objetos que sean instancia de Suelo para calcular las alturas en la cara superior del lavabo
            float alturaSuperior = EntidadUtil.calcularAlturaObjeto(caraSuperior, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Superior);

            if (alturaSuperior > xml.alturaMaximaSuperior)
            {
                return ACCESIBILIDAD.Nula;
            }
        }

        if (!alturaRegulable)
        {
            return ACCESIBILIDAD.Parcial;
        }

        return ACCESIBILIDAD.Total;
    }
}
