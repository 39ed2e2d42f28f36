using UnityEngine;

public class spawnTrigger : MonoBehaviour {

	public GameObject[] spawner;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The trigger turns itself off first so the player can only set off each group of spawners
	/// once.
	/// </summary>
	private void OnTriggerEnter (Collider other) 
	{
		if (other.CompareTag ("Player1")) 
		{
			gameObject.SetActive (false);
			for (int i = 0; i < spawner.Length; i++)
			{
				spawner[i].GetComponent<enemySpawner>().spawnEnemy();
			}
		}
	}
}
