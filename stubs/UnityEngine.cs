// Stand-in for the Unity engine (UnityEngine), which is not in the repo: game objects, components
// and transforms, the math types, time, input, screen, camera, physics (raycasts and overlaps of
// box colliders), GUI text fields, PlayerPrefs kept in a file, and WWW answered by the score-server
// stand-in. Nothing is drawn and no sound is made: sounds are printed. The host drives it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float this[int i] => i == 0 ? x : y;
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion AngleAxis(float degrees, float ax, float ay, float az)
		{
			float h = degrees * Mathf.Deg2Rad * .5f, s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}

		// Unity turns about z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				float pitch = (float)Math.Asin(Math.Clamp(-m12, -1f, 1f));
				float yaw, roll;
				if (Math.Abs(m12) < .9999f) { yaw = (float)Math.Atan2(m02, m22); roll = (float)Math.Atan2(m10, m11); }
				else { yaw = (float)Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)); roll = 0; }
				return new Vector3(Mathf.Repeat(pitch * Mathf.Rad2Deg, 360), Mathf.Repeat(yaw * Mathf.Rad2Deg, 360), Mathf.Repeat(roll * Mathf.Rad2Deg, 360));
			}
			set { this = Euler(value); }
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			var f = forward.normalized;
			var r = Vector3.Cross(up, f).normalized;
			var u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0)
			{
				float s = (float)Math.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float s2 = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Tan(float f) => (float)Math.Tan(f);
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp01(float f) => f < 0 ? 0 : f > 1 ? 1 : f;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;

		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360);
			if (delta > 180) delta -= 360;
			return a + delta * Clamp01(t);
		}

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2 * t * t * t + 3 * t * t;
			return to * t + from * (1 - t);
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeSinceLevelLoad;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 by 1920 here and assignable; in Unity the size comes from the device or
		/// window and is read-only.
		/// </summary>
		public static int width = 1080, height = 1920;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets these fields each frame from the player's typed input.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration, mousePosition;
		public static bool mouseDown, mouseUp;
		/// <summary>
		/// Only button 0 can ever report here; Unity answers for the other mouse buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
	}

	public enum RuntimePlatform { OSXEditor, IPhonePlayer, Android }

	public enum SystemLanguage { English, French, Italian, German, Spanish, Chinese, Japanese, Korean, Unknown }

	public static class Application
	{
		public static bool isEditor => false;
		/// <summary>
		/// Fixed to Android here; Unity reports the platform the game actually runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

		// Follows the process culture, which .NET takes from LANG.
		public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
		{
			"en" => SystemLanguage.English, "fr" => SystemLanguage.French, "it" => SystemLanguage.Italian,
			"de" => SystemLanguage.German, "es" => SystemLanguage.Spanish, "zh" => SystemLanguage.Chinese,
			"ja" => SystemLanguage.Japanese, "ko" => SystemLanguage.Korean, _ => SystemLanguage.Unknown,
		};
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
		/// <summary>
		/// The top of the range is never returned, since NextDouble stays below 1; Unity's float
		/// Range can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public class HideInInspector : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		// Copies the whole tree of the original's game object; references inside the tree point at
		// the copies, every renderer gets its own material, and Awake runs on the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(original is Component c ? c.gameObject : (GameObject)original, null, map);
			copy.name += "(Clone)";
			// MemberwiseClone copied every field, private ones too, and all are remapped here;
			// Unity copies only serialized fields, so its copies start the others from their
			// initial values.
			foreach (var component in map.Values.OfType<Component>())
				for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var value = field.GetValue(component);
						if (value is Object o && map.TryGetValue(o, out var mapped)) field.SetValue(component, mapped);
						if (value is Object[] array)
						{
							var remapped = (Object[])array.Clone();
							for (int i = 0; i < array.Length; i++)
								if (array[i] is not null && map.TryGetValue(array[i], out var m)) remapped[i] = m;
							field.SetValue(component, remapped);
						}
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var behaviour in map.Values.OfType<MonoBehaviour>().ToList())
				if (behaviour.gameObject.activeInHierarchy) Engine.Send(behaviour, "Awake");
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
			var t = copy.transform;
			t.SetParent(parent, false);
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = t;
			foreach (var component in source.components.Where(x => x is not Transform))
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is Renderer r) r.material = new Material(r.material);
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (var child in source.transform.children.ToList()) CloneTree(child.gameObject, t, map);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Takes effect at once here; Unity delays destruction until after the current frame's
			// Update loop.
			obj.destroyed = true;
			if (obj is Component c) { c.gameObject.components.Remove(c); return; }
			var go = (GameObject)obj;
			go.transform.SetParent(null, false);
			// Only game objects are marked, so their components still test true here; Unity treats
			// a destroyed object's components as destroyed too.
			foreach (var g in go.tree()) { g.destroyed = true; Engine.scene.Remove(g); }
		}
	}

	public class GameObject : Object
	{
		string objectName;
		public override string name { get => objectName; set => objectName = value; }
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			objectName = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is sent, and an object first activated
		/// later never gets Awake, whereas Unity awakes it then.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public IEnumerable<Component> GetComponents() => components.ToList();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		/// <summary>
		/// Unity sends Awake at once to a script added to an active object; here it gets none, and
		/// Player awakes the built scene itself.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// This object and everything under it.
		public IEnumerable<GameObject> tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.tree()));
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get => parentTransform; set => SetParent(value, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			var ps = newParent is null ? Vector3.one : newParent.lossyScale;
			localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
		}

		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTransform is null ? v : parentTransform.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(localRotation) * ((parentTransform is null ? p : parentTransform.InverseTransformPoint(p)) - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader, never null; Unity gives null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Shader shader;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { color = source.color; shader = source.shader; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Camera : Component
	{
		/// <summary>
		/// A plain field the host sets; Unity finds the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main;
		public float fieldOfView = 60;
		public float aspect => (float)Screen.width / Screen.height;
		float tanHalf => Mathf.Tan(fieldOfView * .5f * Mathf.Deg2Rad);

		/// <summary>
		/// p.z is ignored and the ray starts at the camera's position; Unity starts it on the near
		/// clip plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			var local = new Vector3((2 * p.x / Screen.width - 1) * tanHalf * aspect, (2 * p.y / Screen.height - 1) * tanHalf, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((v.x / (v.z * tanHalf * aspect) + 1) * .5f * Screen.width, (v.y / (v.z * tanHalf) + 1) * .5f * Screen.height, v.z);
		}
	}

	// A box of the given size about center, in the object's own space. A flat box (size.z 0) is a
	// quad: like a mesh, it is hit only from its front, the side its local -z faces. As in the
	// engine, a ray that starts inside a box does not hit it.
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center, size = Vector3.one;

		internal bool Raycast(Ray ray, out float distance)
		{
			distance = 0;
			var o = transform.InverseTransformPoint(ray.origin);
			var d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			if (size.z == 0 && d.z <= 0) return false;
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float min = center[i] - size[i] / 2, max = center[i] + size[i] / 2;
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < min || o[i] > max) return false; continue; }
				float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near > 0 && near <= far;
		}

		internal (Vector3 min, Vector3 max) bounds()
		{
			var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			var max = min * -1;
			for (int i = 0; i < 8; i++)
			{
				var corner = transform.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - .5f, (i >> 1 & 1) - .5f, (i >> 2 & 1) - .5f)));
				min = new Vector3(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y), Math.Min(min.z, corner.z));
				max = new Vector3(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y), Math.Max(max.z, corner.z));
			}
			return (min, max);
		}
	}

	public class Collision { }

	public static class Physics
	{
		public static Vector3 gravity;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> colliders() => Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents().OfType<Collider>()).ToList();

		// Queries pass through triggers, as the project's physics settings have them.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = maxDistance };
			foreach (var c in colliders())
				if (!c.isTrigger && c.Raycast(ray, out var d) && d <= hit.distance) hit = new RaycastHit { collider = c, distance = d };
			return hit.collider is not null;
		}

		// The physics step: every pair of active colliders that begins to overlap is told, both
		// ways; OnTriggerEnter where one is a trigger, else OnCollisionEnter.
		public static void Simulate(float step)
		{
			var list = colliders();
			var boxes = list.Select(c => c.bounds()).ToList();
			var now = new HashSet<(Collider, Collider)>();
			// Overlap is tested on world-aligned bounds, so a turned box counts as larger than it
			// is. Any two colliders qualify, where Unity needs a rigidbody on one of them and
			// tests the exact shapes.
			for (int i = 0; i < list.Count; i++)
				for (int j = i + 1; j < list.Count; j++)
					if (Enumerable.Range(0, 3).All(k => boxes[i].min[k] <= boxes[j].max[k] && boxes[j].min[k] <= boxes[i].max[k]))
						now.Add((list[i], list[j]));
			// Only entering is reported; Unity also sends Stay and Exit messages.
			var entered = now.Where(p => !touching.Contains(p)).ToList();
			touching = now;
			foreach (var (a, b) in entered)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				tell(a, b, trigger);
				tell(b, a, trigger);
			}
		}

		static void tell(Collider self, Collider other, bool trigger)
		{
			// The scripts of the collider's object and of every ancestor get the message; Unity
			// sends it to the collider's object and its rigidbody's object.
			for (var t = self.transform; t is not null; t = t.parent)
				foreach (var behaviour in t.gameObject.GetComponents().OfType<MonoBehaviour>())
					Engine.Send(behaviour, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision());
		}
	}

	public class AudioSource : Component
	{
		public void Play() => Console.WriteLine("[sound] play " + name);
		public void Stop() => Console.WriteLine("[sound] stop " + name);
	}

	public static class AudioListener
	{
		public static float volume { set => Console.WriteLine("[sound] volume " + value); }
	}

	public enum TextAnchor { MiddleCenter }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
	}

	public static class GUI
	{
		// Set by the host: where the last tap fell (GUI pixels, y down), the text the player typed
		// that waits for the field under that tap, and the fields drawn this frame.
		public static Vector2 focus = new Vector2(-1, -1);
		public static string typed;
		public static List<(Rect rect, string text)> fields = new List<(Rect, string)>();

		/// <summary>
		/// Typed text replaces the whole content, cut to maxLength, in each field drawn this frame
		/// whose rect holds focus, until one takes it; Unity edits a field through keyboard focus
		/// and keystrokes.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (typed is not null && position.Contains(focus))
			{
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
				typed = null;
			}
			fields.Add((position, text));
			return text;
		}
	}

	// Kept in a file (PLAYERPREFS, default playerprefs.json in the working folder), so a second
	// start reads what the first saved.
	public static class PlayerPrefs
	{
		static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json";
		static Dictionary<string, string> values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();

		/// <summary>
		/// A value stored by SetString that is not a number makes int.Parse throw; Unity keeps
		/// types apart and returns the default.
		/// </summary>
		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? int.Parse(v) : 0;
		public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";
		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		/// <summary>
		/// Every set rewrites the file at once; Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		public static void SetString(string key, string value)
		{
			values[key] = value;
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}
	}

	// No network: every request is answered at once by the score-server stand-in.
	public class WWW
	{
		public readonly string text;
		public WWW(string url) { text = ScoreServer.Answer(url); }
		public bool isDone => true;
		public static string EscapeURL(string s) => Uri.EscapeDataString(s);
	}

	// The engine's hook for the host: the objects in the scene, and messages to scripts. An
	// exception thrown by a script is logged and the caller goes on, as the engine does.
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();

		public static void Send(MonoBehaviour behaviour, string message, object argument = null)
		{
			var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method is null) return;
			try
			{
				method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				var inner = e.InnerException;
				var where = new System.Diagnostics.StackTrace(inner).GetFrames().Select(f => f.GetMethod()).First(m => m.Module.Assembly != typeof(object).Assembly);
				Console.WriteLine($"{inner.GetType().Name}: {inner.Message} (at {where.DeclaringType}.{where.Name})");
			}
		}
	}
}
