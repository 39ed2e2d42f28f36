// Stand-in for the Unity engine: the base of every engine object, with cloning and timed removal.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = CloneTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			clone.name = source.name + "(Clone)";
			return (Object)map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject ? ((GameObject)clone).transform : ((Component)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.activeSelf = source.activeSelf;
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.SetParent(parent, source.transform.localPosition, source.transform.localRotation);
			foreach (Component c in source.components)
			{
				if (!(c is Transform)) map[c] = clone.Add((Component)System.Activator.CreateInstance(c.GetType()));
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		// Copies every field the way the editor serialises it, pointing references into the copied hierarchy at their copies.
		private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (System.Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				// Private fields are copied too in this stub. Unity copies them only when they are
				// marked SerializeField.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(System.NonSerializedAttribute), false)) continue;
					object value = f.GetValue(from);
					object mapped;
					if (value != null && map.TryGetValue(value, out mapped)) value = mapped;
					f.SetValue(to, value);
				}
			}
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			// Any Object other than a GameObject fails this cast. Unity destroys a lone component.
			Engine.destroys.Add(new KeyValuePair<float, GameObject>(Time.time + t, (GameObject)obj));
		}
	}
}
