// Replacement for iTween as Stan's Assets ship it (StansAssets.Animation.iTween): each tween is an iTween component
// on its target, advanced by the engine's frame loop (Update, Time.deltaTime) and destroyed when done. Callbacks are
// method names sent with SendMessage to their target (default: the tweened object) or Action<object> delegates.
using System;
using System.Collections;
using UnityEngine;

namespace StansAssets.Animation
{
	/// <summary>
	/// Unlike iTween, this stub reads only "time", "delay", "easetype", "looptype" and "islocal",
	/// so arguments such as "speed" or "ignoretimescale" have no effect.
	/// </summary>
	public class iTween : MonoBehaviour
	{
		public enum EaseType
		{
			easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
			easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo,
			easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce,
			easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch
		}

		public enum LoopType { none, loop, pingPong }

		/// <summary>Arguments of the tweens launched and not yet finished; a tween whose entry is cleared before it starts does not run.</summary>
		public static ArrayList tweens = new ArrayList();

		public string type, method;
		public bool isRunning, isPaused;
		Hashtable args;
		float time, delay, elapsed;
		EaseType easeType;
		LoopType loopType;
		bool isLocal, begun;
		Vector3 from, to;
		Vector3[] path;
		float fromValue, toValue;

		public static Hashtable Hash(params object[] args)
		{
			var table = new Hashtable(args.Length / 2);
			// An odd count of arguments drops the last key here, where iTween logs an error and
			// returns null.
			for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
			return table;
		}

		public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "move", "to");
		public static void MoveFrom(GameObject target, Hashtable args) => Launch(target, args, "move", "from");
		public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, "move", "by");
		public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale", "to");
		public static void ScaleFrom(GameObject target, Hashtable args) => Launch(target, args, "scale", "from");
		public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, "rotate", "to");
		public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, "value", "to");

		static void Launch(GameObject target, Hashtable args, string type, string method)
		{
			var clean = new Hashtable();
			foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
			tweens.Insert(0, clean);
			var tween = target.AddComponent<iTween>();
			tween.args = clean;
			tween.type = type;
			tween.method = method;
		}

		/// <summary>Stops (destroys) every tween on the target.</summary>
		public static void Stop(GameObject target) => Stop(target, "");

		/// <summary>Stops the target's tweens whose type and method ("value", "scale", "moveto", ...) start with the given type.</summary>
		public static void Stop(GameObject target, string type)
		{
			foreach (var tween in Matching(target, type)) tween.Dispose();
		}

		public static void Pause(GameObject target, string type)
		{
			foreach (var tween in Matching(target, type)) tween.isPaused = true;
		}

		public static void Resume(GameObject target, string type)
		{
			foreach (var tween in Matching(target, type)) tween.isPaused = false;
		}

		static iTween[] Matching(GameObject target, string type) =>
			Array.FindAll(target.GetComponents<iTween>(), t => (t.type + t.method).StartsWith(type, StringComparison.OrdinalIgnoreCase));

		void Start()
		{
			if (!tweens.Contains(args))
			{
				args = null;
				Destroy(this);
				return;
			}
			time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
			delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
			easeType = !args.Contains("easetype") ? EaseType.easeOutExpo
				: args["easetype"] is string name ? (EaseType)Enum.Parse(typeof(EaseType), name) : (EaseType)args["easetype"];
			loopType = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
			isLocal = args.Contains("islocal") && (bool)args["islocal"];
		}

		void Update()
		{
			if (isPaused || args == null) return;
			if (!begun)
			{
				if (delay > 0f && (delay -= Time.deltaTime) > 0f) return;
				begun = true;
				Begin();
			}
			if (elapsed < time)
			{
				Apply(Ease(easeType, elapsed / time));
				elapsed += Time.deltaTime;
				return;
			}
			Apply(1f);
			// A pingPong tween restarts from its start here, as loop does, where iTween plays it
			// back in reverse.
			if (loopType == LoopType.none) Dispose();
			else elapsed = 0f;
			CallBack("oncomplete");
		}

		void Begin()
		{
			CallBack("onstart");
			foreach (var other in GetComponents<iTween>())
			{
				if (other != this && other.isRunning && type != "value" && other.type == type) other.Dispose();
			}
			isRunning = true;
			if (type == "value")
			{
				// Only numbers are tweened here, while iTween's ValueTo also takes Vector2,
				// Vector3, Color and Rect.
				fromValue = Convert.ToSingle(args["from"]);
				toValue = Convert.ToSingle(args["to"]);
				return;
			}
			from = type == "scale" ? transform.localScale
				: type == "rotate" ? (isLocal ? transform.localEulerAngles : transform.eulerAngles)
				: isLocal ? transform.localPosition : transform.position;
			// MoveBy reads "position" and the x, y and z keys here, not iTween's "amount".
			var whole = args[type == "move" ? "position" : type == "scale" ? "scale" : "rotation"];
			to = whole is Transform t ? (type == "scale" ? t.localScale : type == "rotate" ? t.eulerAngles : t.position)
				: whole is Vector3 v ? v : from;
			to = new Vector3(Axis("x", from.x, to.x), Axis("y", from.y, to.y), Axis("z", from.z, to.z));
			if (type == "rotate")
			{
				to = new Vector3(Shortest(from.x, to.x), Shortest(from.y, to.y), Shortest(from.z, to.z));
			}
			// A path given as Transform[] is ignored here, while iTween accepts Transform[] as
			// well as Vector3[].
			if (type == "move" && args["path"] is Vector3[] points)
			{
				int skip = points[0] == from ? 0 : 1;
				path = new Vector3[points.Length + skip + 2];
				path[1] = from;
				Array.Copy(points, 0, path, 1 + skip, points.Length);
				path[0] = path[1] + (path[1] - path[2]);
				int last = path.Length - 1;
				path[last] = path[last - 1] + (path[last - 1] - path[last - 2]);
			}
			if (method == "from")
			{
				var swap = from;
				from = to;
				to = swap;
			}
		}

		float Axis(string key, float current, float target)
		{
			if (!args.Contains(key)) return target;
			float value = Convert.ToSingle(args[key]);
			return method == "by" ? current + value : value;
		}

		/// <summary>The angle equal to target that is the shortest turn from current.</summary>
		static float Shortest(float current, float target)
		{
			float d = (target - current) % 360f;
			return current + (d > 180f ? d - 360f : d < -180f ? d + 360f : d);
		}

		void Apply(float t)
		{
			if (type == "value")
			{
				float value = fromValue + (toValue - fromValue) * t;
				object boxed = args["from"] is int ? (object)(int)value : value;
				if (args["onupdate"] is Action<object> action) action(boxed);
				else if (args["onupdate"] is string name) Target("onupdate").SendMessage(name, boxed, SendMessageOptions.DontRequireReceiver);
				return;
			}
			var v = path != null ? PathPoint(Mathf.Clamp01(t)) : from + (to - from) * t;
			if (type == "scale") transform.localScale = v;
			else if (type == "rotate" && isLocal) transform.localEulerAngles = v;
			else if (type == "rotate") transform.eulerAngles = v;
			else if (isLocal) transform.localPosition = v;
			else transform.position = v;
			CallBack("onupdate");
		}

		/// <summary>Catmull-Rom through the path's points, padded with one control point at each end.</summary>
		Vector3 PathPoint(float t)
		{
			int sections = path.Length - 3;
			int i = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
			float u = t * sections - i;
			Vector3 a = path[i], b = path[i + 1], c = path[i + 2], d = path[i + 3];
			return .5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
		}

		GameObject Target(string callback) => args[callback + "target"] as GameObject ?? gameObject;

		void CallBack(string callback)
		{
			if (type == "value" && callback == "onupdate") return;
			object param = args[callback + "params"];
			if (args[callback] is Action<object> action) action(param);
			else if (args[callback] is string name) Target(callback).SendMessage(name, param, SendMessageOptions.DontRequireReceiver);
		}

		void OnDestroy() => tweens.Remove(args);

		void Dispose()
		{
			tweens.Remove(args);
			isRunning = false;
			enabled = false;	// stopped: no further Update applies a value before the destroy at the frame's end
			Destroy(this);
		}

		static float Ease(EaseType ease, float t)
		{
			const float s = 1.70158f;
			switch (ease)
			{
				case EaseType.easeInQuad: return t * t;
				case EaseType.easeInCubic: return t * t * t;
				case EaseType.easeOutCubic: t--; return t * t * t + 1f;
				case EaseType.easeInOutCubic: t *= 2f; if (t < 1f) return .5f * t * t * t; t -= 2f; return .5f * (t * t * t + 2f);
				case EaseType.easeOutQuart: t--; return 1f - t * t * t * t;
				case EaseType.easeInOutSine: return -.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
				case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
				case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
				case EaseType.easeOutBack: t--; return t * t * ((s + 1f) * t + s) + 1f;
				// Every ease type not listed here, such as spring, punch and the Bounce and
				// Elastic families, moves linearly in this stub, unlike iTween, which gives each
				// its own curve.
				default: return t;
			}
		}
	}
}
