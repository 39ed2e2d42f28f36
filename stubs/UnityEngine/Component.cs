// Stand-in for the Unity engine: components, behaviours and the shortcuts scripts use.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string value) { return gameObject.CompareTag(value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public static void print(object message) { Console.WriteLine(message); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored in this stub. Unity adds the required component during AddComponent.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
