// Stand-in for the Unity engine: objects, components and behaviours with Unity's life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object o)
		{
			GameObject g = o as GameObject;
			Component c = o as Component;
			// Destroy acts at once here, removing the object and its children from the scene in
			// the same call; Unity delays destruction until after the current Update loop.
			if (g) Engine.Destroy(g);
			else if (c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.kept = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject clone = Engine.Clone((GameObject)(Object)original, null);
			clone.name = original.name + "(Clone)";
			if (clone.activeInHierarchy) Engine.Activate(clone, true);
			return (T)(Object)clone;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy && !Engine.building && Engine.scene.Contains(this))
				Engine.Activate(this, value);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !Engine.building && Engine.scene.Contains(this) && activeInHierarchy)
				b.Enable(true);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.FindAll(c => c is MonoBehaviour))
				if (b) b.Call(methodName, value);
		}

		public static GameObject Find(string name)
		{
			// Only whole names match here; Unity's GameObject.Find also takes a path such as
			// Parent/Child.
			return Engine.scene.Find(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		internal virtual Component CloneTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, until = Time.time + time });
		}

		public void CancelInvoke()
		{
			Engine.invokes.RemoveAll(r => r.owner == this);
		}

		/// <summary>
		/// Returns nothing here, where Unity returns a Coroutine; as in Unity, the routine runs to
		/// its first yield at once.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(new Engine.Routine { owner = this, body = routine });
		}

		internal void Enable(bool on)
		{
			if (on && !awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (this) Call(on ? "OnEnable" : "OnDisable");
		}

		internal void Call(string methodName, object value = null)
		{
			int count = value == null ? 0 : 1;
			foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == methodName && m.GetParameters().Length == count)
				{
					try { m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, count == 0 ? null : new[] { value }, null); }
					catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message + " in " + GetType().Name + "." + methodName); }
					return;
				}
		}

		internal override Component CloneTo(GameObject owner)
		{
			MonoBehaviour b = (MonoBehaviour)base.CloneTo(owner);
			b.awoken = b.started = false;
			return b;
		}
	}
}
