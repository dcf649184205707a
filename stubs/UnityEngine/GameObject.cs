// Stand-in for the Unity engine: GameObject, Component, Behaviour and MonoBehaviour.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool prefab;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			if (c is Graphic) UseRectTransform();
			components.Add(c);
			// Awake runs at once for an object in the scene even when it is inactive, while Unity
			// waits until such an object is activated.
			if (c is MonoBehaviour mb && Host.InScene(this)) Host.Call(mb, "Awake");
			return c;
		}

		// UI objects carry a RectTransform in place of their Transform.
		internal void UseRectTransform()
		{
			if (transform is RectTransform) return;
			Transform old = transform;
			var rect = new RectTransform { gameObject = this, localPosition = old.localPosition, localScale = old.localScale, rotation = old.rotation };
			rect.parent = old.parent;
			old.parent = null;
			foreach (Transform child in old) child.parent = rect;
			transform = rect;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return null;
		}

		/// <summary>
		/// Inactive children are searched too, while Unity's default returns only components on
		/// active objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, false, null); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, true, value); }

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		internal bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// The whole name must match, while Unity also follows a slash path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects)
				if (go.name == name && Host.Live(go)) return go;
			return null;
		}

		/// <summary>
		/// A tag no object carries gives null here, while Unity throws when the tag is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Host.objects)
				if (go.tag == tag && Host.Live(go)) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.FindAll(go => go.tag == tag && Host.Live(go)).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(string methodName) { Host.StartCoroutine(this, methodName); }

		// A copy is made anew, as Unity does: public fields are carried over, the rest start fresh.
		internal override Component Copy()
		{
			var copy = (MonoBehaviour)System.Activator.CreateInstance(GetType());
			foreach (var f in GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				f.SetValue(copy, f.GetValue(this));
			copy.enabled = enabled;
			return copy;
		}
	}
}
