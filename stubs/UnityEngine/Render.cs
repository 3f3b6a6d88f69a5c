// Stand-in for UnityEngine (Unity engine): rendering, animation, audio and 2D physics shells. Nothing is drawn or
// heard; components hold their values, and timed ones (particles, audio) run on the frame clock.
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public float orthographicSize { get; set; } = 5f;
		/// <summary>The enabled camera tagged MainCamera; a scene always has one, so one is made when missing.</summary>
		public static Camera main
		{
			get
			{
				var g = Player.live.FirstOrDefault(o => o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
				if (g != null) return g.GetComponent<Camera>();
				// This stub never returns null: with no enabled camera tagged MainCamera it makes
				// a new tagged object at (0, 0, -10) and returns its camera, where Unity's
				// Camera.main returns null.
				g = new GameObject("Main Camera") { tag = "MainCamera" };
				g.transform.position = new Vector3(0, 0, -10);
				return g.AddComponent<Camera>();
			}
		}
		float Unit => orthographicSize * 2f / Screen.height;
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}
	}

	[RequireComponent(typeof(UI.CanvasScaler))]
	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material material { get; set; } = new Material();
	}
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public sealed class ParticleSystemRenderer : Renderer { }

	public class Texture : Object
	{
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
	}
	public class Material : Object { }
	public sealed class Font : Object { }
	public enum TextAnchor { UpperLeft, UpperCenter }

	/// <summary>A particle system plays for <see cref="duration"/> seconds of frame time (forever when looping).</summary>
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public sealed class ParticleSystem : Component
	{
		double startedAt = double.NaN;
		public bool playOnAwake { get; set; } = true;
		public bool loop { get; set; }
		public float duration { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		internal override void EngineAwake() { if (playOnAwake) Play(); }
		public void Play() => Play(true);
		public void Play(bool withChildren)
		{
			startedAt = Time.time;
			if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>().Where(p => p != this)) p.Play(false);
		}
		public void Stop() => Stop(true);
		public void Stop(bool withChildren)
		{
			startedAt = double.NaN;
			if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this)) p.Stop(false);
		}
		public bool isPlaying => !double.IsNaN(startedAt) && gameObject.activeInHierarchy && (loop || Time.time - startedAt < duration);
		public bool isStopped => !isPlaying;
	}

	public struct AnimatorStateInfo { }
	public sealed class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		/// <summary>
		/// Play, SetInteger and SetBool do nothing in this stub, so no state or parameter changes;
		/// Unity's Animator changes its state and parameters through them.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { }
		public void SetInteger(string name, int value) { }
		public void SetBool(string name, bool value) { }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}
	public sealed class AudioSource : Behaviour
	{
		double startedAt = double.NaN;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public void Play() => startedAt = Time.time;
		public void Stop() => startedAt = double.NaN;
		public bool isPlaying => !double.IsNaN(startedAt) && clip != null && (loop || Time.time - startedAt < clip.length);
	}

	/// <summary>A 2D collider: a box of <see cref="size"/> (scaled by its object) around its object's position.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 offset { get; set; }
		public virtual bool OverlapPoint(Vector2 point)
		{
			// The box here ignores the object's rotation and only shifts and scales, unlike
			// Unity's colliders, which turn with their object.
			var c = (Vector2)transform.position + offset; var s = Vector2.Scale(size, transform.lossyScale);
			return Mathf.Abs(point.x - c.x) <= Mathf.Abs(s.x) / 2 && Mathf.Abs(point.y - c.y) <= Mathf.Abs(s.y) / 2;
		}
	}
	public sealed class BoxCollider2D : Collider2D { }
	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		public override bool OverlapPoint(Vector2 point) => Vector2.Distance(point, (Vector2)transform.position + offset) <= radius * Mathf.Abs(transform.lossyScale.x);
	}
	public static class Physics2D
	{
		public static Collider2D[] OverlapPointAll(Vector2 point) => Player.live.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>())
			.Where(c => c.enabled && c.OverlapPoint(point)).OrderBy(c => Vector2.Distance(point, c.transform.position)).ToArray();
		public static Collider2D OverlapPoint(Vector2 point) => OverlapPointAll(point).FirstOrDefault();
	}
}
