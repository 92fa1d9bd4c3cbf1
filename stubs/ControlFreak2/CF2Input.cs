// Stand-in for the ControlFreak2 touch-input asset: CF2Input hands on to UnityEngine.Input.
using UnityEngine;

namespace ControlFreak2 {
	public static class CF2Input {
		public static float GetAxis(string axisName) => Input.GetAxis(axisName);
		public static bool GetButtonDown(string buttonName) => Input.GetButtonDown(buttonName);
		public static bool GetKeyDown(KeyCode key) => Input.GetKeyDown(key);
	}
}
