/*
 * Drives a wheelchair rigidbody on four WheelColliders from the Vertical and Horizontal input axes
 * on each physics step. Rear-wheel motor and brake torque move it, and the front wheel transforms
 * are rotated to show steering. With no forward input and near-zero velocity it spins in place:
 * sideways friction is removed and torque is applied. Each motion first raises its animation
 * delegate. While the matching wait flag is set, the first steps return without force until a 0.1
 * s coroutine clears the flag, and desacelerar sets the flags again. Setters rescale the chassis
 * and wheels from measured mesh sizes, and restablecerConfiguracion restores the defaults.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
[RequireComponent(typeof(Rigidbody))]
public class SillaRuedas : Usuario {

    /// <summary>
    /// Point the first-person camera is moved to when it is attached.
    /// </summary>
    public Transform posCamera;
    /// <summary>
    /// The front wheels are only turned for steering; the rear pair receives all motor and brake
    /// torque.
    /// </summary>
    public WheelCollider ruedaIzquierda;
    public WheelCollider ruedaDerecha;
    public WheelCollider ruedaTraseraIzquierda;
    public WheelCollider ruedaTraseraDerecha;
    public Transform posSuelo;
    /// <summary>
    /// Applied to the rigidbody in Start.
    /// </summary>
    public Vector3 centerOfMass = Vector3.zero;
    /// <summary>
    /// Both rpm limits are compared with the rear right wheel's rpm only.
    /// </summary>
    public float rpmMaxForward = 100;
    public float rpmMaxBackward = 50;
    /// <summary>
    /// Scales the forward axis into motor torque: an axis of 0.5 gives 250.
    /// </summary>
    public float speed = 500;
    public float maxSteerAngle = 30;
    /// <summary>
    /// Brake torque applied whenever the chair is left idle.
    /// </summary>
    public float decelerationForce = 500;
    /// <summary>
    /// Brake torque used when reversing against the current roll or when over an rpm limit.
    /// </summary>
    private float brakeForce = 1000;

	/// <summary>
	/// Torque per unit of horizontal axis when spinning in place; an axis of -1 gives (0, -5, 0).
	/// </summary>
	public Vector3 fuerzaGiro = new Vector3(0, 5, 0);
	private float motorForce;
    private Rigidbody thisRigidBody;
    /// <summary>
    /// Set while turn friction is applied; the next FixedUpdate restores normal friction before it
    /// chooses what to do.
    /// </summary>
    private bool girando = false;


    //Para pruebas de dimensiones
    public Transform ejeDelanteroDerecho;
    public Transform ejeDelanteroIzquierdo;
    public Transform ejeTraseroDerecho;
    public Transform ejeTraseroIzquierdo;
    public Transform escalable;


    //Eventos para pruebas de animación
    public delegate void Avanzar();
    public Avanzar eventoAvanzar;

    public delegate void Parar();
    public Parar eventoParar;

    public delegate void GirarIzquierda();
    public GirarIzquierda eventoGirarIzquierda;

    public delegate void GirarDerecha();
    public GirarDerecha eventoGirarDerecha;

    public delegate void Retroceder();
    public Retroceder eventoRetroceder;

    public delegate void Frenar();
    public Frenar eventoFrenar;

    /// <summary>
    /// While true, a motion returns without force on its steps until the coroutine clears the flag.
    /// The Start flags keep that coroutine from being launched more than once per wait.
    /// </summary>
    private bool waitForAnimationTurn = true;
    private bool waitForAnimationForward = true;
    private bool turnCoroutineStart = false;
    private bool forwardCoroutineStart = false;

    /// <summary>
    /// Dead zone: axis values below 0.05 in magnitude count as no input.
    /// </summary>
    private const float MARGEN_AXIS = 0.05f;

    /// <summary>
    /// Seconds each wait lasts before force is applied.
    /// </summary>
    private const float RETRASO_ACELERACION = 0.1f;

    /// <summary>
    /// Defaults applied by restablecerConfiguracion.
    /// </summary>
    private const float ANCHO_DEF = 0.5786158f;
    private const float LARGO_DEF = 1.051867f;
    private const float PESO_DEF = 25f;
    private const float DIAMETRO_DELANTERA_DEF = 0.1857809f;
    private const float DIAMETRO_TRASERA_DEF = 0.5881442f;

    public override void Start() {
        // base.Start runs first; the rigidbody is then cached and its center of mass set.
        base.Start();
        thisRigidBody = rigidbody;
        thisRigidBody.centerOfMass = centerOfMass;
    }

    public GameObject persona;
    public GameObject chasis;

    private void configNormalFriction(ref WheelFrictionCurve forwardFriction, ref WheelFrictionCurve sidewaysFriction) {
        forwardFriction.stiffness = 1;
        sidewaysFriction.stiffness = 1;
    }

    /// <summary>
    /// Zero sideways stiffness lets the wheels slide sideways, so the applied torque can rotate the
    /// chassis in place.
    /// </summary>
    private void configTurnFriction(ref WheelFrictionCurve forwardFriction, ref WheelFrictionCurve sidewaysFriction)
    {
        forwardFriction.stiffness = 1;
        sidewaysFriction.stiffness = 0;
    }

    /// <summary>
    /// WheelFrictionCurve is a struct, so each curve is copied out, changed and assigned back;
    /// changing only the copy would leave the collider unchanged.
    /// </summary>
    private void normalFriction() {
        WheelFrictionCurve forwardFriction = ruedaDerecha.forwardFriction;
        WheelFrictionCurve sidewaysFriction = ruedaDerecha.sidewaysFriction;
        configNormalFriction(ref forwardFriction, ref sidewaysFriction);
        ruedaDerecha.forwardFriction = forwardFriction;
        ruedaDerecha.sidewaysFriction = sidewaysFriction;

        forwardFriction = ruedaIzquierda.forwardFriction;
        sidewaysFriction = ruedaIzquierda.sidewaysFriction;
        configNormalFriction(ref forwardFriction, ref sidewaysFriction);
        ruedaIzquierda.forwardFriction = forwardFriction;
        ruedaIzquierda.sidewaysFriction = sidewaysFriction;

        forwardFriction = ruedaTraseraDerecha.forwardFriction;
        sidewaysFriction = ruedaTraseraDerecha.sidewaysFriction;
        configNormalFriction(ref forwardFriction, ref sidewaysFriction);
        ruedaTraseraDerecha.forwardFriction = forwardFriction;
        ruedaTraseraDerecha.sidewaysFriction = sidewaysFriction;

        forwardFriction = ruedaTraseraIzquierda.forwardFriction;
        sidewaysFriction = ruedaTraseraIzquierda.sidewaysFriction;
        configNormalFriction(ref forwardFriction, ref sidewaysFriction);
        ruedaTraseraIzquierda.forwardFriction = forwardFriction;
        ruedaTraseraIzquierda.sidewaysFriction = sidewaysFriction;
    }

    private void turnFriction()
    {
        WheelFrictionCurve forwardFriction = ruedaDerecha.forwardFriction;
        WheelFrictionCurve sidewaysFriction = ruedaDerecha.sidewaysFriction;
        configTurnFriction(ref forwardFriction, ref sidewaysFriction);
        ruedaDerecha.forwardFriction = forwardFriction;
        ruedaDerecha.sidewaysFriction = sidewaysFriction;

        forwardFriction = ruedaIzquierda.forwardFriction;
        sidewaysFriction = ruedaIzquierda.sidewaysFriction;
        configTurnFriction(ref forwardFriction, ref sidewaysFriction);
        ruedaIzquierda.forwardFriction = forwardFriction;
        ruedaIzquierda.sidewaysFriction = sidewaysFriction;

        forwardFriction = ruedaTraseraDerecha.forwardFriction;
        sidewaysFriction = ruedaTraseraDerecha.sidewaysFriction;
        configTurnFriction(ref forwardFriction, ref sidewaysFriction);
        ruedaTraseraDerecha.forwardFriction = forwardFriction;
        ruedaTraseraDerecha.sidewaysFriction = sidewaysFriction;

        forwardFriction = ruedaTraseraIzquierda.forwardFriction;
        sidewaysFriction = ruedaTraseraIzquierda.sidewaysFriction;
        configTurnFriction(ref forwardFriction, ref sidewaysFriction);
        ruedaTraseraIzquierda.forwardFriction = forwardFriction;
        ruedaTraseraIzquierda.sidewaysFriction = sidewaysFriction;
    }


    void FixedUpdate() {

        // Friction is reset every step; the spin-in-place branch reapplies turn friction when it
        // is taken.
        if (girando)
        {
            girando = false;
            normalFriction();
        }

        float forwardAxis = 0;
        float horizontalAxis = 0;

        // With control disabled both axes stay 0, so the chair decelerates.
        if (ControlsManager.isUserControlEnabled())
        {
            forwardAxis = cInput.GetAxis("Vertical");
            horizontalAxis = cInput.GetAxis("Horizontal");
        }

        // Trace: forward 1 and horizontal 0 skip this branch. The next one sets motorForce to 500,
        // and with rear rpm at or above -1 it accelerates.
        if (Mathf.Abs(forwardAxis) < MARGEN_AXIS && Mathf.Abs(horizontalAxis) < MARGEN_AXIS)
        {
            desacelerar();
        }
        else if (Mathf.Abs(forwardAxis) >= MARGEN_AXIS)
        {
            // The brakes are released on every step with forward input, so a brake set below lasts
            // a single step unless set again.
            ruedaTraseraIzquierda.brakeTorque = 0;
            ruedaTraseraDerecha.brakeTorque = 0;

            motorForce = forwardAxis * speed;
            if (motorForce >= 0)
            {
                // Pushing forward while still rolling back faster than 1 rpm brakes first; the ±1
                // rpm band tolerates near-still wheels.
                if (ruedaTraseraDerecha.rpm < -1)
                {
                    frenar();
                }
                else
                {
                    acelerar();
                }
            }
            else
            {
                if (ruedaTraseraDerecha.rpm > 1)
                {
                    frenar();
                }
                else
                {
                    atrasAcelerar();
                }
            }
            // Right steering is cut to 75%: with maxSteerAngle 30, horizontal 1 gives 22.5° and
            // horizontal -1 gives -30°.
            float steerAngle = horizontalAxis * maxSteerAngle;
            if (steerAngle > 0)
            {
                steerAngle *= 0.75f;
            }
            // Only the wheel transforms are rotated; no steerAngle is set on the colliders here.
            ruedaIzquierda.transform.localEulerAngles = Vector3.up * steerAngle;
            ruedaDerecha.transform.localEulerAngles = Vector3.up * steerAngle;
        }
        else
        {
           
            // Spin in place needs world-space velocity under 0.1 on both x and z. Otherwise, or
            // when the horizontal axis is also in the dead zone, it decelerates.
            if (Mathf.Abs(horizontalAxis) >= MARGEN_AXIS && Mathf.Abs(thisRigidBody.velocity.z) < 0.1)
            {
                if (Mathf.Abs(thisRigidBody.velocity.x) < 0.1)
                {
                    ruedaTraseraIzquierda.brakeTorque = 0;
                    ruedaTraseraDerecha.brakeTorque = 0;
                    motorForce = 0;
                    ruedaTraseraIzquierda.motorTorque = 0;
                    ruedaTraseraDerecha.motorTorque = 0;
                    if (!girando)
                    {
                        girando = true;
                        turnFriction();
                    }
                    if (horizontalAxis > 0)
                    {
                        girarDerecha(horizontalAxis);
                    }
                    else
                    {
                        girarIzquierda(horizontalAxis);
                    }
                    // Returning skips the desacelerar call below.
                    return;
                }
            }
            desacelerar();
        }
    }

    /// <summary>
    /// Angles the front wheels in opposite directions: hAxis 1 gives +60° on the left wheel and
    /// -60° on the right.
    /// </summary>
    private void girarDerecha(float hAxis)
    {
        float turnAngle = hAxis * maxSteerAngle * 2;
        ruedaIzquierda.transform.localEulerAngles = Vector3.up * turnAngle;
        ruedaDerecha.transform.localEulerAngles = -Vector3.up * turnAngle;

        // With no subscriber there is no wait, and torque is applied on the first step.
        if (eventoGirarDerecha != null)
        {
            eventoGirarDerecha();
            // While waiting, the delegate is still raised every step, but no torque is applied
            // until the coroutine clears the flag.
            if (waitForAnimationTurn)
            {
                
                if (!turnCoroutineStart)
                {
                    turnCoroutineStart = true;
                    StartCoroutine(waitForAnimationTurnCO());
                }
                return;
            }
        }

        // Torque about the vertical axis, scaled by the input.
        thisRigidBody.AddTorque((fuerzaGiro * hAxis));

    }

    private void girarIzquierda(float hAxis)
    {
        float turnAngle = hAxis * maxSteerAngle * 2;
        ruedaIzquierda.transform.localEulerAngles = -Vector3.up * turnAngle;
        ruedaDerecha.transform.localEulerAngles = Vector3.up * turnAngle;

        if (eventoGirarIzquierda != null)
        {
            eventoGirarIzquierda();
            if (waitForAnimationTurn)
            {
                if (!turnCoroutineStart)
                {
                    turnCoroutineStart = true;
                    StartCoroutine(waitForAnimationTurnCO());
                }
                return;
            }
        }

        thisRigidBody.AddTorque(fuerzaGiro * hAxis);
    }

    /// <summary>
    /// Raises the forward event and, once the wait is over, drives both rear wheels below
    /// rpmMaxForward. At or above that limit it brakes for the step instead.
    /// </summary>
    private void acelerar()
    {
        if (eventoAvanzar != null)
        {
            eventoAvanzar();

            if (waitForAnimationForward)
            {

                if (!forwardCoroutineStart)
                {
                    forwardCoroutineStart = true;
                    StartCoroutine(waitForAnimationForwardCO());
                }
                return;
            }
        }

        if (ruedaTraseraDerecha.rpm < rpmMaxForward)
        {
            ruedaTraseraIzquierda.motorTorque = motorForce;
            ruedaTraseraDerecha.motorTorque = motorForce;
        }
        else {
            ruedaTraseraDerecha.brakeTorque = brakeForce;
            ruedaTraseraIzquierda.brakeTorque = brakeForce;
        }
    }

    /// <summary>
    /// Clears both flags after the delay; the wait flag stays false until desacelerar sets it
    /// again.
    /// </summary>
    private IEnumerator waitForAnimationTurnCO() {
        yield return new WaitForSeconds(RETRASO_ACELERACION);
        turnCoroutineStart = false;
        waitForAnimationTurn = false;
    }

    private IEnumerator waitForAnimationForwardCO()
    {
        yield return new WaitForSeconds(RETRASO_ACELERACION);
        forwardCoroutineStart = false;
        waitForAnimationForward = false;
    }

    /// <summary>
    /// Setting both wait flags here means each new start after an idle step waits 0.1 s again.
    /// eventoParar is raised on every idle step.
    /// </summary>
    private void desacelerar()
    {
        waitForAnimationTurn = true;
        waitForAnimationForward = true;
        if (eventoParar != null)
        {
            eventoParar();
        }

        ruedaTraseraIzquierda.motorTorque = 0;
        ruedaTraseraDerecha.motorTorque = 0;
        ruedaTraseraDerecha.brakeTorque = decelerationForce;
        ruedaTraseraIzquierda.brakeTorque = decelerationForce;
    }

    /// <summary>
    /// Reverse uses the turn wait flag and coroutine. motorForce is negative here, and the limit
    /// compares the rpm's magnitude with rpmMaxBackward.
    /// </summary>
    private void atrasAcelerar()
    {
        if (eventoRetroceder != null)
        {
            eventoRetroceder();
            if (waitForAnimationTurn)
            {   
                // Uses the turn flag and, as the turns do, starts its coroutine only once while
                // waiting.
                if (!turnCoroutineStart)
                {
                    turnCoroutineStart = true;
                    StartCoroutine(waitForAnimationTurnCO());
                }
                return;
            }
        }

        if (Mathf.Abs(ruedaTraseraDerecha.rpm) < rpmMaxBackward)
        {
            ruedaTraseraIzquierda.motorTorque = motorForce;
            ruedaTraseraDerecha.motorTorque = motorForce;
        }
        else
        {
            ruedaTraseraDerecha.brakeTorque = brakeForce;
            ruedaTraseraIzquierda.brakeTorque = brakeForce;
        }
    }

    /// <summary>
    /// Cuts motor torque and applies full brake torque on both rear wheels for this step.
    /// </summary>
    private void frenar()
    {
        if (eventoFrenar != null)
        {
            eventoFrenar();
        }

        ruedaTraseraIzquierda.motorTorque = 0;
        ruedaTraseraDerecha.motorTorque = 0;
        ruedaTraseraIzquierda.brakeTorque = brakeForce;
        ruedaTraseraDerecha.brakeTorque = brakeForce;
    }


    /// <summary>
    /// Parents the camera to the chair and moves it to posCamera.
    /// </summary>
    public override void attachFirstPersonCamera(Transform camera)
    {
        camera.parent = transform;
        camera.position = posCamera.position;
    }


    //-----Cosas para probar dimensiones-------

    public void setAncho(float ancho) {
        Transform escalableT = escalable.transform;
        Vector3 scale = escalableT.localScale;
        float anchoActual = getAncho();
        // Proportional rescale: x scale 1, measured width 0.6 and target 0.3 give 0.5.
        float valorEscala = (scale.x * ancho) / anchoActual;
        escalableT.localScale = new Vector3(valorEscala, escalableT.localScale.y, escalableT.localScale.z);
    }

    /// <summary>
    /// Width is the x extent that MeshUtil.getMeshSize returns for chasis.
    /// </summary>
    public float getAncho() {
        return MeshUtil.getMeshSize(chasis).x;
    }

    public void setLargo(float largo) {
        Transform escalableT = escalable.transform;
        Vector3 scale = escalableT.localScale;
        float largoActual = getLargo();
        // Same proportion on z, using the chasis length from getLargo.
        float valorEscala = (scale.z * largo) / largoActual;
        escalableT.localScale = new Vector3(escalableT.localScale.x, escalableT.localScale.y, valorEscala);

        // After the rescale, each wheel collider is moved onto its axle marker transform.
        ruedaDerecha.transform.position = ejeDelanteroDerecho.position;
        ruedaIzquierda.transform.position = ejeDelanteroIzquierdo.position;
        ruedaTraseraIzquierda.transform.position = ejeTraseroIzquierdo.position;
        ruedaTraseraDerecha.transform.position = ejeTraseroDerecho.position;
    }

    public float getLargo()
    {
        return MeshUtil.getMeshSize(chasis).z;
    }

    /// <summary>
    /// Weight maps straight to the rigidbody mass.
    /// </summary>
    public void setPeso(float peso) {
        rigidbody.mass = peso;
    }

    public float getPeso() {
        return rigidbody.mass;
    }

    public void setDiametroRuedasDelanteras(float diametro) {
        Vector3 scale = ruedaDerecha.transform.localScale;
        float diametroActual = getDiametroRuedasDelanteras();
        // The new scale goes on both y and z so the wheel stays round; x is left as it was.
        float valorEscala = (scale.y * diametro)/diametroActual;
        ruedaDerecha.transform.localScale = new Vector3(ruedaDerecha.transform.localScale.x, valorEscala, valorEscala);
        ruedaIzquierda.transform.localScale = new Vector3(ruedaIzquierda.transform.localScale.x, valorEscala, valorEscala);
    }

    public float getDiametroRuedasDelanteras() {
        return MeshUtil.getMeshSize(ruedaDerecha.gameObject).y;
    }

    public void setDiametroRuedasTraseras(float diametro)
    {
        Vector3 scale = ruedaTraseraDerecha.transform.localScale;
        float diametroActual = getDiametroRuedasTraseras();
        // Same proportion as the front wheels, measured on the rear right wheel and applied to
        // both rear wheels.
        float valorEscala = (scale.y * diametro) / diametroActual;
        ruedaTraseraDerecha.transform.localScale = new Vector3(ruedaTraseraDerecha.transform.localScale.x, valorEscala, valorEscala);
        ruedaTraseraIzquierda.transform.localScale = new Vector3(ruedaTraseraIzquierda.transform.localScale.x, valorEscala, valorEscala);
    }

    public float getDiametroRuedasTraseras()
    {
        return MeshUtil.getMeshSize(ruedaTraseraDerecha.gameObject).y;
    }

    /// <summary>
    /// Each setter measures the current size first, so the defaults are reached from whatever size
    /// is there now.
    /// </summary>
    public void restablecerConfiguracion() {
        setAncho(ANCHO_DEF);
        setLargo(LARGO_DEF);
        setPeso(PESO_DEF);
        setDiametroRuedasDelanteras(DIAMETRO_DELANTERA_DEF);
        setDiametroRuedasTraseras(DIAMETRO_TRASERA_DEF);
    }

}
