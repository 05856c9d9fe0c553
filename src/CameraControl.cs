/*
 * Moves and turns the attached transform each LateUpdate from mouse plus cInput axes, but only
 * while user control is enabled and a mouse button or mapped key is held. Left moves forward and
 * yaws, right strafes and rises, and anything else yaws and pitches. Rotation is always rebuilt
 * from mHdg and mPitch with zero roll.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CameraControl : MonoBehaviour
{
	
	/// <summary>
	/// Starts at 0 whatever the initial rotation, so the first turn snaps the view to heading 0
	/// plus the input.
	/// </summary>
	float mHdg;
	float mPitch;
	
	public float sensitivityX = 1;
	public float sensitivityY = 1;
	
	void LateUpdate()
	{
		//Tiene que haber control del usuario
		if(!ControlsManager.isUserControlEnabled())
		{
			return;
		}

		//No se ha pulsado ningún botón
		if(!Input.GetMouseButton(0) && !Input.GetMouseButton(1) && !Input.GetMouseButton(2) && 
		   !cInput.GetKey("ClickDerecho") && !cInput.GetKey("ClickIzquierdo") &&
		   !cInput.GetKey("MirarArriba") && !cInput.GetKey("MirarAbajo") && !cInput.GetKey("MirarIzquierda") && !cInput.GetKey("MirarDerecha"))
		{
			return;
		}
		
		//Calculamos el movimiento por ratón o por pad
		float mouseMoveX = Input.GetAxis("Mouse X") * sensitivityX;
		mouseMoveX += cInput.GetAxis("HorizontalView") * sensitivityX;
		float mouseMoveY = Input.GetAxis ("Mouse Y") * sensitivityY;
		mouseMoveY += cInput.GetAxis("VerticalView") * sensitivityY;
			
		//Vemos la acción que hay que realizar
		if(Input.GetMouseButton(0) || cInput.GetButton("ClickIzquierdo"))
		{
			MoveForwards(mouseMoveY);
			ChangeHeading (mouseMoveX);
		}
		else if (Input.GetMouseButton(1) || cInput.GetButton("ClickDerecho"))
		{
			Strafe (mouseMoveX);
			ChangeHeight(mouseMoveY);
		}
		else
		{
			ChangeHeading(mouseMoveX);
			// Y is negated because a positive Euler X tilts the view down, so moving up looks up.
			ChangePitch(-mouseMoveY);
		}
	}

	void MoveForwards (float aVal)
	{
		Vector3 fwd = transform.forward;
		transform.position = transform.position + aVal * fwd * 0.1f;
	}
	
	void Strafe (float aVal)
	{
		transform.position = transform.position + aVal * transform.right * 0.1f;
	}
	
	void ChangeHeight (float aVal)
	{
		transform.position = transform.position + aVal * Vector3.up * 0.1f;
	}
	
	void ChangeHeading (float aVal)
	{
		mHdg = mHdg + aVal;
		WrapAngle (ref mHdg);
		transform.localEulerAngles = new Vector3 (mPitch, mHdg, 0);
	}
	
	void ChangePitch (float aVal)
	{
		mPitch = mPitch + aVal;
		WrapAngle(ref mPitch);
		transform.localEulerAngles = new Vector3 (mPitch, mHdg, 0);
	}
	
	/// <summary>
	/// Shifts by 360 once when outside -360..360: 370 becomes 10, -365 becomes -5.
	/// </summary>
	public static void WrapAngle(ref float angle)
	{
		if(angle < -360)
		{
			angle += 360;
		}
		if (angle > 360)
		{
			angle -= 360;
		}
	}
}
