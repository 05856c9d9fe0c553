/*
 * On start, configures the required HingeJoint to swing about the up axis, with a spring whose
 * strength and damping come from SPRING and DAMPER.
 */
using UnityEngine;

[AddComponentMenu("")]
[RequireComponent(typeof(HingeJoint))]
public class PuertaAbatible: Entidad {

	private const float SPRING = 6.0f;
	private const float DAMPER = 3.0f;

	private HingeJoint joint;

	public override void Start(){
		base.Start();
		joint = hingeJoint;
		joint.axis = Vector3.up;
		joint.useSpring = true;

		// Necesario re-asignar
		JointSpring spring = joint.spring;
		spring.spring = SPRING;
		spring.damper = DAMPER;
		joint.spring = spring;	
	}

	public override string getNombre(){
		return "Puerta Abatible";
	}
}
