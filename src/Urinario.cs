/*
 * Checks a urinal's lower rim height, the clear space in front of it and its optional side grab
 * bars against limits from a shared UrinarioXML rule set. Both the window and checkAccesibilidad
 * start from this object's largest mesh renderer. Its lower height plus a fixed adjustment is
 * compared to a maximum, and checkEspacio and checkBarras then decide the rest. The private checks
 * call cargaNormativa themselves, so the rules and the Ficticia's minimums are in place whenever
 * they run.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Urinal entity. The lower edge and clear space checks apply to every profile; the grab bars are
/// checked only for Universal and MovilidadReducida.
/// </summary>
[AddComponentMenu("")]
public class Urinario : Entidad
{
    // Aplicamos un ajuste a la altura libre inferior de los urinarios
    private const float AJUSTE_ALTURA_URINARIO = 0.15f;

    /// <summary>
    /// Static, so there is one copy for all urinals. The first cargaNormativa call loads it, and
    /// later calls reuse it.
    /// </summary>
    private static UrinarioXML xml;

    public Ficticia espacioLibre;

    /// <summary>
    /// Optional. checkBarra skips a missing bar, so a urinal with no bars passes the bar check.
    /// </summary>
    public GameObject barraIzquierda;
    public GameObject barraDerecha;

    /// <summary>
    /// Panel open states kept between GUI passes. The flag is passed by value, so the bar states
    /// come back as the return value of dibujaAccesibilidadBarra.
    /// </summary>
    private bool showEspacioLibre = false;
    private bool showBarras = false;
    private bool showBarraIzq = false;
    private bool showBarraDer = false;

    public Urinario()
    {

    }

    public override void cargaNormativa()
    {
        base.cargaNormativa();
        if (xml == null)
        {
            xml = new UrinarioXML();
            xml.loadXML();
        }

        // Runs on every call, including the calls made by checkEspacio and checkBarra, so the
        // space is reconfigured before each check.
        configuraEspacioLibre();
    }

    /// <summary>
    /// Called from cargaNormativa once xml is set.
    /// </summary>
    public void configuraEspacioLibre()
    {
        if (espacioLibre != null)
        {
            espacioLibre.checkAnchoMin = true;
            espacioLibre.anchoMin = xml.espacioLibreAncho;

            espacioLibre.checkProfundidadMin = true;
            espacioLibre.profundidadMin = xml.espacioLibreLargo;

            espacioLibre.checkObstaculos = true;
        }
    }

    public override String getNombre()
    {
        return "Urinario";
    }

    override public bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    override public bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        scroll = GUIBuilder.BeginScrollView(scroll);

        MeshRenderer meshUrinario = MeshUtil.getBiggestMesh(this.gameObject);
        // Without a renderer, the whole body is skipped and only the base fields are shown.
        // Example: a measured lower height of 0.50 becomes 0.65 after the 0.15 adjustment. That
        // adjusted value is what is displayed and compared, inclusively, with
        // alturaLibreInferiorMaxima.
        if (meshUrinario != null)
        {
            // Contemplamos sólo objetos que sean instancia de Suelo para calcular la altura inferior
            float alturaInferior = EntidadUtil.calcularAlturaObjeto(meshUrinario.gameObject, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Inferior);

            // Aplicamos un ajuste por el mayor campo de medida en urinarios
            alturaInferior += AJUSTE_ALTURA_URINARIO;

            // Para la altura inferior, comprobamos que no sea superior a la máxima
            GUIBuilder.createAccesField("Altura Libre Inferior:", alturaInferior, (alturaInferior <= xml.alturaLibreInferiorMaxima), ventanaSize.width);
            GUIBuilder.createInfoField("(Altura Máxima " + MetricsUtil.getUnit(xml.alturaLibreInferiorMaxima) + ")", ventanaSize.width);

            // Espacio Libre
            GUIBuilder.beginPanel();
            // checkEspacio only marks the header. Because it calls cargaNormativa, each draw also
            // reconfigures the space before the Ficticia draws its own fields.
            showEspacioLibre = GUIBuilder.createAccesFoldOutPanel(showEspacioLibre, "Espacio Libre", checkEspacio(), ventanaSize.width);
            if (showEspacioLibre)
            {
                if (espacioLibre != null)
                {
                    espacioLibre.dibujaVentanaAccesibilidad(true, ref scroll, ventanaSize);
                }
                else
                {
                    GUIBuilder.createNoPassLabel("No está definido el Espacio Libre que debe haber delante del urinario", ventanaSize.width);
                }
            }
            GUIBuilder.endPanel();

            // Barras de Apoyo
            SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
            if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.MovilidadReducida)
            {
                // The bar panel appears only when at least one bar is assigned. With no bars,
                // nothing about bars is shown.
                if (barraIzquierda != null || barraDerecha != null)
                {
                    GUIBuilder.beginPanel();
                    showBarras = GUIBuilder.createAccesFoldOutPanel(showBarras, "Barras de Apoyo", checkBarras(), ventanaSize.width);
                    if (showBarras)
                    {
                        // Izquierda
                        if (barraIzquierda != null)
                        {
                            // The returned open state is stored back, so the panel stays open on
                            // the next pass.
                            showBarraIzq = dibujaAccesibilidadBarra(barraIzquierda, showBarraIzq, "Barra Izquierda", ventanaSize);
                        }

                        // Derecha
                        if (barraDerecha != null)
                        {
                            showBarraDer = dibujaAccesibilidadBarra(barraDerecha, showBarraDer, "Barra Derecha", ventanaSize);
                        }
                    }
                    GUIBuilder.endPanel();
                }
            }
        }

        GUIBuilder.EndScrollView();

        return true;
    }

    /// <summary>
    /// Draws one bar in its own foldout, whose header flag comes from checkBarra. The measurements
    /// are repeated here for display with the same bounds: height at least asideroAlturaMin, axis
    /// distance at most asideroDistanciaEjeMax and length at least asideroLargoMin.
    /// </summary>
    private bool dibujaAccesibilidadBarra(GameObject barra, bool show, String title, Rect ventanaSize)
    {
        GUIBuilder.beginPanel();
        show = GUIBuilder.createAccesFoldOutPanel(show, title, checkBarra(barra), ventanaSize.width);
        if (show)
        {
            // Contemplamos sólo objetos que sean instancia de Suelo para calcular la altura de las barras
            float alturaBarra = EntidadUtil.calcularAlturaObjeto(barra, typeof(Suelo));
            GUIBuilder.createAccesField("Altura", alturaBarra, (alturaBarra >= xml.asideroAlturaMin), ventanaSize.width);
            GUIBuilder.createInfoField("(Altura Mínima " + MetricsUtil.getUnit(xml.asideroAlturaMin) + ")", ventanaSize.width);

            MeshRenderer meshUrinario = MeshUtil.getBiggestMesh(this.gameObject);
            if (meshUrinario != null)
            {
                Vector3 cUrinario = MeshUtil.getCenter(meshUrinario.gameObject);
                cUrinario = this.transform.InverseTransformPoint(cUrinario);

                Vector3 cBarra = MeshUtil.getCenter(barra);
                cBarra = this.transform.InverseTransformPoint(cBarra);

                // Lateral offset only. For example, a urinal centre at x = 0.10 and a bar at x =
                // -0.25 give 0.35.
                float distanciaEje = Mathf.Abs(cUrinario.x - cBarra.x);
                // As in checkBarra, a bar exactly at the maximum passes.
                GUIBuilder.createAccesField("Distancia al Eje del Urinario:", distanciaEje, (distanciaEje <= xml.asideroDistanciaEjeMax), ventanaSize.width);
                GUIBuilder.createInfoField("(Distancia Máxima " + MetricsUtil.getUnit(xml.asideroDistanciaEjeMax) + ")", ventanaSize.width);
            }

            Vector3 tamBarra = MeshUtil.getMeshSize(barra);
            // The z extent of the bar's mesh size is taken as its length.
            float largoBarra = tamBarra.z;
            GUIBuilder.createAccesField("Largo:", largoBarra, (largoBarra >= xml.asideroLargoMin), ventanaSize.width);
            GUIBuilder.createInfoField("(Largo Mínimo " + MetricsUtil.getUnit(xml.asideroLargoMin) + ")", ventanaSize.width);
        }
        GUIBuilder.endPanel();

        return show;
    }

    /// <summary>
    /// Fails when no space is assigned or when the Ficticia rates itself Nula. A Parcial rating
    /// passes.
    /// </summary>
    private bool checkEspacio()
    {
        this.cargaNormativa();

        if (espacioLibre == null)
        {
            return false;
        }

        if (espacioLibre.checkAccesibilidad() == ACCESIBILIDAD.Nula)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// For other profiles, bars are not required and this returns true. Both sides are joined with
    /// &amp;&amp;, so one failing bar fails the whole check.
    /// </summary>
    private bool checkBarras()
    {
        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.MovilidadReducida)
        {
            return checkBarra(barraIzquierda) && checkBarra(barraDerecha);
        }
        return true;
    }

    /// <summary>
    /// A null bar passes. Otherwise height, then axis distance, then length are tested, and the
    /// first failure returns false. The distance test is skipped when the urinal has no mesh
    /// renderer.
    /// </summary>
    private bool checkBarra(GameObject barra)
    {
        this.cargaNormativa();

        if (barra != null)
        {
            // Contemplamos sólo objetos que sean instancia de Suelo para calcular la altura de las barras
            float alturaBarra = EntidadUtil.calcularAlturaObjeto(barra, typeof(Suelo));
            if (alturaBarra < xml.asideroAlturaMin)
            {
                return false;
            }

            MeshRenderer meshUrinario = MeshUtil.getBiggestMesh(this.gameObject);
            if (meshUrinario != null)
            {
                Vector3 cUrinario = MeshUtil.getCenter(meshUrinario.gameObject);
                cUrinario = this.transform.InverseTransformPoint(cUrinario);

                Vector3 cBarra = MeshUtil.getCenter(barra);
                cBarra = this.transform.InverseTransformPoint(cBarra);

                float distanciaEje = Mathf.Abs(cUrinario.x - cBarra.x);
                if (distanciaEje > xml.asideroDistanciaEjeMax)
                {
                    return false;
                }
            }

            Vector3 tamBarra = MeshUtil.getMeshSize(barra);
            float largoBarra = tamBarra.z;
            if (largoBarra < xml.asideroLargoMin)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Without a mesh renderer, no measurement is made and the result is Total. Otherwise the
    /// adjusted lower height must not exceed the maximum, and then checkEspacio and checkBarras
    /// must both pass.
    /// </summary>
    public override ACCESIBILIDAD checkAccesibilidad()
    {
        base.checkAccesibilidad();

        MeshRenderer meshUrinario = MeshUtil.getBiggestMesh(this.gameObject);
        if (meshUrinario != null)
        {
            // Contemplamos sólo objetos que sean instancia de Suelo para calcular la altura inferior
            float alturaInferior = EntidadUtil.calcularAlturaObjeto(meshUrinario.gameObject, typeof(Suelo), EntidadUtil.ALTURA_OBJETO.Inferior);

            // Aplicamos un ajuste por el mayor campo de medida en urinarios
            alturaInferior += AJUSTE_ALTURA_URINARIO;

            // Comprobamos si se supera la máxima altura inferior permitida
            if (alturaInferior > xml.alturaLibreInferiorMaxima)
            {
                return ACCESIBILIDAD.Nula;
            }

            if (!checkEspacio() || !checkBarras())
            {
                return ACCESIBILIDAD.Nula;
            }
        }

        return ACCESIBILIDAD.Total;
    }
}
