// Stand-in for the cInput input manager: the scripts ask for named actions and axes, and the host
// sets their state (pressed this frame, held, axis value).
using System.Collections.Generic;

public static class cInput
{
	private static readonly HashSet<string> pulsadas = new HashSet<string>();
	private static readonly HashSet<string> mantenidas = new HashSet<string>();
	private static readonly Dictionary<string, float> ejes = new Dictionary<string, float>();

	public static bool GetKeyDown(string action) { return pulsadas.Contains(action); }
	public static bool GetKey(string action) { return mantenidas.Contains(action) || pulsadas.Contains(action); }
	public static bool GetButton(string action) { return GetKey(action); }
	public static float GetAxis(string axis) { float v; return ejes.TryGetValue(axis, out v) ? v : 0f; }

	// Host side: a press lasts the next frame; a hold lasts until released.
	public static void Press(string action) { pulsadas.Add(action); }
	public static void Hold(string action, bool held) { if (held) mantenidas.Add(action); else mantenidas.Remove(action); }
	public static void SetAxis(string axis, float value) { ejes[axis] = value; }

	internal static void endFrame() { pulsadas.Clear(); }
	internal static void reset() { pulsadas.Clear(); mantenidas.Clear(); ejes.Clear(); }
}
