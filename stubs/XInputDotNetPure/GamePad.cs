// Stand-in for the XInputDotNetPure gamepad library: no device; it keeps the last vibration set for
// each player so the host can read it.
using System.Collections.Generic;

namespace XInputDotNetPure
{
	public enum PlayerIndex { One, Two, Three, Four }

	public static class GamePad
	{
		private static readonly Dictionary<PlayerIndex, float[]> vibracion = new Dictionary<PlayerIndex, float[]>();

		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
		{
			vibracion[playerIndex] = new[] { leftMotor, rightMotor };
		}

		// Host side: left and right motor of the last vibration set, zero when none was.
		public static float[] GetVibration(PlayerIndex playerIndex)
		{
			float[] v;
			return vibracion.TryGetValue(playerIndex, out v) ? v : new float[2];
		}
	}
}
