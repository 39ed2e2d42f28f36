// Stand-in for the Unity engine: animator parameters, lines, cameras and a navigation agent that walks straight.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HumanBodyBones { RightHand }

	public class Animator : Behaviour
	{
		public float speed = 1f;
		[NonSerialized] private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[NonSerialized] private Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }

		// The bone is the child of this object named after it.
		public Transform GetBoneTransform(HumanBodyBones humanBoneId)
		{
			return transform.children.Find(t => t.name == humanBoneId.ToString());
		}
	}

	public class LineRenderer : Behaviour
	{
		[NonSerialized] public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Camera : Behaviour
	{
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 velocity;
		public bool hasPath;
		private Vector3 destination;

		public void SetDestination(Vector3 target) { destination = target; hasPath = true; }
		public void ResetPath() { hasPath = false; velocity = Vector3.zero; }
		public void Stop() { ResetPath(); }

		// Walks straight at the destination; the path ends on arrival.
		internal void Step(float dt)
		{
			if (!hasPath) return;
			Vector3 toGo = destination - transform.position;
			if (toGo.magnitude <= speed * dt)
			{
				transform.position = destination;
				ResetPath();
				return;
			}
			velocity = toGo.normalized * speed;
			transform.position = transform.position + velocity * dt;
		}
	}
}
