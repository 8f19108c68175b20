// Stand-in for the Unity engine, host side: what the editor and the player loop would do, kept to
// what the start needs. Scenes are registered by name, a named button is pressed and released, and
// frames run on game time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// The objects of the scene that have no parent; a prefab is in no scene.
		public static List<GameObject> roots = new List<GameObject> ();
		internal static List<GameObject> dying = new List<GameObject> ();
		internal static string nextScene;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		public static void AddScene (string name, Action build) => scenes [name] = build;

		public static GameObject Prefab (string name)
		{
			var prefab = new GameObject (name);
			roots.Remove (prefab);
			return prefab;
		}

		public static void Press (string button)
		{
			Input.held.Add (button);
			Input.down.Add (button);
		}

		public static void Release (string button)
		{
			Input.held.Remove (button);
			Input.up.Add (button);
		}

		// Start once before a component's first Update, then Update, then OnGUI, on active objects;
		// destroyed objects and a loaded scene take effect at the end of the frame.
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;
			var components = roots.ToArray ().SelectMany (Active).SelectMany (o => o.components).ToArray ();
			foreach (var component in components.Where (c => !c.started)) {
				component.started = true;
				Call (component, "Start");
			}
			foreach (var method in new [] { "Update", "OnGUI" }) {
				foreach (var component in components) {
					Call (component, method);
				}
			}
			foreach (var obj in dying) {
				obj.transform.SetParent (null);
				roots.Remove (obj);
			}
			dying.Clear ();
			Input.down.Clear ();
			Input.up.Clear ();
			if (nextScene != null) {
				var name = nextScene;
				nextScene = null;
				roots.Clear ();
				Console.WriteLine ("scene " + name);
				scenes [name] ();
			}
		}

		static IEnumerable<GameObject> Active (GameObject obj)
		{
			return obj.activeSelf ? obj.transform.children.SelectMany (c => Active (c.gameObject)).Prepend (obj) : Enumerable.Empty<GameObject> ();
		}

		static void Call (Component component, string method)
		{
			var found = component.GetType ().GetMethod (method, Type.EmptyTypes);
			found?.Invoke (component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
