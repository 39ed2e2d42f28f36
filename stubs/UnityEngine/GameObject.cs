// Stand-in for the Unity engine: a scene object and its components.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true;
		private readonly Transform ownTransform;

		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = Add(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		internal bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }
		public bool CompareTag(string value) { return tag == value; }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new() { return Add(new T()); }

		internal T Add<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.behaviours.Add(c as MonoBehaviour);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// This stub searches for any tag string. Unity throws for a tag that is not defined.
			foreach (GameObject g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
	}
}
