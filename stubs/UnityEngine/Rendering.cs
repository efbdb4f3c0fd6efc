// Stand-in for Unity's cameras and renderers: plain components that hold their values.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefaultTagged(); } }
		public float fieldOfView = 60f;
		public Color backgroundColor;
		public float depth;
	}

	static class CameraExtensions
	{
		internal static Camera FirstOrDefaultTagged(this Camera[] cams)
		{
			foreach (Camera c in cams) if (c.enabled && c.CompareTag("MainCamera")) return c;
			return null;
		}
	}
}
