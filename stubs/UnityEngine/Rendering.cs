// Stand-in for Unity's cameras, lights, renderers, legacy GUI elements, audio, animation and
// particles: plain components that hold their values; nothing is drawn or played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
		public float fieldOfView = 60f, depth, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f;
		public bool orthographic;
		public Color backgroundColor;
		/// <summary>
		/// Unlike Unity, which projects the point through the camera's view and projection, this
		/// just adds the camera's world position to the point.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + p; }
		/// <summary>
		/// Unlike Unity, which projects to pixel coordinates, this only subtracts the camera's
		/// world position from the point.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return p - transform.position; }
		/// <summary>
		/// The screen point is ignored, so the ray always starts at the camera and runs along its
		/// forward axis, unlike Unity, which casts through the given point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, transform.forward); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public enum LightType { Spot, Directional, Point }
	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f;
		public LightType type;
		public LightShadows shadows;
	}

	public class Renderer : Component
	{
		bool enabledFlag = true;
		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public Material material = new Material((Shader)null);
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials = new Material[0];
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public bool receiveShadows = true;
		/// <summary>
		/// Unlike Unity, which gives the world box around the mesh, this box is centred on the
		/// transform and sized by its lossy scale.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		/// <summary>
		/// Unlike Unity, which reports whether any camera sees the renderer, this only follows the
		/// enabled flag.
		/// </summary>
		public bool isVisible { get { return enabledFlag; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer { public void SetPosition(int i, Vector3 p) { } public int positionCount; }
	public class TrailRenderer : Renderer { public float time; }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains(Vector3 p) { Vector3 a = min, b = max; return p.x >= a.x && p.y >= a.y && p.z >= a.z && p.x <= b.x && p.y <= b.y && p.z <= b.z; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight = Color.gray, fogColor = Color.gray;
		public static bool fog;
		public static float fogDensity;
	}

	// Legacy GUI elements.
	public class GUIElement : Behaviour { }
	public class GUITexture : GUIElement { public Texture texture; public Color color = Color.gray; public Rect pixelInset; }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public sealed class GUILayoutOption { }
	// Immediate-mode GUI draws nothing here.
	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin;
		public static void Box(Rect r, string text) { }
		public static void DrawTexture(Rect r, Texture t) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alphaBlend, float aspect) { }
		public static void Label(Rect r, string text) { }
	}
	public static class GUILayout
	{
		public static void BeginArea(Rect r) { }
		public static void EndArea() { }
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void EndVertical() { }
		public static void Box(string text, params GUILayoutOption[] o) { }
		public static void Label(string text, params GUILayoutOption[] o) { }
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
	}
	public class GUIText : GUIElement { public string text = ""; public Color color = Color.white; }
	public class GUISkin : ScriptableObject { }

	public class AudioClip : Object { public float length; }
	public class AudioListener : Behaviour { public static float volume = 1f; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true, mute;
		bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Only a non-null clip makes isPlaying true; the delay overload ignores its delay, and
		/// PlayOneShot and PlayClipAtPoint play nothing and leave isPlaying unchanged.
		/// </summary>
		public void Play() { playing = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volume) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
	}

	public class RuntimeAnimatorController : Object { }
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public bool applyRootMotion;
		public void SetBool(string n, bool v) { parameters[n] = v; }
		public bool GetBool(string n) { return parameters.TryGetValue(n, out object v) && (bool)v; }
		public void SetFloat(string n, float v) { parameters[n] = v; }
		/// <summary>
		/// The damp time and delta time are ignored, so the value is set at once instead of easing
		/// toward it as in Unity.
		/// </summary>
		public void SetFloat(string n, float v, float damp, float dt) { parameters[n] = v; }
		public float GetFloat(string n) { return parameters.TryGetValue(n, out object v) ? (float)v : 0f; }
		public void SetInteger(string n, int v) { parameters[n] = v; }
		public int GetInteger(string n) { return parameters.TryGetValue(n, out object v) ? (int)v : 0; }
		/// <summary>
		/// A trigger stays set until ResetTrigger, unlike Unity, where a transition consumes it; an
		/// id is stored under its own "#" key and is not linked to a name-based trigger.
		/// </summary>
		public void SetTrigger(string n) { parameters[n] = true; }
		public void SetTrigger(int id) { parameters["#" + id] = true; }
		public bool GetTrigger(int id) { return parameters.ContainsKey("#" + id); }
		public static int StringToHash(string name) { int h = 0; foreach (char c in name) h = h * 31 + c; return h; }
		public void ResetTrigger(string n) { parameters.Remove(n); }
		public void Play(string state) { parameters["state"] = state; }
		public void CrossFade(string state, float t) { parameters["state"] = state; }
	}

	public enum WrapMode { Default, Once, Loop, PingPong = 4, ClampForever = 8 }
	public class AnimationClip : Object { public float length = 1f; }
	public class AnimationState { public string name; public float speed = 1f, time, length = 1f; public WrapMode wrapMode; }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers }
	public class Animation : Behaviour
	{
		public AnimationCullingType cullingType;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		string playing;
		/// <summary>
		/// Any name creates a state on first use, unlike Unity, which gives null for a clip the
		/// component doesn't have.
		/// </summary>
		public AnimationState this[string name] { get { if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name }; return s; } }
		public bool isPlaying { get { return playing != null; } }
		public bool Play() { playing = clip != null ? clip.name : "default"; return true; }
		public bool Play(string name) { playing = name; return true; }
		public void CrossFade(string name) { playing = name; }
		public void CrossFade(string name, float t) { playing = name; }
		public bool IsPlaying(string name) { return playing == name; }
		public void Stop() { playing = null; }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public bool loop;
		public float startSize = 1f, startSpeed = 5f, startLifetime = 5f;
		public Color startColor = Color.white;
		public void Play() { playing = true; }
		public void Play(bool withChildren) { playing = true; }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { playing = false; }
		/// <summary>
		/// Emit and Clear do nothing.
		/// </summary>
		public void Emit(int count) { }
		public void Clear() { }
		public bool enableEmission = true;
	}

	// The legacy particle emitter.
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize, maxSize, minEnergy, maxEnergy;
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}
	public class ParticleAnimator : Component { public bool autodestruct; }
}

namespace UnityEngine.UI
{
	public class CanvasScaler : Behaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public ScaleMode uiScaleMode;
		public Vector2 referenceResolution = new Vector2(800, 600);
		public float matchWidthOrHeight;
	}
}
