/*
 * Instantiates numToSpawn enemies of one type at the spawner, giving each the flee, range and hit
 * values for its type and starting it in SPAWN.
 */
using UnityEngine;

public class enemySpawner : MonoBehaviour {

	public int numToSpawn;
	public GameObject gruntSpawn, grenSpawn;
	public enemyType spawnType;
	private GameObject enemySpawned;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void spawnEnemy()
	{
		int counter = 1;
		for (int temp = 1; temp <= numToSpawn; temp++) 
		{
			if (spawnType == enemyType.GRNT) 
			{
                enemySpawned = Instantiate(gruntSpawn, transform.position, gruntSpawn.transform.rotation) as GameObject;
				enemySpawned.GetComponent <enemyScript>().FleeChance = 45.0f;
				enemySpawned.GetComponent <enemyScript>().MinRange = 10.0f;		
				enemySpawned.GetComponent <enemyScript>().MaxRange = 25.0f;		
				enemySpawned.GetComponent <enemyScript>().HitChance = 60.0f;
				// counter starts at 1 and then trails temp, so only the first pass skips this
				// step. Every later instance gets the same (1, 0, 1) shift from the spawner's
				// position, in the instance's own axes.
				if (temp > counter)
				{
					enemySpawned.transform.Translate (new Vector3(1f, 0f, 1f));
				}
			}
			else if (spawnType == enemyType.GREN)
			{
				enemySpawned = Instantiate(grenSpawn, transform.position, grenSpawn.transform.rotation) as GameObject;
				enemySpawned.GetComponent <enemyScript>().FleeChance = 20.0f;
				enemySpawned.GetComponent <enemyScript>().MinRange = 5.0f;		
				enemySpawned.GetComponent <enemyScript>().MaxRange = 15.0f;
				enemySpawned.GetComponent <enemyScript>().HitChance = 50.0f;
				if (temp > counter)
				{
					enemySpawned.transform.Translate (new Vector3(1f, 0f, 1f));
				}
			}
			// Setting SPAWN here means eSpawn runs from the instance's first Update.
			enemySpawned.GetComponent<enemyScript>().CurrentState = enemyState.SPAWN;
			counter = temp;
		}
	}
}
