/*
 * Subtracts 360 until the angle is at most 360; smaller angles pass unchanged.
 */
using UnityEngine;

public class RotationUtil {
	public RotationUtil() {
	}

	public static float normalizeAngle(float angle) {
		if(angle <= 360f) {
			return angle;
		}
		return normalizeAngle(angle - 360f);
	}
}
