// Stand-in for the Unity engine: renderers, sprites, the camera and the animator. Nothing is drawn
// and no clip is played; they hold the state the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material
	{
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
		internal override Component Copy()
		{
			var copy = (Renderer)base.Copy();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Sprite : Object
	{
	}

	// Orthographic, size 5, aspect 16:9.
	public class Camera : Behaviour
	{
		const float size = 5, aspect = 16f / 9f;
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * size * aspect) + 0.5f, (p.y - c.y) / (2 * size) + 0.5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * size * aspect, c.y + (v.y - 0.5f) * 2 * size, c.z + v.z);
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> flags = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { flags[name] = value; }
		public bool GetBool(string name) { return flags.TryGetValue(name, out bool v) && v; }
		/// <summary>
		/// The trigger stays set until SetBool clears it, while Unity resets a trigger once a
		/// transition consumes it.
		/// </summary>
		public void SetTrigger(string name) { flags[name] = true; }
		internal override Component Copy()
		{
			var copy = (Animator)base.Copy();
			copy.flags = new Dictionary<string, bool>(flags);
			return copy;
		}
	}
}
