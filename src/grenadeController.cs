/*
 * A thrown grenade spins about its right axis and explodes on its first collision or after a
 * 15-second fuse, spawning particles that are removed after 5 seconds.
 */
using UnityEngine;

public class grenadeController : MonoBehaviour {

	public GameObject explosionPrefab;
	private float blowUpTime = 15f;

	private void BlowUp()
	{
		GameObject explosionParticles = Instantiate (explosionPrefab, transform.position, transform.rotation) as GameObject;
		Destroy (explosionParticles, 5);
		
	}

	private void Update()
	{
		transform.RotateAround (transform.position, transform.right, 360 * Time.deltaTime);
		blowUpTime -= Time.deltaTime;
		if (blowUpTime < 0f) 
		{
			BlowUp();
			Destroy (gameObject);
		}
	}

	private void OnCollisionEnter()
	{
		BlowUp ();
		Destroy (gameObject);
	}
}
