// Stand-in for the Unity engine: the base of every engine object, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only a GameObject can be passed here, and a component fails the cast, while Unity
		/// accepts one by cloning its GameObject and returning the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree((GameObject)original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.rotation = rotation;
			var behaviours = new List<MonoBehaviour>();
			foreach (Object o in map.Values)
				if (o is MonoBehaviour mb) { Remap(mb, map); behaviours.Add(mb); }
			foreach (MonoBehaviour mb in behaviours) Host.Call(mb, "Awake");
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			if (src.transform is RectTransform) go.UseRectTransform();
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			go.transform.parent = parent;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				Component k = c.Copy();
				k.gameObject = go;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in src.transform) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		// Public fields that point inside the copied hierarchy point to the copies; arrays are copied.
		static void Remap(MonoBehaviour mb, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object v = f.GetValue(mb);
				if (v is Array a)
				{
					var copy = (Array)a.Clone();
					for (int i = 0; i < copy.Length; i++)
						if (copy.GetValue(i) is Object o && map.TryGetValue(o, out Object m)) copy.SetValue(m, i);
					f.SetValue(mb, copy);
				}
				else if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(mb, m);
			}
		}

		public static void Destroy(Object obj) { Host.destroying.Add(obj); }

		public static T FindObjectOfType<T>() where T : Component
		{
			foreach (GameObject go in Host.objects)
				if (Host.Live(go) && go.GetComponent<T>() is T found) return found;
			return null;
		}
	}
}
