/*
 * Animates a LineRenderer tracer along the object's forward axis: the head advances at velocity
 * until endDistance, then the tail follows until it reaches the same point, collapsing the line.
 */
using UnityEngine;

public class bulletImageController : MonoBehaviour {
	
	public Vector3 CollisionPoint{
		set{
			// Setting a hit point shortens the run to its distance from here; without one the
			// tracer travels 200 units.
			endDistance = Vector3.Distance(value,transform.position);
		}
	}
	public float velocity = 900.0f;
	
	private float endDistance = 200f;
	private float distanceTraveled;
	private float trailDistance;
	private LineRenderer bulletTracer;
	
	// Use this for initialization
	void Start () {
		bulletTracer = GetComponent<LineRenderer>();
		bulletTracer.SetPosition(0, transform.position);
		bulletTracer.SetPosition(1, transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		if(distanceTraveled < endDistance) {
			distanceTraveled+=(velocity*Time.deltaTime);
		} else if (trailDistance < endDistance) {
			trailDistance += (velocity*Time.deltaTime);
		}
		bulletTracer.SetPosition(0, transform.position + (transform.forward * trailDistance) );
		bulletTracer.SetPosition(1, transform.position + (transform.forward * distanceTraveled) );
	}
}
