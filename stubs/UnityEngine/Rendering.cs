// Stand-in for the Unity engine: art, renderers, cameras, sound, animation and particles. Nothing is drawn or
// heard; each part holds its state and answers from it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		[SerializeField]
		Bounds m_Bounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));

		public Bounds bounds { get { return m_Bounds; } }
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AnimationClip : Object
	{
	}

	[Serializable]
	public class GUIStyle
	{
	}

	[Serializable]
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;
	}

	[Serializable]
	public struct LayerMask
	{
		[SerializeField]
		int m_Mask;

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int mask)
		{
			LayerMask m = new LayerMask();
			m.m_Mask = mask;
			return m;
		}
	}

	public class Renderer : Component
	{
		[SerializeField]
		bool m_Enabled = true;
		[SerializeField]
		string m_SortingLayerName = "Default";
		[SerializeField]
		Material m_Material;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public string sortingLayerName
		{
			get { return m_SortingLayerName; }
			set { m_SortingLayerName = value; }
		}

		public Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material();
				return m_Material;
			}
			set { m_Material = value; }
		}

		// A sprite's box, scaled with its object; other renderers have no size here.
		public Bounds bounds
		{
			get
			{
				SpriteRenderer sr = this as SpriteRenderer;
				// The box centres on the object's position and ignores rotation and the sprite's
				// pivot, where Unity's bounds enclose the drawn, rotated sprite.
				Vector3 size = sr != null && sr.sprite != null ? Vector3.Scale(sr.sprite.bounds.size, transform.lossyScale) : Vector3.zero;
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
			}
		}

		// Seen when it is on and its object stands inside the main camera's view.
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (!m_Enabled || !gameObject.activeInHierarchy || cam == null)
					return false;
				Vector3 v = cam.WorldToViewportPoint(transform.position);
				// A point up to a tenth of the view past an edge still counts, and only the main
				// camera is asked, where Unity counts a renderer seen by any camera.
				return v.x >= -0.1f && v.x <= 1.1f && v.y >= -0.1f && v.y <= 1.1f;
			}
		}
	}

	public enum SpriteDrawMode
	{
		Simple,
		Tiled
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public SpriteDrawMode drawMode;
		// the area a tiled sprite covers
		public Vector2 size;
		[SerializeField]
		Color m_Color = Color.white;

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public enum TransparencySortMode
	{
		Default,
		Perspective,
		Orthographic
	}

	public class Camera : Behaviour
	{
		// The fixed screen that points are converted for.
		public const float Aspect = 16f / 9f;

		public float orthographicSize = 5f;
		public Color backgroundColor = Color.black;
		public TransparencySortMode transparencySortMode;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled)
						return cam;
				}
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 offset = new Vector3((position.x - 0.5f) * 2f * orthographicSize * Aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
			return transform.position + transform.rotation * offset;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 offset = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(offset.x / (2f * orthographicSize * Aspect) + 0.5f, offset.y / (2f * orthographicSize) + 0.5f, offset.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool ignoreListenerVolume;
		public float time;
		// A source that plays on awake plays while its object is active, until it is stopped.
		public bool playOnAwake;
		bool playing;
		bool stopped;

		/// <summary>
		/// Play never ends on its own here, since time does not advance; in Unity a clip that does
		/// not loop stops playing at its end.
		/// </summary>
		public bool isPlaying { get { return (playing || playOnAwake && !stopped) && clip != null && isActiveAndEnabled; } }

		public void Play()
		{
			playing = true;
			time = 0f;
		}

		public void Stop()
		{
			playing = false;
			stopped = true;
			time = 0f;
		}

		/// <summary>
		/// Does nothing here; Unity plays the clip once through this source.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	// An animation event, as the clip of a state or of a trigger's transition would hold it.
	[Serializable]
	public class AnimatorEvent
	{
		public string state;
		public float time;
		public string method;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		public float speed = 1f;
		[SerializeField]
		List<AnimatorEvent> events = new List<AnimatorEvent>();
		[SerializeField]
		List<AnimatorEvent> entries = new List<AnimatorEvent>();
		string playing;
		float played;

		// Host data: when that state plays, or that trigger is set, the method is called on the animator's
		// object after that many seconds.
		public void AddEvent(string stateOrTrigger, float time, string method)
		{
			AnimatorEvent e = new AnimatorEvent();
			e.state = stateOrTrigger;
			e.time = time;
			e.method = method;
			events.Add(e);
		}

		// Host data: setting that bool on enters that state, as the controller's transition would.
		public void AddEntry(string boolName, string stateName)
		{
			AnimatorEvent e = new AnimatorEvent();
			e.state = stateName;
			e.method = boolName;
			entries.Add(e);
		}

		void Begin(string name)
		{
			if (!events.Exists(delegate(AnimatorEvent e) { return e.state == name; }))
				return;
			playing = name;
			played = 0f;
			if (!Engine.animating.Contains(this))
				Engine.animating.Add(this);
		}

		internal bool Advance(float deltaTime)
		{
			float before = played;
			played += deltaTime * Mathf.Abs(speed);
			bool more = false;
			foreach (AnimatorEvent e in events.ToArray()) {
				if (e.state != playing)
					continue;
				if (e.time > before && e.time <= played || e.time == 0f && before == 0f)
					gameObject.SendMessage(e.method, null, SendMessageOptions.DontRequireReceiver);
				more |= e.time > played;
			}
			return more && playing != null;
		}

		public void SetTrigger(string name) { parameters[name] = true; Begin(name); }
		public void ResetTrigger(string name) { parameters[name] = false; }
		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
			AnimatorEvent entry = entries.Find(delegate(AnimatorEvent e) { return e.method == name; });
			if (value && entry != null)
				Play(entry.state);
		}
		public void SetFloat(string name, float value) { parameters[name] = value; }

		public bool GetBool(string name)
		{
			object value;
			return parameters.TryGetValue(name, out value) && value is bool && (bool)value;
		}

		public void Play(string stateName)
		{
			state = stateName;
			Begin(stateName);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// The layer index is ignored, and the state changes only through Play or an entry
			// bool, so a trigger never changes it, unlike Unity's transitions.
			return new AnimatorStateInfo(state);
		}
	}

	public struct AnimatorStateInfo
	{
		string m_Name;

		internal AnimatorStateInfo(string name)
		{
			m_Name = name;
		}

		public bool IsName(string name) { return m_Name == name; }
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 velocity;
		}

		bool playing;
		public float playbackSpeed = 1f;
		public float startSpeed = 5f;

		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Always zero here, GetParticles copies nothing and SetParticles is ignored; Unity reads
		/// and writes the live particles.
		/// </summary>
		public int particleCount { get { return 0; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public int GetParticles(Particle[] particles) { return 0; }
		public void SetParticles(Particle[] particles, int size) { }
	}
}
