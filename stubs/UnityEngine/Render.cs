// Stand-in for UnityEngine (Unity engine): rendering, animation, audio and 2D physics shells. Nothing is drawn or
// heard; components hold their values, and timed ones (particles, audio) run on the frame clock.
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public Color backgroundColor { get; set; } = Color.black;
		/// <summary>The enabled camera tagged MainCamera; a scene always has one, so one is made when missing.</summary>
		public static Camera main
		{
			get
			{
				var g = Player.live.FirstOrDefault(o => o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
				if (g != null) return g.GetComponent<Camera>();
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
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	[RequireComponent(typeof(UI.CanvasScaler))]
	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
		public RenderMode renderMode { get; set; }
		public int sortingOrder { get; set; }
		public bool overrideSorting { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public float planeDistance { get; set; } = 100f;
		public float scaleFactor { get; set; } = 1f;
		public static void ForceUpdateCanvases() { }
	}
	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material material { get; set; } = new Material();
		public Material sharedMaterial { get => material; set => material = value; }
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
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
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public bool LoadImage(byte[] data) => data != null;
		public void Apply() { }
	}
	public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }
	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
	}
	public sealed class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
	public class Material : Object
	{
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}
	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
	}
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public sealed class TextAsset : Object
	{
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; } = "";
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
	}

	/// <summary>A particle system plays for <see cref="duration"/> seconds of frame time (forever when looping).</summary>
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public sealed class ParticleSystem : Component
	{
		double startedAt = double.NaN;
		public bool playOnAwake { get; set; } = true;
		public bool loop { get; set; }
		public float duration { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float startSize { get; set; } = 1f;
		public float startLifetime { get; set; } = 1f;
		public float startSpeed { get; set; } = 1f;
		public float playbackSpeed { get; set; } = 1f;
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
		public void Pause() => Stop();
		public void Clear() { }
		public void Simulate(float t) { }
		public bool isPlaying => !double.IsNaN(startedAt) && gameObject.activeInHierarchy && (loop || Time.time - startedAt < duration);
		public bool isStopped => !isPlaying;
		public bool isPaused => false;
		public bool IsAlive() => isPlaying;
		public int particleCount => isPlaying ? 1 : 0;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
		public float length => 1f;
		public bool IsName(string name) => state == name;
	}
	public class RuntimeAnimatorController : Object { }
	public sealed class Animator : Behaviour
	{
		readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();
		string state = "";
		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public void Play(string stateName) => Play(stateName, -1, 0f);
		public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
		public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
		public void SetInteger(string name, int value) => values[name] = value;
		public void SetBool(string name, bool value) => values[name] = value;
		public void SetFloat(string name, float value) => values[name] = value;
		public void SetTrigger(string name) => values[name] = true;
		public void ResetTrigger(string name) => values.Remove(name);
		public int GetInteger(string name) => values.TryGetValue(name, out var v) ? (int)v : 0;
		public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
		public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0f;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, normalizedTime = 1f };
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
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time => double.IsNaN(startedAt) ? 0f : (float)(Time.time - startedAt);
		public void Play() => startedAt = Time.time;
		public void Stop() => startedAt = double.NaN;
		public void Pause() => Stop();
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public bool isPlaying => !double.IsNaN(startedAt) && clip != null && (loop || Time.time - startedAt < clip.length);
	}

	/// <summary>A 2D collider: a box of <see cref="size"/> (scaled by its object) around its object's position.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }
		public virtual bool OverlapPoint(Vector2 point)
		{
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
