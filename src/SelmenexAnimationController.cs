/*
 * Plays the wheelchair rider's animations in response to the chair's movement delegates, which
 * Start subscribes to. When nothing is playing, each motion handler plays a transition clip and
 * queues that motion's loop after it; otherwise it crossfades straight to the loop. Per-motion
 * flags make repeated calls, which the chair makes every physics step while input lasts, start the
 * clip only once. Parar clears the flags and plays the stop clips. currentAnimState keeps the
 * state of the last queued loop so Parar can let it finish instead of repeating.
 */
using UnityEngine;

[AddComponentMenu("")]
[RequireComponent(typeof(Animation))]
public class SelmenexAnimationController : MonoBehaviour {

    private const string ANIM_STOP_TO_RUN = "StopToRun";
    private const string ANIM_RUNNING_LOOP = "Running_Loop";
    private const string ANIM_RUN_TO_STOP = "RunToStop";
    private const string ANIM_STOP_TO_READY = "StopToReady";
    private const string ANIM_READY_TO_RUN = "ReadyToRun";
    private const string ANIM_RUN_TO_READY = "RunToReady";
    private const string ANIM_READY_TO_TURN_LEFT_LOOP = "ReadyToTurnLeft_Loop";
    private const string ANIM_READY_TO_TURN_RIGHT_LOOP = "ReadyToTurnRight_Loop";
    private const string ANIM_RUNNING_BACK_LOOP = "RunningBack_Loop";
    private const string ANIM_READY_TO_STOP = "ReadyToStop";
    private const string ANIM_READY = "Ready";

    /// <summary>
    /// Must be assigned before Start, which subscribes the handlers to its delegates.
    /// </summary>
    public SillaRuedas sillaRuedas;

    private Animation thisAnimation;

    /// <summary>
    /// Each flag becomes true when its motion's clip is started and is cleared only in Parar.
    /// </summary>
    private bool avanzar = false;
    private bool girarDerecha = false;
    private bool girarIzquierda = false;
    private bool retroceder = false;
    private bool frenar = false;
    /// <summary>
    /// State returned by the last PlayQueued call; it stays null until a queued loop has been
    /// started.
    /// </summary>
    private AnimationState currentAnimState;

	// Use this for initialization
	void Start () {
        thisAnimation = animation;
        
        // Handlers are added with += and are never removed in this class.
        sillaRuedas.eventoAvanzar += new SillaRuedas.Avanzar(Avanzar);
        sillaRuedas.eventoParar += new SillaRuedas.Parar(Parar);
        sillaRuedas.eventoGirarDerecha += new SillaRuedas.GirarDerecha(GirarDerecha);
        sillaRuedas.eventoGirarIzquierda += new SillaRuedas.GirarIzquierda(GirarIzquierda);
        sillaRuedas.eventoRetroceder += new SillaRuedas.Retroceder(Retroceder);
        configAnimations();
	}

    private void configAnimations() {

        // Speed 2 doubles the playback rate, so a 1 s clip plays in 0.5 s.
        thisAnimation[ANIM_STOP_TO_RUN].speed = 2;
        thisAnimation[ANIM_RUNNING_LOOP].speed = 2;
        thisAnimation[ANIM_STOP_TO_READY].speed = 2;
        thisAnimation[ANIM_READY_TO_STOP].speed = 2;

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Starting from idle it plays StopToRun and then Running_Loop; from any playing clip, such as
    /// a turn loop, it crossfades to Running_Loop.
    /// </summary>
    void Avanzar() {
        if (!avanzar) {
            avanzar = true;
            if (!thisAnimation.isPlaying)
            {
                thisAnimation.Play(ANIM_STOP_TO_RUN);
                currentAnimState = thisAnimation.PlayQueued(ANIM_RUNNING_LOOP);
                // Speed is set again on the state PlayQueued returned, so the queued running loop
                // also plays at double rate.
                currentAnimState.speed = 2;
            }
            else
            {
                thisAnimation.CrossFade(ANIM_RUNNING_LOOP);
            }
        }
    }

    /// <summary>
    /// Starting from idle it goes through StopToReady before the backward loop, unlike forward
    /// motion.
    /// </summary>
    void Retroceder()
    {
        if (!retroceder) {
            retroceder = true;
            if (!thisAnimation.isPlaying)
            {
                thisAnimation.Play(ANIM_STOP_TO_READY);
                currentAnimState = thisAnimation.PlayQueued(ANIM_RUNNING_BACK_LOOP);
            }
            else
            {
                thisAnimation.CrossFade(ANIM_RUNNING_BACK_LOOP);
            }
        }
    }

    /// <summary>
    /// The two blocks are independent. If forward and another motion are both flagged, the Play of
    /// ReadyToStop follows the RunToStop crossfade, and Play stops the other clips in the same
    /// layer.
    /// </summary>
    void Parar() {
        if (avanzar)
        {
            avanzar = false;
            if (currentAnimState != null)
            {
                // Once makes the looping state end after its current cycle instead of repeating.
                currentAnimState.wrapMode = WrapMode.Once;
            }
            thisAnimation.CrossFade(ANIM_RUN_TO_STOP);
        }

        // The frenar flag is cleared here as well, so Frenar can crossfade again after a stop.
        if (girarDerecha || girarIzquierda || retroceder || frenar)
        {
            girarDerecha = false;
            girarIzquierda = false;
            retroceder = false;
            frenar = false;
            if (currentAnimState != null)
            {
                currentAnimState.wrapMode = WrapMode.Once;
            }
            thisAnimation.Play(ANIM_READY_TO_STOP);
        }
    }

    /// <summary>
    /// Starting from idle it plays StopToReady first, then loops the left turn.
    /// </summary>
    void GirarIzquierda()
    {
        if (!girarIzquierda) {
            girarIzquierda = true;
            if (!thisAnimation.isPlaying)
            {
                thisAnimation.Play(ANIM_STOP_TO_READY);
                currentAnimState = thisAnimation.PlayQueued(ANIM_READY_TO_TURN_LEFT_LOOP);
            }
            else
            {
                thisAnimation.CrossFade(ANIM_READY_TO_TURN_LEFT_LOOP);
            }
        }
    }

    void GirarDerecha()
    {
        if (!girarDerecha)
        {
            girarDerecha = true;
            if (!thisAnimation.isPlaying)
            {
                thisAnimation.Play(ANIM_STOP_TO_READY);
                currentAnimState = thisAnimation.PlayQueued(ANIM_READY_TO_TURN_RIGHT_LOOP);
            }
            else
            {
                thisAnimation.CrossFade(ANIM_READY_TO_TURN_RIGHT_LOOP);
            }
        }
    }

    /// <summary>
    /// Only crossfades to Ready; its flag stays set until Parar clears it.
    /// </summary>
    void Frenar()
    {
        if (!frenar)
        {
            frenar = true;
            thisAnimation.CrossFade(ANIM_READY);
        }
    }

}
