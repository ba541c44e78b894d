// Stand-in for the CnControls on-screen joystick package: the stick is the input axes that the
// host sets with Engine.SetAxis.
using UnityEngine;

namespace CnControls
{
	public static class CnInputManager
	{
		public static float GetAxis(string axisName) => Input.GetAxis(axisName);
	}
}

public class SimpleJoystick : MonoBehaviour
{
	public static SimpleJoystick Instance;

	void Awake() { Instance = this; }

	/// <summary>Lets go of the stick: its axes go back to 0.</summary>
	public void Disable()
	{
		Engine.SetAxis("Horizontal", 0);
		Engine.SetAxis("Vertical", 0);
	}
}
