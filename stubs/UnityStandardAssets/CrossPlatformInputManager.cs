// Stand-in for Standard Assets' CrossPlatformInputManager: reads the engine stand-in's Input.
namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static bool GetButtonDown(string name) { return UnityEngine.Input.GetButtonDown(name); }
		public static float GetAxis(string name) { return UnityEngine.Input.GetAxis(name); }
	}
}
