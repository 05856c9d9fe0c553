/*
 * Checks a toilet against limits read from an InodoroXML rule set and shows the results in an
 * accessibility window made of foldout panels. The seat, flush, grab bar and clear space checks
 * each return a pass flag. checkAccesibilidad combines them into Nula or Total. The window calls
 * the same checks to mark each panel header and draws the measured values beside their limits.
 * cargaNormativa must run first: it loads xml and pushes the side-space minimums into the two
 * Ficticia objects, whose own checks then run inside checkEspacioLibre.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Toilet entity: the seat, flush, grab bar and clear floor space checks apply only to the Universal
/// and MovilidadReducida profiles, except the seat height, which is checked for every profile.
/// </summary>
[AddComponentMenu("")]
[ExecuteInEditMode]
public class Inodoro : Entidad
{
    //metros	
    private const float MARGEN_ESPACIO_ADYACENTE = 0.1f;

    /// <summary>
    /// Per-instance rule set. It stays null until cargaNormativa loads it, and every check and the
    /// window read it, so they all need that call first.
    /// </summary>
    private InodoroXML xml;

    /// <summary>
    /// Open or closed states of the window's panels. Each draw passes the current value to
    /// GUIBuilder and stores the value it returns, so the state carries over between GUI passes.
    /// </summary>
    private bool showInodoro = false;
    private bool showEspacioLibre = false;
    private bool showCisterna = false;
    private bool showBarrasAyuda = false;
    private bool showBarraAyudaIzquierda = false;
    private bool showBarraAyudaDerecha = false;
    private bool showEspacioLibreIzquierdo = false;
    private bool showEspacioLibreDerecho = false;

    /// <summary>
    /// Seat object. Its largest mesh gives the seat height, and its centre is the reference point
    /// for grab bar distances. While it is null, the window shows only the seat panel and
    /// checkAccesibilidad returns Nula.
    /// </summary>
    public GameObject taza;

    public GameObject cisterna;
    /// <summary>
    /// Set by hand. The flush passes only when cisterna is assigned and this flag is true.
    /// </summary>
    public bool cisternaAccesible = false;

    /// <summary>
    /// Optional clear spaces beside the toilet. At least one is needed, and each one that is
    /// present must sit next to the grab bar on its own side.
    /// </summary>
    public Ficticia espacioLibreIzquierdo;
    public Ficticia espacioLibreDerecho;

    public GameObject barraAyudaIzquierda;
    public GameObject barraAyudaDerecha;
    public bool barraAyudaIzqAbatible = false;
    public bool barraAyudaDerAbatible = false;

	public Inodoro()
	{
	}

    public override void cargaNormativa()
    {
        base.cargaNormativa();
        // The rules load only once per instance, but configuraEspacioLibre runs on every call, so
        // spaces assigned after the first load also get their minimums.
        if (xml == null)
        {
            xml = new InodoroXML();
            xml.loadXML();
        }

        configuraEspacioLibre();
    }

    /// <summary>
    /// Turns on the width, depth and obstacle checks of each assigned side space, and sets both
    /// minimums from xml.espacioLibreLadoMin. It reads xml, so it needs cargaNormativa to have
    /// loaded it.
    /// </summary>
    public void configuraEspacioLibre()
    {
        if (espacioLibreIzquierdo != null)
        {
            // Configuramos el Espacio Libre lateral
            espacioLibreIzquierdo.checkAnchoMin = true;
            espacioLibreIzquierdo.anchoMin = xml.espacioLibreLadoMin;

            // Configuramos el Espacio Libre frontal
            espacioLibreIzquierdo.checkProfundidadMin = true;
            espacioLibreIzquierdo.profundidadMin = xml.espacioLibreLadoMin;

            espacioLibreIzquierdo.checkObstaculos = true;
        }

        if (espacioLibreDerecho != null)
        {
            // Configuramos el Espacio Libre lateral
            espacioLibreDerecho.checkAnchoMin = true;
            espacioLibreDerecho.anchoMin = xml.espacioLibreLadoMin;

            // Configuramos el Espacio Libre frontal
            espacioLibreDerecho.checkProfundidadMin = true;
            espacioLibreDerecho.profundidadMin = xml.espacioLibreLadoMin;

            espacioLibreDerecho.checkObstaculos = true;
        }
    }

    public override String getNombre()
    {
        return "Inodoro";
    }

    override public bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    /// <summary>
    /// Returns true on every path. When noScroll is true, the window is drawn inside a parent's
    /// scroll view and skips BeginScrollView and EndScrollView. Each exit path must close the
    /// scroll view it opened.
    /// </summary>
    override public bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        if (!noScroll)
        {
            scroll = GUIBuilder.BeginScrollView(scroll);
        }
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        GUIBuilder.beginPanel();
        // checkInodoro is evaluated here only to mark the header. The body repeats the same
        // measurement so it can display it.
        showInodoro = GUIBuilder.createAccesFoldOutPanel(showInodoro, "Taza", checkInodoro(), ventanaSize.width);
        if (showInodoro)
        {
            if (taza != null)
            {
                MeshRenderer meshRenderer = MeshUtil.getBiggestMesh(taza);
                if (meshRenderer != null)
                {
                    Vector3 tazaSize = MeshUtil.getMeshSize(meshRenderer.gameObject);

                    // The seat height is the y extent of the largest mesh, and both bounds are
                    // inclusive. For example, with limits of 0.40 and 0.50, a height of 0.45
                    // passes and 0.52 fails.
                    float planoAsiento = tazaSize.y;
                    GUIBuilder.createAccesField("Altura Plano del Asiento:", planoAsiento, planoAsiento >= xml.planoAsientoMin
                                                                                            && planoAsiento <= xml.planoAsientoMax, ventanaSize.width);
                    GUIBuilder.createInfoField("(mínimo " + MetricsUtil.getUnitValue(xml.planoAsientoMin) + " " + MetricsUtil.getUnitName(xml.planoAsientoMin)
                                                + ", máximo " + MetricsUtil.getUnitValue(xml.planoAsientoMax) + " " + MetricsUtil.getUnitName(xml.planoAsientoMax) + ")", ventanaSize.width);
                }
                else
                {
                    GUIBuilder.createNoPassLabel("La Taza no tiene una geometría visible", ventanaSize.width);
                }
            }
            else
            {
                GUIBuilder.createNoPassLabel("No está asociada la Taza", ventanaSize.width);
            }
        }
        GUIBuilder.endPanel();

        // Si no hay inodoro, no comprobamos los demás atributos de accesibilidad
        if (taza == null)
        {
            // Closing the scroll view before the early return keeps the Begin and End calls
            // paired. Everything below uses taza, so this return also ensures taza is non-null
            // before checkBarrasAyuda reads its centre.
            if (!noScroll)
            {
                GUIBuilder.EndScrollView();
            }
            return true;
        }
        
        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.MovilidadReducida)
        {
            // Cisterna
            GUIBuilder.beginPanel();
            showCisterna = GUIBuilder.createAccesFoldOutPanel(showCisterna, "Cisterna", checkCisterna(), ventanaSize.width);
            if (showCisterna)
            {
                if (cisterna != null)
                {
                    if (cisternaAccesible)
                    {
                        GUIBuilder.createPassLabel("La Cisterna cuenta con pulsador de gran superficie o palanca", ventanaSize.width);
                    }
                    else
                    {
                        GUIBuilder.createNoPassLabel("La Cisterna no cuenta con pulsador de gran superficie o palanca", ventanaSize.width);
                    }
                }
                else
                {
                    GUIBuilder.createNoPassLabel("No está asociada la Cisterna", ventanaSize.width);
                }
            }
            GUIBuilder.endPanel();

            // Barras de ayuda
            GUIBuilder.beginPanel();
            showBarrasAyuda = GUIBuilder.createAccesFoldOutPanel(showBarrasAyuda, "Barras de Ayuda", checkBarrasAyuda(), ventanaSize.width);
            if (showBarrasAyuda)
            {
                // The seat centre is converted to local space once and shared by both bar panels.
                // The lateral distance is therefore measured along this entity's own x axis,
                // whatever its rotation.
                Vector3 tazaCenter = MeshUtil.getCenter(taza);
                tazaCenter = this.transform.InverseTransformPoint(tazaCenter);

                // Barra Izquierda
                GUIBuilder.beginPanel();
                showBarraAyudaIzquierda = GUIBuilder.createFoldOutPanel(showBarraAyudaIzquierda, "Barra de Ayuda Izquierda");
                if (showBarraAyudaIzquierda)
                {
                    dibujaAccesibilidadBarra(barraAyudaIzquierda, tazaCenter, "Barra de Ayuda de la Izquierda", ventanaSize);
                }
                GUIBuilder.endPanel();

                // Barra Derecha
                GUIBuilder.beginPanel();
                showBarraAyudaDerecha = GUIBuilder.createFoldOutPanel(showBarraAyudaDerecha, "Barra de Ayuda Derecha");
                if (showBarraAyudaDerecha)
                {
                    dibujaAccesibilidadBarra(barraAyudaDerecha, tazaCenter, "Barra de Ayuda de la Derecha", ventanaSize);
                }
                GUIBuilder.endPanel();

                // Comprobamos que al menos una de las barras sea abatible
                if (barraAyudaIzquierda != null && barraAyudaDerecha != null && !barraAyudaIzqAbatible && !barraAyudaDerAbatible)
                {
                    // Shown only when both bars exist. A missing bar is reported in its own panel
                    // instead, and checkBarrasAyuda fails in both cases.
                    GUIBuilder.createNoPassLabel("Al menos una de las Barras de Ayuda debe ser abatible", ventanaSize.width);
                }
            }
            GUIBuilder.endPanel();

            GUIBuilder.beginPanel();
            showEspacioLibre = GUIBuilder.createAccesFoldOutPanel(showEspacioLibre, "Espacio(s) Libre(s)", checkEspacioLibre(), ventanaSize.width);
            if (showEspacioLibre)
            {
                if (espacioLibreIzquierdo != null)
                {
                    GUIBuilder.beginPanel();
                    showEspacioLibreIzquierdo = GUIBuilder.createFoldOutPanel(showEspacioLibreIzquierdo, "Espacio Libre Izquierdo");
                    if (showEspacioLibreIzquierdo)
                    {
                        if (!isEspacioLibreAdyacente(espacioLibreIzquierdo, barraAyudaIzquierda))
                        {
                            GUIBuilder.createNoPassLabel("El espacio libre debe ser adyacente a la barra de ayuda", ventanaSize.width);
                        }

                        // Called with noScroll true, the flag this class uses to skip its own
                        // scroll view. Because scroll is passed by ref, the child can update the
                        // shared scroll position.
                        espacioLibreIzquierdo.dibujaVentanaAccesibilidad(true, ref scroll, ventanaSize);
                    }
                    GUIBuilder.endPanel();
                }

                if (espacioLibreDerecho != null)
                {
                    GUIBuilder.beginPanel();
                    showEspacioLibreDerecho = GUIBuilder.createFoldOutPanel(showEspacioLibreDerecho, "Espacio Libre Derecho");
                    if (showEspacioLibreDerecho)
                    {
                        if (!isEspacioLibreAdyacente(espacioLibreDerecho, barraAyudaDerecha))
                        {
                            GUIBuilder.createNoPassLabel("El espacio libre debe ser adyacente a la barra de ayuda", ventanaSize.width);
                        }

                        espacioLibreDerecho.dibujaVentanaAccesibilidad(true, ref scroll, ventanaSize);
                    }
                    GUIBuilder.endPanel();
                }

                if (espacioLibreIzquierdo == null && espacioLibreDerecho == null)
                {
                    GUIBuilder.createNoPassLabel("No está asociado el Espacio Libre a uno de los lados del Inodoro", ventanaSize.width);
                }
            }
            GUIBuilder.endPanel();
        }

        if (!noScroll)
        {
            GUIBuilder.EndScrollView();
        }

        return true;
    }

    /// <summary>
    /// Draws one bar's distance to the seat axis and its height above Suelo, with both ranges
    /// inclusive. tazaCenter arrives already in local space, so only the bar centre is converted
    /// here. The header's pass flag comes from checkBarrasAyuda, not from this method.
    /// </summary>
    private void dibujaAccesibilidadBarra(GameObject barraAyuda, Vector3 tazaCenter, string nombreBarra, Rect ventanaSize)
    {
        if (barraAyuda != null)
        {
            Vector3 barraCenter = MeshUtil.getCenter(barraAyuda);
            barraCenter = this.transform.InverseTransformPoint(barraCenter);

            // Example: a seat centre at x = 0.00 and a bar centre at x = -0.35 give 0.35. The sign
            // is dropped, so bars on either side are tested against the same range.
            float distanciaEjeInodoro = Mathf.Abs(barraCenter.x - tazaCenter.x);

            // Contemplamos sólo objetos que sean instancia de Suelo para calcular la altura de la barra
            float altura = EntidadUtil.calcularAlturaObjeto(barraAyuda, typeof(Suelo));

            GUIBuilder.createAccesField("Distancia al eje del Inodoro:", distanciaEjeInodoro, distanciaEjeInodoro >= xml.distanciaBarraInodoroMin
                                            && distanciaEjeInodoro <= xml.distanciaBarraInodoroMax, ventanaSize.width);
            GUIBuilder.createInfoField("(mínimo " + MetricsUtil.getUnit(xml.distanciaBarraInodoroMin) + ", máximo " + MetricsUtil.getUnit(xml.distanciaBarraInodoroMax) + ")", ventanaSize.width);

            GUIBuilder.createAccesField("Altura:", altura, altura >= xml.alturaBarraMin && altura <= xml.alturaBarraMax, ventanaSize.width);
            GUIBuilder.createInfoField("(mínimo " + MetricsUtil.getUnit(xml.alturaBarraMin) + ", máximo " + MetricsUtil.getUnit(xml.alturaBarraMax) + ")", ventanaSize.width);
        }
        else
        {
            GUIBuilder.createNoPassLabel("El Inodoro no cuenta con la " + nombreBarra, ventanaSize.width);
        }
    }

    /// <summary>
    /// Looks only at the local x axis. The gap is the distance between the bar centre and the space
    /// centre, minus half the space's x size. Example: bar x = 0.50, space centre x = 0.85 and size
    /// 0.60 give 0.35 - 0.30 = 0.05, which counts as adjacent. With the centre at x = 0.90 the gap
    /// is exactly 0.10, which fails because the comparison is strict. A bar inside the space's
    /// extent gives a negative gap, which passes.
    /// </summary>
    private bool isEspacioLibreAdyacente(Ficticia espacioLibre, GameObject barraAyuda)
    {
        // A space without the bar on its side is never adjacent, so a lone space fails
        // checkEspacioLibre.
        if (espacioLibre == null || barraAyuda == null)
        {
            return false;
        }

        Vector3 barraAyudaCenter = MeshUtil.getCenter(barraAyuda);
        barraAyudaCenter = this.transform.InverseTransformPoint(barraAyudaCenter);

        Vector3 espacioLibreCenter = MeshUtil.getCenter(espacioLibre.gameObject, true);
        espacioLibreCenter = this.transform.InverseTransformPoint(espacioLibreCenter);

        Vector3 espacioLibreSize = MeshUtil.getSize(espacioLibre.gameObject, true);

        float distanciaEjeZ = Mathf.Abs(barraAyudaCenter.x - espacioLibreCenter.x);

        float margenAdyacente = distanciaEjeZ - espacioLibreSize.x/2;

        return (margenAdyacente < MARGEN_ESPACIO_ADYACENTE);
    }

    /// <summary>
    /// Passes for other profiles. For the two mobility profiles it needs both bars and at least one
    /// folding bar. Each bar's lateral distance and floor height must also lie inside the inclusive
    /// ranges, and the method returns false at the first failure. taza is read without a null
    /// check, so callers must have confirmed it first.
    /// </summary>
    private bool checkBarrasAyuda()
    {
        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.MovilidadReducida)
        {
            if (barraAyudaIzquierda == null || barraAyudaDerecha == null)
            {
                return false;
            }

            if (!barraAyudaIzqAbatible && !barraAyudaDerAbatible)
            {
                return false;
            }

            Vector3 tazaCenter = MeshUtil.getCenter(taza);
            tazaCenter = this.transform.InverseTransformPoint(tazaCenter);

            Vector3 barraCenter = MeshUtil.getCenter(barraAyudaIzquierda);
            barraCenter = this.transform.InverseTransformPoint(barraCenter);
            float distanciaEjeInodoro = Mathf.Abs(barraCenter.x - tazaCenter.x);
            if (distanciaEjeInodoro < xml.distanciaBarraInodoroMin || distanciaEjeInodoro > xml.distanciaBarraInodoroMax)
            {
                return false;
            }

            barraCenter = MeshUtil.getCenter(barraAyudaDerecha);
            barraCenter = this.transform.InverseTransformPoint(barraCenter);
            distanciaEjeInodoro = Mathf.Abs(barraCenter.x - tazaCenter.x);
            if (distanciaEjeInodoro < xml.distanciaBarraInodoroMin || distanciaEjeInodoro > xml.distanciaBarraInodoroMax)
            {
                return false;
            }

            // Contemplamos sólo objetos que sean instancia de Suelo para calcular la altura de la barra
            float altura = EntidadUtil.calcularAlturaObjeto(barraAyudaIzquierda, typeof(Suelo));
            if (altura < xml.alturaBarraMin || altura > xml.alturaBarraMax)
            {
                return false;
            }

            altura = EntidadUtil.calcularAlturaObjeto(barraAyudaDerecha, typeof(Suelo));
            if (altura < xml.alturaBarraMin || altura > xml.alturaBarraMax)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Passes for other profiles. For the two mobility profiles, both the object and the manual
    /// cisternaAccesible flag are required.
    /// </summary>
    private bool checkCisterna()
    {
        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.MovilidadReducida)
        {
            if (cisterna == null)
            {
                return false;
            }

            if (!cisternaAccesible)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// For the two mobility profiles, at least one space must exist. Each space that exists must be
    /// adjacent to the bar on its own side and must not rate itself Nula, so a Parcial rating from
    /// the Ficticia still passes.
    /// </summary>
    private bool checkEspacioLibre()
    {
        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.MovilidadReducida)
        {
            if (espacioLibreDerecho == null && espacioLibreIzquierdo == null)
            {
                return false;
            }

            if (espacioLibreIzquierdo != null)
            {
                if (!isEspacioLibreAdyacente(espacioLibreIzquierdo, barraAyudaIzquierda))
                {
                    return false;
                }

                if (espacioLibreIzquierdo.checkAccesibilidad() == ACCESIBILIDAD.Nula)
                {
                    return false;
                }
            }

            if (espacioLibreDerecho != null)
            {
                if (!isEspacioLibreAdyacente(espacioLibreDerecho, barraAyudaDerecha))
                {
                    return false;
                }

                if (espacioLibreDerecho.checkAccesibilidad() == ACCESIBILIDAD.Nula)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Fails when the seat is missing or has no mesh renderer. Otherwise the y size of its largest
    /// mesh must lie within planoAsientoMin and planoAsientoMax, inclusive.
    /// </summary>
    private bool checkInodoro()
    {
        if (taza != null)
        {
            MeshRenderer meshRenderer = MeshUtil.getBiggestMesh(taza);
            if (meshRenderer != null)
            {
                Vector3 tazaSize = MeshUtil.getMeshSize(meshRenderer.gameObject);

                float planoAsiento = tazaSize.y;
                if (planoAsiento < xml.planoAsientoMin || planoAsiento > xml.planoAsientoMax)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Calls the base check but discards its value. The || chain short-circuits, so checkInodoro
    /// runs first and confirms taza is non-null before checkBarrasAyuda uses it. Only Nula or Total
    /// is ever returned.
    /// </summary>
    public override ACCESIBILIDAD checkAccesibilidad()
    {
        base.checkAccesibilidad();
        if (!checkInodoro() || !checkCisterna() || !checkEspacioLibre() || !checkBarrasAyuda())
        {
            return ACCESIBILIDAD.Nula;
        }

        return ACCESIBILIDAD.Total;
    }
}
