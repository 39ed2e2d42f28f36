using UnityEngine;

/// <summary>
/// Needs an AudioSource on the same object and a LineRenderer on the fire object.
/// </summary>
public class weaponFire : MonoBehaviour
{
	 // audio level
	public float audioLevel;

	// These GameObjects are to be set up in the inspector.
	public GameObject fire;
	public GameObject trail;
	public GameObject impact;

	// Sound clip is to be set up in the inspector
	public AudioClip fireSound;
	
	public float fireDisplayDuration = 0.1f;
	public float impactDisplayDuration = 15f;

	// When the laser is fired. This is going to be set to true so that it can be disabled after a short duration.
	private float fireDelay;
	private bool fired;
	
	// LineRenderer is the actual laser beam that will be emitted.
	private LineRenderer fireRenderer;

	public Transform firePoint {
		get {return fire.transform;}
	}

	void Start () {
		// This forces LineRenderer to register into fireRenderer
		fireRenderer = fire.GetComponent<LineRenderer>();

		// Since we don't want the laser to be visible by default, we will disable it.
		// This will make it invisible by default.
		fireRenderer.enabled = false;
	}

	void Update () {
		if (fired) {
			// Tick up the fire time until it reaches the specified duration.
			// Once it has reached the specified duration, disable the fire and after it is disabled, set "fired" to false.
			fireDelay += Time.deltaTime;
			// With the default 0.1 seconds at 60 frames per second, the beam hides on about the
			// seventh frame.
			if (fireDelay > fireDisplayDuration) {
				fireRenderer.enabled = false;
				fired = false;
				fireDelay = 0f;
			}
		}
	}
	
	// Player hit something
	public void Fire(Vector3 collisionPoint)
	{
		// A new shot restarts the visibility countdown only if fireDelay has already been reset; a
		// shot during display keeps the old count.
		fired = true;
		fireRenderer.enabled = true;
		
		// The trail spawns at the muzzle with its rotation; the hit point is handed over so the
		// trail can head toward it.
		GameObject trail_instance = Instantiate(trail, fire.transform.position, fire.transform.rotation) as GameObject;
		
		// This assumes the trail prefab carries a bulletImageController; without one, GetComponent
		// returns null and this line throws.
		trail_instance.GetComponent<bulletImageController>().CollisionPoint = collisionPoint;
		
		// Each shot's trail lives one second, so rapid fire can leave several trails alive at
		// once.
		Destroy(trail_instance, 1f);
		
		// Fire the sound clip
		GetComponent<AudioSource>().PlayOneShot(fireSound, audioLevel);
	}

	// Player missed
	public void Fire()
	{
		fired = true;
		fireRenderer.enabled = true;
		
		GameObject trail_instance = Instantiate(trail, fire.transform.position, fire.transform.rotation) as GameObject;

		Destroy(trail_instance, 1f);
		
		// Fire the sound clip
		GetComponent<AudioSource>().PlayOneShot(fireSound, audioLevel);
	}
}
