// Stand-in for the Unity engine: the host-side entry (not a Unity API) that registers and loads scenes, runs frames and takes clicks.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator body;
			public float until;
			public object wait;
			public int frame;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Routine> invokes = new List<Routine>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Queue<string[]> messages = new Queue<string[]>();
		internal static bool building;
		internal static int loadedLevel = -1, pendingLoad = -1;
		internal static Vector2? click;

		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Labels = new List<string>();
		public static readonly List<KeyValuePair<string, Rect>> Buttons = new List<KeyValuePair<string, Rect>>();
		public static IEnumerable<GameObject> Objects { get { return scene.ToArray(); } }

		public static void AddScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void Load(string name)
		{
			Load(scenes.FindIndex(s => s.Key == name));
		}

		/// <summary>Takes a built object out of the scene, as a prefab asset stands outside it.</summary>
		public static GameObject Prefab(GameObject g)
		{
			foreach (GameObject o in Tree(g)) scene.Remove(o);
			return g;
		}

		/// <summary>A click at a screen point, seen by the GUI buttons of the next frame.</summary>
		public static void Click(float x, float y)
		{
			click = new Vector2(x, y);
		}

		/// <summary>What a native plug-in's UnitySendMessage does: delivered on the next frame.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			messages.Enqueue(new[] { objectName, methodName, message });
		}

		public static void Run(float seconds)
		{
			// Time advances in fixed frames of 1/30 s: "wait 0.5" runs 15 frames, and "wait 0.01"
			// rounds to none.
			for (int i = 0; i < Math.Round(seconds * 30); i++) Frame(1f / 30);
		}

		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			for (int n = messages.Count; n > 0; n--)
			{
				string[] m = messages.Dequeue();
				GameObject target = GameObject.Find(m[0]);
				if (target) target.SendMessage(m[1], m[2]);
			}
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.gameObject.activeInHierarchy && !b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			ForEachActive("Update");
			foreach (Routine r in invokes.ToArray())
				if (r.until <= Time.time && invokes.Remove(r) && r.owner)
					r.owner.Call(r.method);
			foreach (Routine r in routines.ToArray())
				if (!(r.wait is WaitForEndOfFrame) && Ready(r)) Resume(r);
			Labels.Clear();
			Buttons.Clear();
			GUI.matrix = Matrix4x4.identity;
			ForEachActive("OnGUI");
			click = null;
			foreach (Routine r in routines.ToArray())
				if (r.wait is WaitForEndOfFrame) Resume(r);
			if (pendingLoad >= 0) Load(pendingLoad);
		}

		public static void Reset()
		{
			foreach (GameObject g in scene.ToArray()) g.destroyed = true;
			scene.Clear();
			invokes.Clear();
			routines.Clear();
			scenes.Clear();
			messages.Clear();
			Log.Clear();
			Labels.Clear();
			Buttons.Clear();
			PlayerPrefs.values.Clear();
			loadedLevel = pendingLoad = -1;
			click = null;
			Time.timeScale = 1;
			Time.time = 0;
			Time.frameCount = 0;
		}

		internal static string SceneName(int index)
		{
			return index < 0 ? "" : scenes[index].Key;
		}

		internal static void LoadLater(int index)
		{
			pendingLoad = index;
		}

		internal static void LoadLater(string name)
		{
			pendingLoad = scenes.FindIndex(s => s.Key == name);
		}

		static void Load(int index)
		{
			pendingLoad = -1;
			foreach (GameObject g in scene.ToArray())
			{
				Transform root = g.transform;
				while (root.parent != null) root = root.parent;
				if (!root.gameObject.kept) Destroy(g);
			}
			loadedLevel = index;
			int first = scene.Count;
			building = true;
			scenes[index].Value();
			building = false;
			foreach (GameObject g in scene.GetRange(first, scene.Count - first))
				if (g.activeInHierarchy)
					foreach (MonoBehaviour b in g.components.FindAll(c => c is MonoBehaviour))
						if (b) b.Enable(true);
		}

		internal static void Destroy(GameObject g)
		{
			g.transform.parent = null;
			foreach (GameObject o in Tree(g))
			{
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
				scene.Remove(o);
			}
			invokes.RemoveAll(r => !r.owner);
			routines.RemoveAll(r => !r.owner);
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject g = new GameObject(original.name);
			g.tag = original.tag;
			g.active = original.active;
			g.transform.position = original.transform.position;
			g.transform.parent = parent;
			foreach (Component c in original.components)
				if (!(c is Transform)) g.components.Add(c.CloneTo(g));
			foreach (Transform child in original.transform.children.ToArray())
				Clone(child.gameObject, g.transform);
			return g;
		}

		/// <summary>Awake and OnEnable, or OnDisable, for the behaviours of g and its active children.</summary>
		internal static void Activate(GameObject g, bool on)
		{
			foreach (MonoBehaviour b in g.components.FindAll(c => c is MonoBehaviour))
				if (b) b.Enable(on);
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.active) Activate(child.gameObject, on);
		}

		internal static void Step(Routine r)
		{
			if (!r.owner) return;
			routines.Remove(r);
			if (!r.body.MoveNext()) return;
			r.wait = r.body.Current;
			r.frame = Time.frameCount;
			WaitForSeconds w = r.wait as WaitForSeconds;
			if (w != null) r.until = Time.time + w.seconds;
			routines.Add(r);
		}

		static bool Ready(Routine r)
		{
			WaitForSeconds w = r.wait as WaitForSeconds;
			WWW download = r.wait as WWW;
			// A WaitForSeconds(0) or a WWW, always done here, resumes in the same frame it was
			// yielded in if that was during Update, whereas Unity resumes a yield on the next
			// frame at the earliest.
			if (w != null) return Time.time >= r.until;
			if (download != null) return download.isDone;
			return r.frame < Time.frameCount;
		}

		static void Resume(Routine r)
		{
			if (r.owner && r.owner.gameObject.activeInHierarchy) Step(r);
			else routines.Remove(r);
		}

		static List<GameObject> Tree(GameObject g)
		{
			List<GameObject> all = new List<GameObject> { g };
			foreach (Transform child in g.transform.children) all.AddRange(Tree(child.gameObject));
			return all;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in scene.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		static void ForEachActive(string methodName)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.gameObject.activeInHierarchy) b.Call(methodName);
		}
	}
}
