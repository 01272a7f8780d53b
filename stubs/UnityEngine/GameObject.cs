// Stand-in for Unity's UnityEngine.GameObject (Unity 3 API: `active` is the object's own flag).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, isPrefab;
		bool ownActive = true;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// Live: this object and all its parents are active, and it is not destroyed.
		internal bool IsLive { get { return !destroyed && ownActive && (transform.parent == null || transform.parent.gameObject.IsLive); } }

		public bool active
		{
			get { return ownActive; }
			set
			{
				if (ownActive == value) return;
				var before = transform.SelfAndDescendants().Select(t => t.gameObject).Where(g => g.IsLive).ToList();
				ownActive = value;
				foreach (GameObject g in transform.SelfAndDescendants().Select(t => t.gameObject).ToList())
				{
					bool was = before.Contains(g);
					if (was && !g.IsLive) Engine.Deactivated(g);
					else if (!was && g.IsLive) Engine.Activated(g);
				}
			}
		}
		internal void SetActiveQuiet(bool value) { ownActive = value; }

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : class
		{
			var found = new List<T>();
			foreach (Transform t in transform.SelfAndDescendants())
				if (t.gameObject.IsLive || t.gameObject.isPrefab && !t.gameObject.destroyed && t.gameObject.ownActive)
					foreach (Component c in t.gameObject.components) if (c is T hit && !c.destroyed) found.Add(hit);
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = AddComponentQuiet(type);
			Engine.Created(c);
			return c;
		}
		// Adds the component and those its [RequireComponent] names, without waking them.
		internal Component AddComponentQuiet(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (typeof(Component).IsAssignableFrom(need.m_Type0) && GetComponent(need.m_Type0) == null)
					Engine.Created(AddComponentQuiet(need.m_Type0));
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// "A/B" finds a B whose parent is named A; "/A" anchors at a root.
		public static GameObject Find(string path)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.IsLive) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 1; i >= 0 && match; i--, t = t.parent)
					match = t != null && t.gameObject.name == parts[i];
				if (match && (!rooted || t == null)) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined yields an empty array in this stub, unlike Unity, which
			// throws for an undefined tag.
			return Engine.SceneObjects().Where(g => g.IsLive && g.tag == tag).ToArray();
		}
	}
}
