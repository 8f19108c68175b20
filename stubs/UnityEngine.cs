// Stand-in for the Unity engine: only the members that the scripts in src/ call, written for this
// project. Engine.cs beside it is the host side that the start uses to drive it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies the object with its children and components; fields that point into the original's
		// own hierarchy point at the copy's part, arrays are copied, other references stay.
		public static Object Instantiate (Object original, Transform parent = null)
		{
			var map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			var copy = Copy ((GameObject)original, parent, map);
			foreach (var pair in map) {
				if (pair.Key is Component) {
					for (var type = pair.Key.GetType (); type != typeof(Component); type = type.BaseType) {
						foreach (var field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							field.SetValue (pair.Value, Remap (field.GetValue (pair.Key), map));
						}
					}
				}
			}
			return copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var copy = (GameObject)Instantiate (original);
			copy.transform.localPosition = position;
			// The rotation argument is ignored and the copy's angle is reset to 0, unlike Unity,
			// which gives the copy the rotation passed in.
			copy.transform.angle = 0;
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject (original.name);
			copy.transform.SetParent (parent);
			copy.activeSelf = original.activeSelf;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.angle = original.transform.angle;
			map [original] = copy;
			map [original.transform] = copy.transform;
			foreach (var component in original.components) {
				var made = (Component)Activator.CreateInstance (component.GetType ());
				made.gameObject = copy;
				copy.components.Add (made);
				map [component] = made;
			}
			foreach (var child in original.transform.children.ToArray ()) {
				Copy (child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static object Remap (object value, Dictionary<object, object> map)
		{
			if (value is System.Array array) {
				var copy = (System.Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue (Remap (copy.GetValue (i), map), i);
				}
				return copy;
			}
			return value != null && map.TryGetValue (value, out var mapped) ? mapped : value;
		}

		// The object and its children leave the scene at the end of the frame.
		public static void Destroy (Object obj)
		{
			// A component passed here throws on the cast, unlike Unity, where Destroy on a
			// component removes just that component.
			Engine.dying.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		public bool activeSelf = true;
		public List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.roots.Add (this);
		}

		public void SetActive (bool value)
		{
			// Only the flag changes and no OnEnable or OnDisable is called, unlike Unity.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public Component GetComponent (Type type)
		{
			return components.Find (type.IsInstanceOfType);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component
	{
	}

	// Rotation is kept as one angle about z, in degrees; there is no scale.
	public class Transform
	{
		public GameObject gameObject;
		public Transform parent;
		public List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public float angle;

		float worldAngle => angle + (parent == null ? 0 : parent.worldAngle);

		public Vector3 position {
			get => parent == null ? localPosition : parent.TransformPoint (localPosition);
			set => localPosition = parent == null ? value : Turn (value - parent.position, -parent.worldAngle);
		}

		public Vector3 right => Turn (new Vector3 (1, 0), worldAngle);

		public void SetParent (Transform value)
		{
			if (parent == null) {
				Engine.roots.Remove (gameObject);
			} else {
				parent.children.Remove (this);
			}
			parent = value;
			if (value == null) {
				Engine.roots.Add (gameObject);
			} else {
				value.children.Add (this);
			}
		}

		public Vector3 TransformPoint (Vector3 point) => position + Turn (point, worldAngle);

		public void Translate (Vector3 translation) => localPosition = localPosition + Turn (translation, angle);

		/// <summary>
		/// Only z is used and the x and y turns are ignored, unlike Unity, which rotates about all
		/// three axes.
		/// </summary>
		public void Rotate (float x, float y, float z) => angle += z;

		public void RotateAround (Vector3 point, Vector3 axis, float degrees)
		{
			// Only the axis's z component counts, scaling the angle; Unity rotates about any given
			// axis.
			degrees *= axis.z;
			position = point + Turn (position - point, degrees);
			angle += degrees;
		}

		static Vector3 Turn (Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180, c = Math.Cos (r), s = Math.Sin (r);
			return new Vector3 ((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3 (0, 0, 1);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion ();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color (1, 1, 1, 1);
		public Sprite sprite;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		float endTime;

		public bool isPlaying => Time.time < endTime;

		public void Play ()
		{
			// No sound is made: the clip's name is printed, and isPlaying stays true for the
			// clip's length of game time.
			Console.WriteLine ("plays " + clip.name);
			endTime = Time.time + clip.length;
		}
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string> (), down = new HashSet<string> (), up = new HashSet<string> ();

		public static bool GetButton (string name) => held.Contains (name);

		public static bool GetButtonDown (string name) => down.Contains (name);

		public static bool GetButtonUp (string name) => up.Contains (name);
	}

	public static class Mathf
	{
		public static float Floor (float f) => (float)Math.Floor (f);
	}

	public static class Random
	{
		static System.Random source = new System.Random ();

		public static float value => (float)source.NextDouble ();
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Application
	{
		/// <summary>
		/// This is the current working directory, unlike Unity's per-application data folder.
		/// </summary>
		public static string persistentDataPath => Directory.GetCurrentDirectory ();
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene is built at the end of the frame.
		public static void LoadScene (string name) => Engine.nextScene = name;
	}
}

namespace UnityScript.Lang
{
	public class Array : System.Collections.IEnumerable
	{
		System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object> ();

		// Setting the length cuts the array or grows it with nulls.
		public int length {
			get => items.Count;
			set {
				if (value < items.Count) {
					items.RemoveRange (value, items.Count - value);
				}
				while (items.Count < value) {
					items.Add (null);
				}
			}
		}

		public object this [int i] { get => items [i]; set => items [i] = value; }

		public void push (object value) => items.Add (value);

		public void Push (object value) => items.Add (value);

		public object Shift ()
		{
			var first = items [0];
			items.RemoveAt (0);
			return first;
		}

		public void Clear () => items.Clear ();

		public void RemoveAt (int i) => items.RemoveAt (i);

		public System.Collections.IEnumerator GetEnumerator () => items.GetEnumerator ();
	}
}
