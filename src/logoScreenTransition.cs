/*
 * Waits waitTime seconds, then loads level newLevel.
 */
using UnityEngine;

public class logoScreenTransition : MonoBehaviour {

	private float timer;
	public float waitTime = 5.0f;
	public int newLevel = 1;

	// Use this for initialization
	private void Start () {
	}

	private void Update () {
		timer += Time.deltaTime;
		if (timer > waitTime)
		{
			// Called on every frame after the wait until the scene is replaced.
			Application.LoadLevel(newLevel);
		}
	}
}
