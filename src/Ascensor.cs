/*
 * Models a lift stop that moves a shared cabin between floors and grades its accessibility against
 * rules loaded once from XML. Each floor has its own Ascensor. A click, made directly or through a
 * Boton, reaches ejecutarAccion. If the cabin is level with this floor, the door is toggled.
 * Otherwise, after a delay, a direction is chosen and FixedUpdate pushes the cabin's Rigidbody
 * until isCabinaEnPlanta holds, then the door opens after a second delay. The rule set and the
 * last lift whose door was toggled are static and shared by all instances. The check methods
 * decide pass or fail, and the dibuja methods draw the same measurements using those results as
 * panel headers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// RequireComponent guarantees this object already has the AudioSource that playSonidoPlanta plays
/// through. The empty AddComponentMenu path keeps the class out of the component menu.
/// </summary>
[AddComponentMenu("")]
[RequireComponent(typeof(AudioSource))]
[ExecuteInEditMode]
public class Ascensor : Entidad, EntidadAccionable {

    public const string NOMBRE_OBJETO = "Ascensor";

    /// <summary>
    /// Shared by every Ascensor and built lazily by cargaNormativa. Any method that reads xml
    /// fields depends on cargaNormativa having run first, as checkCabina and
    /// checkAccesibilidadBotones ensure by calling it.
    /// </summary>
    private static AscensorXML xml = null;

    //Márgenes para detectar si la cabina está a la altura de la puerta
    private const float MARGEN_CABINA = 0.02f;
    /// <summary>
    /// The cabin counts as level with a floor when its bottom sits 0.06 ± 0.02 above this object's
    /// bottom, so the accepted window is 0.04 to 0.08. The same 0.06 offset decides the travel
    /// direction in iniciarMovimiento.
    /// </summary>
    private const float AJUSTE_ALTURA_CABINA = 0.06f;

    //Velocidad del movimiento de subida y bajada del ascensor
    private const float VELOCIDAD_CABINA = 1.0f;

    //Tiempo que tarda en activarse el ascensor (tanto estando parado como estando activo)
    private const float TIEMPO_ACTIVACION = 2.0f;

    //cabina del ascensor
    public GameObject cabina;
    /// <summary>
    /// The handrail height is measured from the bottom of the cabin mesh chosen for the checks, not
    /// from this object.
    /// </summary>
    public GameObject pasamanos;
    /// <summary>
    /// Only the presence of the intercom is checked, and only when the rule set requires one.
    /// </summary>
    public GameObject intercomunicador;
    /// <summary>
    /// The largest mesh under this object is measured for width, height and height above this
    /// lift's bottom.
    /// </summary>
    public GameObject indicadorPlanta;
    /// <summary>
    /// The cabin panel's height is measured against the cabin mesh. The exterior panel's height is
    /// measured against this object.
    /// </summary>
    public GameObject botoneraCabina;
    public GameObject botoneraExterior;
    /// <summary>
    /// Required to be true only for the Universal and AudicionReducida user profiles.
    /// </summary>
    public bool intercomunicadorVisual;
    /// <summary>
    /// In Start, every button whose associated entity is an Ascensor gets this lift's cabin and
    /// movement clips copied onto that Ascensor.
    /// </summary>
    public Boton[] botonesCabina;
    public Boton[] botonesExterior;
    /// <summary>
    /// Start makes the door non-actionable on its own, so it is opened and closed through this
    /// lift's ejecutarAccion and cerrarPuerta.
    /// </summary>
    public Puerta puerta;
    /// <summary>
    /// When false, the cabin section is not drawn and checkCabina passes without looking at the
    /// cabin.
    /// </summary>
    public bool tieneCabina = false;
    /// <summary>
    /// cargaNormativa turns on the width, depth and obstacle checks of this zone.
    /// </summary>
    public Ficticia zonaEmbarque;

    //sonidos del ascensor
    public AudioClip abriendo;
    /// <summary>
    /// The opening, closing, going-up and going-down clips are played through the cabin's
    /// AudioSource, so they move with the cabin.
    /// </summary>
    public AudioClip cerrando;
    public AudioClip subiendo;
    public AudioClip bajando;
    /// <summary>
    /// Played through this object's AudioSource when the cabin arrives at this floor.
    /// </summary>
    public AudioClip sonidoPlanta;

    //Gestión de la ventana de accesibilidad
    private bool showCabinaPanel = false;
    /// <summary>
    /// These fold-out states persist between GUI frames, so each panel stays open or closed until
    /// the user clicks it again.
    /// </summary>
    private bool showIndicadorPlantaPanel = false;
    private bool showBotoneraCabinaPanel = false;
    private bool showBotoneraExterior = false;
    private bool showPuerta = false;
    private bool showZonaEmbarque = false;
    private bool showPanelSonidos = false;

    //indica si la cabina se está moviendo
    private bool moviendoCabina = false;

    //Sentido del desplazamiento de la cabina
    //1 --> hacia arriba
    //-1 --> hacia abajo
    private float sentido = 1;

    /// <summary>
    /// Static and shared across all lifts. It holds the last lift whose door was toggled while the
    /// cabin was at its floor. When any lift starts the cabin moving, that door is closed first and
    /// the reference is cleared.
    /// </summary>
    private static Ascensor ultimoAscensorActivo = null;

    /// <summary>
    /// Loads the XML rules only once for all instances, then applies them to this lift's boarding
    /// zone. Both the minimum width and the minimum depth are set to the same diameter; for
    /// example, a diameter of 1.5 requires the zone to measure at least 1.5 by 1.5.
    /// </summary>
    public override void cargaNormativa()
    {
        base.cargaNormativa();
        //demos crear el xml si no se ha creado antes
        if (xml == null)
        {
            xml = new AscensorXML();
            xml.loadXML();
        }

        if(zonaEmbarque != null)
        {
            zonaEmbarque.checkAnchoMin = true;
            zonaEmbarque.anchoMin = xml.diametroZonaEmbarque;
            zonaEmbarque.checkProfundidadMin = true;
            zonaEmbarque.profundidadMin = xml.diametroZonaEmbarque;
            zonaEmbarque.checkObstaculos = true;
        }
    }

    /// <summary>
    /// Loads the rules first if needed, so it can be called before any check has run.
    /// </summary>
    public bool isNormativaIntercomunicador()
    {
        cargaNormativa();
        return xml.intercomunicador;
    }

    // Use this for initialization
    public override void Start() 
    {
        base.Start();
        if(puerta != null)
        {
            // This keeps the door from being toggled by clicking it directly. The lift controls it
            // instead.
            puerta.setAccionable(false);
        }
        // Each cabin button targets the Ascensor of one floor. Giving those Ascensors this cabin
        // and these clips means a press inside the cabin moves the same cabin and plays the same
        // sounds. sonidoPlanta is not copied, so each floor keeps its own arrival sound.
        if(cabina != null && botonesCabina != null)
        {
            foreach(Boton b in botonesCabina)
            {
                if(b != null)
                {
                    if(b.entidadAsociada is Ascensor)
                    {
                        Ascensor a = b.entidadAsociada as Ascensor;
                        a.cabina = cabina;
                        a.abriendo = abriendo;
                        a.cerrando = cerrando;
                        a.subiendo = subiendo;
                        a.bajando = bajando;
                    }
                }
            }
        }
    }

    //Mueve la cabina en el sentido adecuado si está en movimiento
    //realentiza el efecto producido por las físicas
    void FixedUpdate()
    {
        // Each physics step either detects arrival or moves the cabin by VELOCIDAD_CABINA *
        // sentido * deltaTime. For example, going down with a deltaTime of 0.02 gives 1.0 * -1 *
        // 0.02 = -0.02 per step, which is smaller than the 0.04-wide arrival window.
        if(moviendoCabina)
        {
            if (cabina != null)
            {
                if (isCabinaEnPlanta())
                {
                    //SI LA CABINA ESTA EN LA PLANTA...

                    moviendoCabina = false;
                    // moviendoCabina is cleared before anything else, so later physics steps do
                    // not push the cabin past the floor. After TIEMPO_ACTIVACION,
                    // detenerMovimiento calls ejecutarAccion, which now finds the cabin level and
                    // opens the door.
                    playSonidoPlanta();
                    StartCoroutine(detenerMovimiento());
                }
                else
                {
                    //SI LA CABINA AUN NO ESTA EN LA PLANTA...
                    cabina.GetComponent<Rigidbody>().MovePosition(new Vector3(cabina.transform.position.x, (cabina.transform.position.y + (VELOCIDAD_CABINA * sentido * TimeManager.deltaTime)), cabina.transform.position.z));
                }
            }
        }
    }

    //Accion a ejecutar al hacer click sobre el ascensor
    public void ejecutarAccion() {
        // With no cabin assigned, a click does nothing.
        if (cabina != null)
        {
            // Being level with this floor decides between the two branches. The door is toggled
            // only here, so a click while the cabin is elsewhere calls the cabin instead.
            if (isCabinaEnPlanta())
            {
                //la cabina esta en planta
                if (puerta != null)
                {
                    puerta.ejecutarAccion();
                    // This is recorded so the next call from any floor can close this door before
                    // the cabin leaves.
                    ultimoAscensorActivo = this;

                    // abierta is read after the toggle, so an opening plays the opening clip and a
                    // closing plays the closing clip.
                    if(puerta.abierta)
                    {
                        playSonidoCabina(abriendo);
                    }
                    else
                    {
                        playSonidoCabina(cerrando);
                    }
                }
            }
            else
            {
                //la cabina no está en planta

                //Cerramos la puerta del ascensor que la tuviera abierta
                if(ultimoAscensorActivo != null)
                {
                    // Closes the door left open by the previous stop, which may be this lift
                    // itself, before the cabin sets off.
                    ultimoAscensorActivo.cerrarPuerta();
                    ultimoAscensorActivo = null;
                }

                // Movement begins only after the TIEMPO_ACTIVACION delay inside the coroutine.
                StartCoroutine(iniciarMovimiento());
            }
        }
    }

    /// <summary>
    /// The door is toggled only when it is open, so calling this on a closed door never opens it.
    /// </summary>
    public void cerrarPuerta()
    {
        if (puerta != null)
        {
            if(puerta.abierta)
            {
                puerta.ejecutarAccion();
                playSonidoCabina(cerrando);
            }
        }
    }

    /// <summary>
    /// Runs after arrival. Because the cabin is then level, the delayed ejecutarAccion takes the
    /// door branch and opens the door.
    /// </summary>
    IEnumerator detenerMovimiento()
    {
        yield return new WaitForSeconds(TIEMPO_ACTIVACION);
        ejecutarAccion();
    }

    IEnumerator iniciarMovimiento()
    {
        // The delay comes first, so the direction is measured from the cabin's position once the
        // wait is over.
        yield return new WaitForSeconds(TIEMPO_ACTIVACION);

        //averiguo el sentido del movimiento (arriba o abajo)
        if (MeshUtil.getBottom(cabina).y > MeshUtil.getBottom(gameObject).y + AJUSTE_ALTURA_CABINA)
        {
            // The cabin is above this floor, so it must go down. For example, a cabin bottom at
            // 3.0 compared with this lift's bottom at 0 gives 3.0 > 0 + 0.06, so sentido becomes
            // -1.
            sentido = -1;
        }
        else
        {
            sentido = 1;
        }

        //Empezamos el movimiento

        //Si va hacia arriba suena "subiendo" si no suena "bajando"
        if(sentido == 1)
        {
            playSonidoCabina(subiendo);
        }
        else
        {
            playSonidoCabina(bajando);
        }
        // A lift on another floor that was moving the same cabin lets it go, so the two never
        // pull it both ways.
        foreach (Ascensor a in FindObjectsOfType(typeof(Ascensor)))
        {
            if (a != this && a.cabina == cabina) a.moviendoCabina = false;
        }
        // Set last, after other lifts have released the cabin, so from the next physics step only
        // this lift drives it.
        moviendoCabina = true;
    }

    /// <summary>
    /// Reads the static xml directly, so the rules must already be loaded when this is called.
    /// </summary>
    private static void logXML()
    {
        Debug.Log("----- NORMATIVA DE ASCENSORES ---");
        Debug.Log("Botonera:");
        Debug.Log(string.Format("alturaMin:{0}, alturaMax:{1}", xml.botones.alturaMin, xml.botones.alturaMax));
        Debug.Log(string.Format("barille:{0}, colores:{1}, diametro:{2}", xml.botones.braille, xml.botones.colores, xml.botones.diametro));
    }

	public override string getNombre () {
        return NOMBRE_OBJETO;
    }

    /// <summary>
    /// The label shown for the click action on the lift.
    /// </summary>
    public string getNombreAccion()
    {
        return "Llamar";
    }

//********** métodos que no son callable de clickable ********//

    //Devuelve true si la cabina está a la altura de la planta
    private bool isCabinaEnPlanta()
    {
        bool ret = false;

        // This is the vertical distance between the cabin's bottom and this object's bottom. For
        // example, 0.05 lies inside [0.04, 0.08] and counts as level, while 0.09 does not.
        float distancia = EntidadUtil.calcularAlturaObjeto(cabina, gameObject, EntidadUtil.ALTURA_OBJETO.Inferior);

        if (distancia >= AJUSTE_ALTURA_CABINA-MARGEN_CABINA && distancia <= AJUSTE_ALTURA_CABINA+MARGEN_CABINA)
        {
            ret = true;
        }
        return ret;
    }
//********** métodos que no son callable de clickable ********//

    public virtual bool isAccionable()
    {
        // Returns true, so the lift can be clicked from any floor whatever the cabin's state.
        return true;
    }

    //El ascensor no es accionable, sus partes si.
    public virtual void setAccionable(bool accionable)
    {
    }

    public override bool tieneVentanaAccesibilidad()
    {
        return true;
    }

    //Al estar el sonido en la cabina tenemos que reproducirlo a traves de su audio source
    private void playSonidoCabina(AudioClip clip)
    {
        // Uses the cabin's own AudioSource and adds one if it is missing. Stop comes first, so a
        // new clip cuts off whatever was playing. Nothing plays when either the cabin or the clip
        // is missing.
        if(cabina != null && clip != null)
        {
            AudioSource source = cabina.GetComponent<AudioSource>();
            if(source == null)
            {
                source = cabina.AddComponent<AudioSource>();
            }
            source.Stop();
            source.clip = clip;
            source.Play();
        }
    }

    //El sonido de planta se reproduce de la botonera exterior
    private void playSonidoPlanta()
    {
        if(sonidoPlanta != null)
        {
            // Falls back to adding an AudioSource, although RequireComponent normally provides one
            // on this object.
            AudioSource source = GetComponent<AudioSource>();
            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
            }
            source.Stop();
            source.clip = sonidoPlanta;
            source.Play();
        }
    }

    /// <summary>
    /// Draws, in order: the cabin (only when tieneCabina is true), the door, the exterior buttons,
    /// the boarding zone and the floor indicator. The whole list is wrapped in a scroll view unless
    /// noScroll is set. The return value is true only when a cabin mesh was found and its panel was
    /// drawn.
    /// </summary>
    public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        bool ret = false;
        if (!noScroll)
        {
            scroll = GUIBuilder.BeginScrollView(scroll);
        }

        if (tieneCabina)
        {
            //Cabina
            if (cabina != null)
            {
                // The mesh is chosen the same way as in checkCabina: the first MeshRenderer under
                // a Ficticia child, otherwise the cabin's largest mesh. If a Ficticia exists but
                // has no renderer, mesh stays null and the cabin panel is skipped.
                Ficticia ficticia = cabina.GetComponentInChildren<Ficticia>();
                MeshRenderer mesh = null;
                if (ficticia != null)
                {
                    MeshRenderer m = ficticia.gameObject.GetComponentInChildren<MeshRenderer>();
                    if (m != null)
                    {
                        mesh = m;
                    }
                    
                }
                else
                {
                    mesh = MeshUtil.getBiggestMesh(cabina);
                }

                if (mesh != null)
                {
                    ret = true;

                    // The cabin's width is taken from the X extent and its depth from the Z extent
                    // of that mesh.
                    Vector3 meshSize = MeshUtil.getSize(mesh.gameObject, true);
                    float ancho = meshSize.x;
                    float profundidad = meshSize.z;

                    GUIBuilder.beginPanel();
                    showCabinaPanel = GUIBuilder.createAccesFoldOutPanel(showCabinaPanel,
                        "Cabina", checkCabina(), ventanaSize.width);
                    if (showCabinaPanel)
                    {
                        
                        GUIBuilder.createAccesField("Ancho", ancho, ancho >= xml.anchoMin, ventanaSize.width);
                        GUIBuilder.createInfoField(string.Format("(Ancho Mínimo {0} {1})", MetricsUtil.getUnitValue(xml.anchoMin), MetricsUtil.getUnitName(xml.anchoMin)), ventanaSize.width);

                        GUIBuilder.createAccesField("Profundidad", profundidad, profundidad >= xml.profundidadMin, ventanaSize.width);
                        GUIBuilder.createInfoField(string.Format("(Profundidad Mínima {0} {1})", MetricsUtil.getUnitValue(xml.profundidadMin), MetricsUtil.getUnitName(xml.profundidadMin)), ventanaSize.width);

                        //obstáculos
                        if (ficticia != null)
                        {
                            ficticia.dibujaObstaculos(ventanaSize);
                        }

                        //Pasamanos
                        if (pasamanos != null)
                        {
                            // Measured against the chosen cabin mesh, which matches the
                            // measurement in checkCabina.
                            float alturaPasamanos = EntidadUtil.calcularAlturaObjeto(pasamanos, mesh.gameObject, EntidadUtil.ALTURA_OBJETO.Inferior);
                            GUIBuilder.createAccesField("Altura Pasamanos", alturaPasamanos, 
                                alturaPasamanos >= xml.pasamanosAlturaMin && alturaPasamanos <= xml.pasamanosAlturaMax, ventanaSize.width);
                            GUIBuilder.createInfoField(string.Format("(mínimo {0} {1}, máximo {2} {3})", MetricsUtil.getUnitValue(xml.pasamanosAlturaMin), MetricsUtil.getUnitName(xml.pasamanosAlturaMin),
                                MetricsUtil.getUnitValue(xml.pasamanosAlturaMax), MetricsUtil.getUnitName(xml.pasamanosAlturaMax)), ventanaSize.width);
                        }
                        else
                        {
                            GUIBuilder.createNoPassLabel("La cabina del ascensor no cuenta con pasamanos.", ventanaSize.width);
                        }

                        //intercomunicador
                        if (xml.intercomunicador && intercomunicador == null)
                        {
                            GUIBuilder.createNoPassLabel("La cabina del ascensor no cuenta con intercomunicador.", ventanaSize.width);
                        }
                        else
                        {
                            SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
                            if(perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.AudicionReducida)
                            {
                                if (intercomunicadorVisual)
                                {
                                    GUIBuilder.createPassLabel("El intercomunicador es visual, lo que facilita la transmisión de información a personas con audición reducida", ventanaSize.width);
                                }
                                else
                                {
                                    GUIBuilder.createNoPassLabel("El intercomunicador debe ser visual para facilitar la transmisión de información a personas con audición reducida", ventanaSize.width);
                                }
                            }
                            
                        }
                        //botonera cabina
                        dibujaAccesibilidadBotones("Botonera Cabina", mesh.gameObject, botoneraCabina, botonesCabina, 
                            true, ventanaSize.width);

                        //Sonidos de la cabina
                        dibujaAccesibilidadSonidosCabina(ventanaSize);
                    }
                    GUIBuilder.endPanel();
                }
            }
            else
            {
                GUIBuilder.createNoPassLabel("El ascensor no cuenta con cabina", ventanaSize.width);
            }
        }
        

        //Puerta
        if (puerta != null)
        {
            GUIBuilder.beginPanel();
            showPuerta = GUIBuilder.createAccesFoldOutPanel(showPuerta,
                "Puerta", checkPuerta() == ACCESIBILIDAD.Total, ventanaSize.width);
            if (showPuerta)
            {
                // Passing noScroll as true makes the door draw inside this window's scroll view
                // rather than opening another one.
                puerta.dibujaVentanaAccesibilidad(true, ref scroll, ventanaSize);
            }
            GUIBuilder.endPanel();
        }
        else
        {
            GUIBuilder.createNoPassLabel("El ascensor no cuenta con puerta", ventanaSize.width);
        }

        //Botonera exterior
        dibujaAccesibilidadBotones("Botonera Exterior", gameObject, botoneraExterior, botonesExterior, false, ventanaSize.width);

        //Zona de Embarque
        dibujaAccesibilidadZonaEmbarque(ventanaSize, ref scroll);

        //Indicador de planta
        dibujaAccesibilidadIndicadorPlanta(ventanaSize.width);

        if (!noScroll)
        {
            GUIBuilder.EndScrollView();
        }

        return ret;
    }

    //Dibuja circulo para indicar si el ascensor tiene los sonidos necesarios para su accesibilidad
    private void dibujaAccesibilidadSonidosCabina(Rect windowSize)
    {
        // Users with any other profile do not see the sound panel at all.
        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.VisionReducida)
        {
            GUIBuilder.beginPanel();
            showPanelSonidos = GUIBuilder.createAccesFoldOutPanel(showPanelSonidos, "Sonidos", checkSonidosCabina(), windowSize.width);
            if (showPanelSonidos)
            {
                // A UnityEngine.Object in a boolean test is true only when a clip is assigned and
                // has not been destroyed.
                if (abriendo)    
                {
                    GUIBuilder.createPassLabel("La cabina tiene sonido de apertura de puertas", windowSize.width);
                }
                else
                {
                    GUIBuilder.createNoPassLabel("La cabina no tiene sonido de apertura de puertas", windowSize.width);
                }
                if (cerrando)
                {
                    GUIBuilder.createPassLabel("La cabina tiene sonido de cierre de puertas", windowSize.width);
                }
                else
                {
                    GUIBuilder.createNoPassLabel("La cabina no tiene sonido de cierre de puertas", windowSize.width);
                }
                if (subiendo)
                {
                    GUIBuilder.createPassLabel("La cabina tiene sonido de inicio de subida", windowSize.width);
                }
                else
                {
                    GUIBuilder.createNoPassLabel("La cabina no tiene sonido de inicio de subida", windowSize.width);
                }
                if (bajando)
                {
                    GUIBuilder.createPassLabel("La cabina tiene sonido de inicio de bajada", windowSize.width);
                }
                else
                {
                    GUIBuilder.createNoPassLabel("La cabina no tiene sonido de inicio de bajada", windowSize.width);
                }
            }
            GUIBuilder.endPanel();
        }
    }

    //Dibuja todo lo relativo a la zona de embarque
    private void dibujaAccesibilidadZonaEmbarque(Rect ventanaSize, ref Vector2 scroll)
    {
        // The panel is drawn even when no zone is assigned. In that case its header fails through
        // checkZonaEmbarque and the body explains why.
        GUIBuilder.beginPanel();
        showZonaEmbarque = GUIBuilder.createAccesFoldOutPanel(showZonaEmbarque,
            "Zona de Embarque", checkZonaEmbarque(), ventanaSize.width);
        if (showZonaEmbarque)
        {
            if (zonaEmbarque == null)
            {
                GUIBuilder.createNoPassLabel("El Ascensor no cuenta con la Zona de Embarque", ventanaSize.width);
            }
            else
            {
                zonaEmbarque.dibujaVentanaAccesibilidad(true, ref scroll, ventanaSize);
            }
        }
        GUIBuilder.endPanel();
    }

    //Dibuja la información sobre el indicador de planta
    private void dibujaAccesibilidadIndicadorPlanta(float width)
    {
        GUIBuilder.beginPanel();

        showIndicadorPlantaPanel = GUIBuilder.createAccesFoldOutPanel(showIndicadorPlantaPanel, "Indicador de Planta",
             checkAccesibilidadIndicadorPlanta(), width);
        if (showIndicadorPlantaPanel)
        {
            if (indicadorPlanta != null)
            {
                MeshRenderer mesh = MeshUtil.getBiggestMesh(indicadorPlanta);
                if (mesh != null)
                {
                    // Uses getMeshSize for the size, where the cabin uses getSize, so these two
                    // measurements can differ for the same object.
                    Vector3 size = MeshUtil.getMeshSize(mesh.gameObject);
                    GUIBuilder.createAccesField("Ancho:", size.x, size.x >= xml.indicadorPlanta.ancho, width);
                    GUIBuilder.createInfoField(string.Format("(ancho mínimo {0} {1})", 
                        MetricsUtil.getUnitValue(xml.indicadorPlanta.ancho), MetricsUtil.getUnitName(xml.indicadorPlanta.ancho)), width);

                    GUIBuilder.createAccesField("Alto:", size.y, size.y >= xml.indicadorPlanta.alto, width);
                    GUIBuilder.createInfoField(string.Format("(alto mínimo {0} {1})",
                        MetricsUtil.getUnitValue(xml.indicadorPlanta.alto), MetricsUtil.getUnitName(xml.indicadorPlanta.alto)), width);

                    // The indicator's height is measured from its largest mesh's bottom to this
                    // object's bottom.
                    float altura = EntidadUtil.calcularAlturaObjeto(mesh.gameObject, gameObject, EntidadUtil.ALTURA_OBJETO.Inferior);
                    GUIBuilder.createAccesField("Altura sobre el suelo:", altura, altura >= xml.indicadorPlanta.altura, width);
                    GUIBuilder.createInfoField(string.Format("(altura mínima {0} {1})",
                        MetricsUtil.getUnitValue(xml.indicadorPlanta.altura), MetricsUtil.getUnitName(xml.indicadorPlanta.altura)), width);
                }
                else
                {
                    GUIBuilder.createNoPassLabel("El indicador de planta no es una geometría válida", width);
                }
            }
            else
            {
                GUIBuilder.createNoPassLabel("El ascensor no cuenta con el indicador de planta", width);
            }

            //sonido del indicador de planta
            SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
            // The arrival sound is listed only for the Universal and VisionReducida profiles,
            // matching checkAccesibilidadIndicadorPlanta.
            if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.VisionReducida)
            {
                if (sonidoPlanta)
                {
                    GUIBuilder.createPassLabel("El ascensor tiene sonido de indicador de planta", width);
                }
                else
                {
                    GUIBuilder.createNoPassLabel("El ascensor no tiene sonido de indicador de planta", width);
                }
            }
        }
        GUIBuilder.endPanel();
    }

    //Dibuja la información acerca de las botoneras
    private void dibujaAccesibilidadBotones(string title, GameObject objetoInferior, GameObject botonera, Boton[] botones, 
        bool botonesCabina, float width)
    {
        if (botonera != null)
        {

            float altura = 0.0f;

            // The height is measured from the bottom of the panel to the bottom of objetoInferior.
            altura = EntidadUtil.calcularAlturaObjeto(botonera, objetoInferior, EntidadUtil.ALTURA_OBJETO.Inferior);


            GUIBuilder.beginPanel(1);

            if (botonesCabina)
            {
                showBotoneraCabinaPanel = GUIBuilder.createAccesFoldOutPanel(showBotoneraCabinaPanel, title,
                    checkAccesibilidadBotones(objetoInferior, botonera, botones), width);
            }
            else
            {
                showBotoneraExterior = GUIBuilder.createAccesFoldOutPanel(showBotoneraExterior, title,
                    checkAccesibilidadBotones(objetoInferior, botonera, botones), width);
            }

            // The body is drawn only when the fold-out flag that belongs to this panel is open.
            if ((botonesCabina && showBotoneraCabinaPanel) || (!botonesCabina && showBotoneraExterior))
            {
                GUIBuilder.createAccesField("Altura:", altura, altura >= xml.botones.alturaMin 
                    && altura <= xml.botones.alturaMax, width);
                GUIBuilder.createInfoField(string.Format("(altura mínima {0} {1}, máxima {2} {3})", 
                    MetricsUtil.getUnitValue(xml.botones.alturaMin), MetricsUtil.getUnitName(xml.botones.alturaMin),
                    MetricsUtil.getUnitValue(xml.botones.alturaMax), MetricsUtil.getUnitName(xml.botones.alturaMax)), width);

                if (botones != null && botones.Length > 0)
                {
                    SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
                    if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.VisionReducida)
                    {
                        // Null entries are skipped, and each button without Braille adds its own
                        // failing line.
                        foreach (Boton b in botones)
                        {
                            if (b != null && b.braille == false)
                            {
                                GUIBuilder.createNoPassLabel(b.name + " no tiene caracteres en Braille", width);
                            }
                        }
                    }

                    MeshRenderer mesh = null;
                    bool hayBoton = false;
                    foreach (Boton b in botones)
                    {
                        mesh = null;
                        if (b != null)
                        {
                            mesh = MeshUtil.getBiggestMesh(b.gameObject);
                        }

                        if (mesh != null)
                        {
                            hayBoton = true;
                            Vector3 size = MeshUtil.getMeshSize(mesh.gameObject);

                            // A button's size is the largest of its three extents. For example,
                            // extents of 0.02, 0.03 and 0.01 give 0.03, which must be strictly
                            // greater than the required diameter.
                            float tam = size.x;
                            if (size.z > tam)
                            {
                                tam = size.z;
                            }
                            if (size.y > tam)
                            {
                                tam = size.y;
                            }
                            GUIBuilder.createAccesField("Tamaño del botón '" + b.name + "'", tam, tam > xml.botones.diametro, width);
                        }
                    }

                    // hayBoton stays false when every entry is null or has no mesh, so such a
                    // panel reports that it has no buttons.
                    if (!hayBoton)
                    {
                        GUIBuilder.createNoPassLabel("La botonera no tiene botones", width);
                    }
                    else
                    {
                        GUIBuilder.createInfoField(string.Format("(Los botones deben tener un tamaño superior a {0} {1})", 
                            MetricsUtil.getUnitValue(xml.botones.diametro), MetricsUtil.getUnitName(xml.botones.diametro)), width);
                    }
                }
                else
                {
                    GUIBuilder.createNoPassLabel("La botonera no tiene botones", width);
                }
            }
            GUIBuilder.endPanel();
        }
        else
        {
            // title is placed inside the sentence, giving, for example, "El ascensor no cuenta con
            // la Botonera Exterior".
            GUIBuilder.createNoPassLabel("El ascensor no cuenta con la " + title, width);
        }
    }

    //True si los sonidos de la cabina cumplen con lo necesario
    private bool checkSonidosCabina()
    {
        // Passes at once for profiles other than Universal and VisionReducida. For those two
        // profiles, all four cabin clips must be assigned.
        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.VisionReducida)
        {
            if (!abriendo)
            {
                return false;
            }
            if (!cerrando)
            {
                return false;
            }
            if (!subiendo)
            {
                return false;
            }
            if (!bajando)
            {
                return false;
            }
        }
        return true;
    }

    //true si el indicador de planta es accesible según la normativa
    private bool checkAccesibilidadIndicadorPlanta()
    {
        // Reads xml without loading it, so cargaNormativa must have run before this. It fails when
        // the indicator or its mesh is missing, when the width, height or height above the floor
        // falls below the minimum, or when the arrival sound is missing for the vision profiles.
        if (indicadorPlanta != null)
        {
            MeshRenderer mesh = MeshUtil.getBiggestMesh(indicadorPlanta);
            if (mesh != null)
            {
                Vector3 size = MeshUtil.getMeshSize(mesh.gameObject);
                if (size.x < xml.indicadorPlanta.ancho)
                {
                    return false;
                }

                if (size.y < xml.indicadorPlanta.alto)
                {
                    return false;
                }

                float altura = EntidadUtil.calcularAlturaObjeto(mesh.gameObject, gameObject, EntidadUtil.ALTURA_OBJETO.Inferior);
                if (altura < xml.indicadorPlanta.altura)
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

        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.VisionReducida)
        {
            if (!sonidoPlanta)
            {
                return false;
            }
        }
        return true;
    }

    //True si la botonera es accesible
    private bool checkAccesibilidadBotones(GameObject objetoInferior, GameObject botonera, Boton[] botones)
    {
        // Loads the rules first, so this can be the first check that runs.
        cargaNormativa();

        if (botonera != null)
        {

            float altura = 0.0f;

            altura = EntidadUtil.calcularAlturaObjeto(botonera, objetoInferior, EntidadUtil.ALTURA_OBJETO.Inferior);

            // The allowed height range is inclusive at both ends. For example, with a minimum of
            // 0.8, a height of exactly 0.8 passes.
            if (altura < xml.botones.alturaMin || altura > xml.botones.alturaMax)
            {
                return false;
            }

            if (botones != null && botones.Length > 0)
            {
                SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
                if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.VisionReducida)
                {
                    foreach (Boton b in botones)
                    {
                        // Any single non-null button without Braille fails the whole panel, but
                        // only for the Universal and VisionReducida profiles.
                        if (b != null && b.braille == false)
                        {
                            return false;
                        }
                    }
                }
                    
                MeshRenderer mesh = null;
                bool hayBoton = false;
                foreach (Boton b in botones)
                {
                    mesh = null;
                    if (b != null)
                    {
                        mesh = MeshUtil.getBiggestMesh(b.gameObject);
                    }
                    
                    if (mesh != null)
                    {
                        hayBoton = true;
                        Vector3 size = MeshUtil.getMeshSize(mesh.gameObject);
                        
                        float tam = size.x;
                        if (size.z > tam)
                        {
                            tam = size.z;
                        }
                        if (size.y > tam)
                        {
                            tam = size.y;
                        }
                        // A size equal to the diameter fails, matching the strict comparison in
                        // the drawn panel. For example, with a diameter of 0.02, a button whose
                        // largest extent is 0.02 fails.
                        if (tam <= xml.botones.diametro)
                        {
                            return false;
                        }
                    }
                }
                // A null or empty array, or an array where no button has a mesh, means the panel
                // fails.
                if (!hayBoton)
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

    //True si la cabina es accesible según la normativa
    private bool checkCabina()
    {
        // Loads the rules, then returns true straight away when tieneCabina is false. Otherwise
        // the checks run in order: cabin present, mesh found, width, depth, obstacles, handrail,
        // intercom, visual intercom, cabin buttons and sounds. The first failure ends the check.
        cargaNormativa();
        if (tieneCabina)
        {
            if (cabina != null)
            {
                Ficticia ficticia = cabina.GetComponentInChildren<Ficticia>();
                MeshRenderer mesh = null;
                if (ficticia != null)
                {
                    MeshRenderer m = ficticia.gameObject.GetComponentInChildren<MeshRenderer>();
                    if (m != null)
                    {
                        mesh = m;
                    }

                }
                else
                {
                    mesh = MeshUtil.getBiggestMesh(cabina);
                }
                if (mesh != null)
                {

                    Vector3 meshSize = MeshUtil.getSize(mesh.gameObject, true);
                    float ancho = meshSize.x;
                    float profundidad = meshSize.z;

                    if (ancho < xml.anchoMin)
                    {
                        return false;
                    }
                    if (profundidad < xml.profundidadMin)
                    {
                        return false;
                    }
                    //obstaculos
                    if(ficticia != null && ficticia.checkAccesibilidad() == ACCESIBILIDAD.Nula)
                    {
                        return false;
                    }

                    //pasamanos
                    if (pasamanos != null)
                    {
                        // The handrail must lie within the inclusive range between the minimum and
                        // maximum heights, measured from the cabin mesh.
                        float alturaPasamanos = EntidadUtil.calcularAlturaObjeto(pasamanos, mesh.gameObject, EntidadUtil.ALTURA_OBJETO.Inferior);
                        if(alturaPasamanos < xml.pasamanosAlturaMin || alturaPasamanos > xml.pasamanosAlturaMax)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                    //intercomunicador
                    if (xml.intercomunicador && intercomunicador == null)
                    {
                        return false;
                    }
                    SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
                    if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.AudicionReducida)
                    {
                        if (!intercomunicadorVisual)
                        {
                            return false;
                        }
                    }

                    //botonera cabina
                    if (!checkAccesibilidadBotones(mesh.gameObject, botoneraCabina, botonesCabina))
                    {
                        return false;
                    }

                    //Accesibilidad de los sonidos
                    if (!checkSonidosCabina())
                    {
                        return false;
                    }
                }
                else
                {
                    // A cabin with no mesh to measure is not counted as accessible.
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    //Accesibilidad de la puerta
    private ACCESIBILIDAD checkPuerta()
    {
        // A missing door is treated as Nula, and checkAccesibilidad rejects that.
        if (puerta == null)
        {
            return ACCESIBILIDAD.Nula;
        }

        return puerta.checkAccesibilidad();
    }

    /// <summary>
    /// The result is either Nula or Total, with no partial level. The cabin is checked first, which
    /// also loads the rules used by the later checks. A door that returns anything other than Nula
    /// is accepted. The checks stop at the first failure.
    /// </summary>
    public override ACCESIBILIDAD checkAccesibilidad()
    {

        //Cabina
        if (!checkCabina())
        {
            return ACCESIBILIDAD.Nula;
        }
        //Puerta
        if (checkPuerta() == ACCESIBILIDAD.Nula)
        {
            return ACCESIBILIDAD.Nula;
        }

        //Botonera Exterior
        if (!checkAccesibilidadBotones(gameObject, botoneraExterior, botonesExterior) || !checkAccesibilidadIndicadorPlanta())
        {
            return ACCESIBILIDAD.Nula;
        }

        //Zona de Embarque
        if (!checkZonaEmbarque())
        {
            return ACCESIBILIDAD.Nula;
        }


        return ACCESIBILIDAD.Total;
    }

    /// <summary>
    /// Any result from the zone other than Nula counts as a pass, so a partial result is accepted.
    /// </summary>
    public bool checkZonaEmbarque()
    {
        if (zonaEmbarque == null)
        {
            return false;
        }

        ACCESIBILIDAD a = zonaEmbarque.checkAccesibilidad();
        if (a == ACCESIBILIDAD.Nula)
        {
            return false;
        }
        return true;
    }
}
/// <summary>
/// A clickable button that forwards clicks to its associated entity and is graded on Braille.
/// </summary>
[AddComponentMenu("")]
public class Boton : Mecanismo, EntidadAccionable {

    //Entidad que activara el boton al ser pulsado
    public Entidad entidadAsociada;
    /// <summary>
    /// This one flag is all the Braille checks here read.
    /// </summary>
    public bool braille = false;

    /// <summary>
    /// The name shown for this button through getNombre.
    /// </summary>
    public string nombre = "Botón";

    public override string getNombre()
    {
        return nombre;
    }

    public string getNombreAccion()
    {
        return "Pulsar";
    }

    /// <summary>
    /// Draws the Braille row only for the Universal and VisionReducida profiles. The method returns
    /// true no matter what it drew.
    /// </summary>
    public override bool dibujaVentanaAccesibilidad(bool noScroll, ref Vector2 scroll, Rect ventanaSize)
    {
        base.dibujaVentanaAccesibilidad(noScroll, ref scroll, ventanaSize);

        SimuldivUsuarios.PERFILES perfil = SimuldivPrefs.getPerfilUsuario();
        if (perfil == SimuldivUsuarios.PERFILES.Universal || perfil == SimuldivUsuarios.PERFILES.VisionReducida)
        {
            if (!braille)
            {
                GUIBuilder.createNoPassLabel("El Botón no tiene caracteres Braille", ventanaSize.width);
            }
            else
            {
                GUIBuilder.createPassLabel("El Botón tiene caracteres Braille", ventanaSize.width);
            }
        }

        return true;
    }

    public override ACCESIBILIDAD checkAccesibilidad()
    {
        // A failure from the base check decides the result before Braille is looked at.
        ACCESIBILIDAD a = base.checkAccesibilidad();
        if(a == ACCESIBILIDAD.Nula)
        {
            return ACCESIBILIDAD.Nula;
        }

        // Braille is required here for every profile, while the lift's button checks require it
        // only for the vision-related profiles.
        if (!braille)
        {
            return ACCESIBILIDAD.Nula;
        }
        return ACCESIBILIDAD.Total;
    }

    //Ejecuta la accion de este elemento: activar su entidad asociada
    public void ejecutarAccion()
    {
        // An associated entity that is not actionable, or that is null, makes the press do
        // nothing. For a cabin button, this calls the target floor's Ascensor.ejecutarAccion.
        if (entidadAsociada is EntidadAccionable)
        {
            EntidadAccionable e = entidadAsociada as EntidadAccionable;
            e.ejecutarAccion();
        }
    }

    /// <summary>
    /// Returns true, and setAccionable does nothing, so a button cannot be switched off.
    /// </summary>
    public bool isAccionable()
    {
        return true;
    }

    //No se puede cambiar la accionabilidad porque es el propio botón el accionable
	public void setAccionable(bool accionable)
    {
    }
}
