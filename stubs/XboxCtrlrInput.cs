// Stand-in for the XboxCtrlrInput pad plug-in: no pad is plugged in here, so it reads the Input
// stand-in under names made of the axis or button and the controller number ("RightTrigger1", "A2").
using UnityEngine;

namespace XboxCtrlrInput {

	public enum XboxAxis { LeftStickX, RightStickX, RightStickY, RightTrigger }

	public enum XboxButton { A }

	public static class XCI {

		public static float GetAxis (XboxAxis axis, int controller) {
			return Input.GetAxis (axis.ToString () + controller);
		}

		public static bool GetButtonDown (XboxButton button, int controller) {
			return Input.GetButtonDown (button.ToString () + controller);
		}
	}
}
