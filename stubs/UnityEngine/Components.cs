// Stand-in for Unity's rendering, sound, particle, video and 2D-physics components: they keep the
// state the game sets and reads (nothing is drawn or heard); circle colliders that start to overlap
// send OnCollisionEnter2D to both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Material(Material source) { name = source.name; color = source.color; }
		public Material(string name) { this.name = name; }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture.name };
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Renderer : Behaviour
	{
		public Material material;
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's size at 100 pixels a unit, scaled as the object is.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// The size always uses 100 pixels a unit and the centre is the object's position
				// whatever the sprite's pivot, whereas Unity uses the sprite's own pixels-per-unit
				// and moves the bounds by its pivot.
				float w = sprite == null ? 0f : sprite.rect.width / 100f, h = sprite == null ? 0f : sprite.rect.height / 100f;
				return new Bounds { center = transform.position, size = new Vector3(w * Mathf.Abs(s.x), h * Mathf.Abs(s.y), 0f) };
			}
		}
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] positions = new Vector3[0];
		public Color startColor = Color.white, endColor = Color.white;

		public int positionCount
		{
			get { return positions.Length; }
			set { Array.Resize(ref positions, value); }
		}

		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class Gradient
	{
		public GradientColorKey[] colorKeys;
		public GradientAlphaKey[] alphaKeys;

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha, time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	/// <summary>Plays for its duration (plus start delay) of game time after Play; the host can count what was played.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public Color startColor = Color.white;
		public float startDelay;
		public Gradient colorGradient;
		public bool colorOverLifetimeEnabled;
		float endTime = -1f;

		/// <summary>
		/// Playing ends at start delay plus duration of game time, whether the system loops or not,
		/// and whether or not particles remain. In Unity a looping system goes on playing, and a
		/// finished one counts as playing until its last particles die.
		/// </summary>
		public bool isPlaying => endTime >= 0f && Time.time < endTime;
		public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

		public void Play()
		{
			endTime = Time.time + startDelay + duration;
		}

		public struct MinMaxGradient
		{
			public Gradient gradient;
			public static implicit operator MinMaxGradient(Gradient g) => new MinMaxGradient { gradient = g };
		}

		public struct ColorOverLifetimeModule
		{
			readonly ParticleSystem system;
			internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }
			public bool enabled { get { return system.colorOverLifetimeEnabled; } set { system.colorOverLifetimeEnabled = value; } }
			public MinMaxGradient color { get { return system.colorGradient; } set { system.colorGradient = value.gradient; } }
		}
	}

	/// <summary>Keeps what was played; a clip counts as playing for its length of game time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		float endTime = -1f;
		public readonly List<string> played = new List<string>();

		public bool isPlaying => endTime >= 0f && Time.time < endTime;

		public void PlayOneShot(AudioClip shot)
		{
			if (shot == null)
			{
				return;
			}
			endTime = Math.Max(endTime, Time.time + shot.length);
			if (!mute)
			{
				played.Add(shot.name);
			}
		}
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
			}
		}
	}

	/// <summary>Marks a moving body: as in Unity, two colliders only touch when one of them has one.</summary>
	public class Rigidbody2D : Component { }

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public static class Physics2D
	{
		/// <summary>Sends OnCollisionEnter2D to both objects of each pair of enabled circle colliders, one with a Rigidbody2D, that began to overlap this step.</summary>
		internal static void Step(HashSet<(Collider2D, Collider2D)> touching)
		{
			// Only circle colliders take part here; Unity also makes boxes, polygons and the other
			// Collider2D shapes collide.
			CircleCollider2D[] live = PlayerLoop.behaviours.OfType<CircleCollider2D>().Where(c => c.isActiveAndEnabled).ToArray();
			Vector3[] centre = live.Select(c => c.transform.position).ToArray();
			float[] radius = live.Select(c => c.WorldRadius).ToArray();
			bool[] body = live.Select(c => c.GetComponent<Rigidbody2D>() != null).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < live.Length; i++)
			{
				for (int j = i + 1; j < live.Length; j++)
				{
					if ((body[i] || body[j]) && live[i].gameObject != live[j].gameObject && Vector2.Distance(centre[i], centre[j]) < radius[i] + radius[j])
					{
						now.Add((live[i], live[j]));
						if (!touching.Contains((live[i], live[j])))
						{
							entered.Add((live[i], live[j]));
						}
					}
				}
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach (var pair in entered)
			{
				Input.SendTo(pair.Item1.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Item2.gameObject });
				Input.SendTo(pair.Item2.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Item1.gameObject });
			}
		}

		/// <summary>The object whose enabled collider lies under the point, among those the filter takes.</summary>
		internal static GameObject Hit(Vector2 p, Func<GameObject, bool> filter)
		{
			foreach (Behaviour b in PlayerLoop.behaviours.ToArray())
			{
				if (!b.isActiveAndEnabled || !filter(b.gameObject))
				{
					continue;
				}
				Vector3 s = b.transform.lossyScale, c = b.transform.position;
				if (b is CircleCollider2D circle && Vector2.Distance(c, p) < circle.WorldRadius)
				{
					return b.gameObject;
				}
				if (b is BoxCollider box && Mathf.Abs(p.x - c.x) <= box.size.x * Mathf.Abs(s.x) / 2f && Mathf.Abs(p.y - c.y) <= box.size.y * Mathf.Abs(s.y) / 2f)
				{
					return b.gameObject;
				}
			}
			return null;
		}
	}
}

namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// Play marks the player as playing at once, and it stays so until Stop, whereas in Unity
		/// playing waits for preparation and ends with a clip that does not loop.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
}
