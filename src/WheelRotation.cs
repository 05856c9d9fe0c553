/*
 * Spins the wheel mesh about its collider's center on each physics step, to match the
 * WheelCollider's reported rpm.
 */
using UnityEngine;

[AddComponentMenu("")]
public class WheelRotation : MonoBehaviour {
	public WheelCollider wCollider;
	private Transform thisTransform;
	private float rotationValue;
	
	void Start(){
		thisTransform = transform;
	}
	
	void FixedUpdate(){
		// rpm × 360/60 gives degrees per second, so 100 rpm is 600°/s, or 12° per 0.02 s step.
		rotationValue = wCollider.rpm * 6f * Time.deltaTime;
		thisTransform.RotateAround(wCollider.transform.position, thisTransform.right, rotationValue);
	}
}
