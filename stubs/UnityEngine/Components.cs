// Stand-ins for Unity's built-in components: Camera (perspective screen rays), Animator (parameters
// and the recorder), renderers and materials, Mesh, Light, TextMesh and audio. Nothing is drawn or
// heard; each keeps the state that the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum KeyCode { None = 0, Space = 32, A = 97, D = 100, X = 120 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int cullingMask = -1;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		float TanHalf { get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
		static float Aspect { get { return Screen.width / (float)Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * TanHalf * Aspect, (2f * position.y / Screen.height - 1f) * TanHalf, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1f) / 2f * Screen.width, (local.y / (local.z * TanHalf) + 1f) / 2f * Screen.height, local.z);
		}
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		float recordingSince;
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public AnimatorUpdateMode updateMode { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public bool recording { get; private set; }
		public bool playing { get; private set; }
		public float recorderStartTime { get; private set; }
		public float recorderStopTime { get; private set; }
		public float playbackTime { get; set; }

		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }

		/// <summary>
		/// The frameCount argument, which sizes the recording buffer in Unity, is ignored, and
		/// recorderStartTime is always 0 here.
		/// </summary>
		public void StartRecording(int frameCount)
		{
			recording = true;
			recorderStartTime = 0f;
			recordingSince = Time.time;
		}

		public void StopRecording()
		{
			if (!recording) return;
			recording = false;
			recorderStopTime = Time.time - recordingSince;
		}

		public void StartPlayback() { playing = true; }
		public void StopPlayback() { playing = false; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled = true;
		public Material sharedMaterial = new Material();

		/// <summary>This renderer's own copy of the shared material, made on first use.</summary>
		public Material material {
			// As in Unity, the first read copies the shared material and makes the copy the shared
			// one; unlike Unity, the copy keeps the source's name with no Instance suffix added.
			get { if (_material == null) { _material = new Material(sharedMaterial); sharedMaterial = _material; } return _material; }
			set { _material = value; sharedMaterial = value; }
		}

		/// <summary>
		/// True whenever the renderer is enabled and its object is active, whereas Unity's
		/// isVisible also needs some camera to see the renderer.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
	}

	public class Light : Behaviour { }

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Stand-in-only: every clip played, in order.</summary>
		public static readonly List<string> played = new List<string>();

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			if (clip != null) played.Add(clip.name);
		}

		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, clip != null ? clip.length : 0f);
		}
	}
}
