/*
 * Turns the attached transform from mouse plus cInput look axes each LateUpdate while user control
 * is enabled. It accumulates yaw and pitch and clamps each to its min/max range.
 */
using UnityEngine;

/// <summary>
/// Rotación de la cámara mediante el ratón o el pad
/// </summary>
[AddComponentMenu("")]
public class MouseLook : MonoBehaviour
{

	private float rotationX = 0F;
	private float rotationY = 0F;

	public float sensitivityX = 15;
	public float sensitivityY = 15;
	public float minimumX = -360;
	public float maximumX = 360;
	public float minimumY = -60;
	public float maximumY = 60;

	void LateUpdate ()
	{
		//Tiene que haber control del usuario
		if(!ControlsManager.isUserControlEnabled())
		{
			return;
		}

		float mouseMoveX = Input.GetAxis("Mouse X") * sensitivityX;
		mouseMoveX += cInput.GetAxis("HorizontalView") * sensitivityX;
		rotationX += mouseMoveX;
		rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
		
		float mouseMoveY = Input.GetAxis("Mouse Y") * sensitivityY;
		mouseMoveY += cInput.GetAxis("VerticalView") * sensitivityY;
		rotationY += mouseMoveY;
		rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
		
		// Pitch is negated so moving up looks up; e.g. rotationY 30 gives an X angle of -30,
		// tilting the view upward.
		transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);

	}
}
