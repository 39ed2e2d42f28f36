/*
 * Runs one NavMeshAgent-driven enemy as a state machine over IDLE, SPAWN, ATTK, FLEE and DEAD.
 * Each Update first refreshes a drifting aim offset and the agent velocity, then runs the current
 * state's action, and only afterwards decides transitions: a range test every TIMEDELAY seconds, a
 * one-time flee roll below 75% health, a ten-second flee timeout and the death check. Attacking
 * either throws a grenade or fires a raycast, paced by doFire and gated by checkLOS.
 * enemyAnimationTransition reads eSpeed, AimOffset, isDead and CurrentState every frame, and
 * enemySpawner sets the range and flee values right after instantiation.
 */
using UnityEngine;

public class enemyScript : MonoBehaviour {

	private bool inRange;
	private bool isFleeing;
	/// <summary>
	/// Set once the flee roll has been made, so an enemy rolls for fleeing at most once in its
	/// life.
	/// </summary>
	private bool fleeChecked;
    private bool inLOS;
    /// <summary>
    /// Counts frames rather than seconds, so the idle wander interval gets shorter in real time at
    /// higher frame rates.
    /// </summary>
    private int idleFrames;
    private float moveSpeed;
	private float nextCheck;
	private float idleTime;
    private float offsetTimer;
    private float fleeChance;
    private float minRange;
    private float maxRange;
	private float fleeTimer;
	private float hitChance;
    private Vector3 currentVelocity;
    private Vector3 aimOffset;
    private Vector3 targetOffset;

	private NavMeshAgent agent;

	private enemyState currentState;
	private enemyState prevState;

	private Vector3 positionalDifference;

	/// <summary>
	/// Also used in eDeath as the delay in seconds before the dead enemy is destroyed.
	/// </summary>
	private const float DETECTDISTANCE = 15.0f;
	private const float TIMEDELAY = 0.25f;
    /// <summary>
    /// Aim jitter per unit of distance. At 20 units, the x and z offsets may reach 0.10 × 20 = 2
    /// units either way.
    /// </summary>
    public float accuracy = 0.10f;

	public bool isDead;
	public bool grenadier;
	public int health;
	public int maxHealth;
	public float speed;
	public float throwForce;
	public GameObject myEnemyWeapon;
	public GameObject healthDrop;
	public GameObject ammoDrop;
	public GameObject enemyAvatar;
	public GameObject playerObj;
	public Rigidbody myGrenade;
	public AudioClip[] deathAudio;
	public AudioClip plasmaFire;
	public weapType weaponType;

	private float grenadeTimer;
	private bool isFiring;
	private int damage;
	private float shotTimer;
	private float rateOfFire;
	private GameObject dropItem;
	public enemyType enemType;

	public enemyState CurrentState
	{
		get { return currentState; }
		set { currentState = value; }
	}

	public enemyState PreviousState
	{
		get { return prevState; }
		set { prevState = value; }
	}

    public float MoveSpeed
    {
        get { return moveSpeed; }
        set { moveSpeed = value; }
    }

    public float FleeChance
    {
        get { return fleeChance; }
        set { fleeChance = value; }
    }

    public float MinRange
    {
        get { return minRange; }
        set { minRange = value; }
    }

    public float MaxRange
    {
        get { return maxRange; }
        set { maxRange = value; }
    }

    public float HitChance
    {
        get { return hitChance; }
        set { hitChance = value; }
    }

    public float runSpeed
    {
        get { return GetComponent<NavMeshAgent>().speed; }
    }

    public Vector3 eSpeed
    {
        get { return currentVelocity; }
    }

    public Vector3 AimOffset
    {
        get { return aimOffset; }
    }

	// Use this for initialization
	private void Start () {
		isDead = false;
		isFiring = false;
		isFleeing = false;
		fleeTimer = Time.time;
		fleeChecked = false;
        inLOS = false;
		agent = GetComponent<NavMeshAgent> ();
		positionalDifference = Vector3.zero;
		// Most of what follows assumes an object tagged Player1 exists, and the audio volume line
		// below dereferences it at once.
		playerObj = GameObject.FindGameObjectWithTag ("Player1");

		// The weapon component is added and configured here, so damage and rateOfFire come from
		// its stats for the chosen weaponType.
		myEnemyWeapon.AddComponent <weaponScript> ().setStats (weaponType);
		damage = myEnemyWeapon.GetComponent <weaponScript>().pDamage;
		rateOfFire = myEnemyWeapon.GetComponent <weaponScript>().pRateOfFire;

		nextCheck = Time.time + TIMEDELAY;

		audio.volume = playerObj.GetComponent <characterController>().levelAudio;

        aimOffset = new Vector3(0.0f, 1.2f, 0.0f);
        targetOffset = new Vector3(0.0f, 1.2f, 0.0f);
        offsetTimer = 0.0f;
	}

	/// <summary>
	/// Returns per-axis distances rather than a Euclidean length, and checkRange and eAttack
	/// compare each axis to its own limit.
	/// </summary>
	private Vector3 calcAbsPositionDiff(Vector3 playPos, Vector3 enemPos)
	{
        // get the distance will be coordinate to coordinate
		Vector3 absPositionDiff;
		absPositionDiff.x = Mathf.Abs (enemPos.x - playPos.x);
		absPositionDiff.y = Mathf.Abs (enemPos.y - playPos.y);
		absPositionDiff.z = Mathf.Abs (enemPos.z - playPos.z);
		return absPositionDiff;
	}
	
	private void Update()
	{
        float distanceToTarget = Vector3.Distance(playerObj.transform.position, transform.position);
        float offsetValue = accuracy * distanceToTarget;

        offsetTimer += Time.deltaTime;

        // Update target offset values every second according to how close our target is
        if (offsetTimer > 1.0f)
        {
            // Random.value × offsetValue × 2 − offsetValue spans −offsetValue to +offsetValue.
            // With offsetValue 2 and Random.value 0.8, the target is 1.2.
            targetOffset.x = Mathf.Clamp((Random.value * offsetValue) * 2.0f - offsetValue, -1.0f * offsetValue, offsetValue);
            targetOffset.z = Mathf.Clamp((Random.value * offsetValue) * 2.0f - offsetValue, -1.0f * offsetValue, offsetValue);

            // Subtracting instead of zeroing keeps the overshoot, so the one-second cadence does
            // not drift.
            offsetTimer -= 1.0f;
        }

        // Gradually move aimOffset to the targetOffset
        aimOffset.x = Mathf.Clamp(aimOffset.x + (targetOffset.x - aimOffset.x) * Time.deltaTime, -1.0f * offsetValue, offsetValue);
        // Each frame closes the fraction deltaTime of the gap, about 1/60 at 60 fps. The clamp
        // uses this frame's offsetValue, so stepping closer shrinks the jitter immediately.
        aimOffset.z = Mathf.Clamp(aimOffset.z + (targetOffset.z - aimOffset.z) * Time.deltaTime, -1.0f * offsetValue, offsetValue);

        // The agent's velocity is already in units per second
        currentVelocity = agent.velocity;

		// This is our state machine, we will change our state to attk, flee, spawn, etc according
		// to the conditions in our update, but we will carry the actions out here
		switch(currentState)
		{
		// Actions run before the transition checks below, so a state entered this frame first acts
		// on the next frame.
		case enemyState.IDLE:
			eIdle ();
			break;
		case enemyState.SPAWN:
			eSpawn ();
			break;
		case enemyState.ATTK:
			eAttack ();
			break;
		case enemyState.DEAD:
			eDeath ();
			break;
		case enemyState.FLEE:
			eFlee ();
			break;
		default:
			print ("State Action Switch-Case broken");
			break;
		}

		// Check to see if we should attack, flee, die here. 
		// we have a delay timer for checking range for performance
		if (Time.time > nextCheck && currentState != enemyState.FLEE && currentState != enemyState.DEAD) 
		{
			nextCheck = Time.time + TIMEDELAY;
			inRange = checkRange();

			// An enemy that was attacking and has lost sight of the player keeps being sent back
			// to ATTK even when out of range.
			if(inRange || ((prevState == enemyState.ATTK) && !inLOS))
			{
				eStateTransition(enemyState.ATTK);
			}
		}

		if (!isFleeing && !fleeChecked) 
		{
			// With maxHealth 100, the roll happens once health reaches 75 or less. Integer
			// Random.Range excludes the upper bound, so chance is 1–100 and a fleeChance of 45
			// flees 45% of the time.
			if (health <= (maxHealth * 0.75f)) 
			{
				fleeChecked = true;
				int chance = Random.Range(1, 101);
				if (chance <= fleeChance) { isFleeing = true; fleeTimer = Time.time; eStateTransition(enemyState.FLEE);}
			}
		}

		// Flee lasts ten seconds from the roll and then returns to ATTK, and the range check above
		// is suspended meanwhile.
		if (isFleeing && (Time.time - fleeTimer) >= 10.0f && fleeChecked)
		{
			isFleeing = false;
			eStateTransition (enemyState.ATTK);
		}

		// Check if the enemy died from the player.
		if (health <= 0) { eStateTransition(enemyState.DEAD); }
	}

	public void newDrop()
	{
		// The integer upper bound is exclusive, giving 1 to 3. A roll of 3 drops nothing, so
		// health and ammo each drop about one time in three.
		int dropRoll = Random.Range (1, 4);
		switch (dropRoll) 
		{
		case 1:
			dropItem = Instantiate(healthDrop, transform.position, transform.rotation) as GameObject;
			dropItem.AddComponent<itemPickups>().createNewDrop(pickType.HEAL);
			break;
		case 2:
			dropItem = Instantiate(ammoDrop, transform.position, transform.rotation) as GameObject;
			dropItem.AddComponent<itemPickups>().createNewDrop(pickType.AMMO);
			break;
		case 3:
			break;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.name == "BlastRadius" && other.CompareTag("PlayerWeapon"))
		{
            // The large subtraction makes health fall to zero or below, so the next Update moves
            // the enemy to DEAD.
            health -= 50000;
            Destroy(other.gameObject, 1.0f);
        }	
	}

	private void doFire()
	{
		// Acts as a toggle: a call after shotTimer has expired sets isFiring for that call only,
		// and the next call clears it, so a shot happens at most once per rateOfFire seconds.
		if (Time.time > shotTimer && !isFiring) 
		{
			shotTimer = Time.time + rateOfFire;
			isFiring = true;
		}
		else
		{
			isFiring = false;
		}
	}

	private void eIdle()
	{
		// Every 150 idle frames the enemy wanders a step unless it sees the player.
		idleFrames++;
		if (idleFrames >= 150 && !inLOS) 
		{
			print (enemType.ToString () + " is currently idle.");
			agent.ResetPath();
			var randX = Random.Range(-2.0f, 2.0f);
			var randZ = Random.Range(-2.0f, 2.0f);
			agent.SetDestination(new Vector3(agent.transform.position.x + randX, agent.transform.position.y, agent.transform.position.z + randZ));
			idleFrames = 0;
		}
	}

	private void eAttack()
	{
        Vector3 playerPosition;

		if (playerObj != null) 
		{
			playerPosition = playerObj.transform.position;
			// Flattening the height keeps LookAt to a turn about the vertical axis.
			playerPosition.y = transform.position.y;
			transform.LookAt (playerPosition);

			if (inLOS) 
			{
				agent.SetDestination (playerObj.transform.position);
				// positionalDifference is only refreshed by checkRange every TIMEDELAY seconds, so
				// these distances can be up to a quarter second old.
				if (positionalDifference.z <= minRange && positionalDifference.x <= minRange) 
				{
					agent.Stop();
				}
			}
		}


		doFire ();
		checkLOS ();

		if (isFiring && inLOS) 
		{
			if (grenadier) 
			{
				// forceBuff lies between 0.5 and 2.5. With throwForce 10 and forceBuff 1, the
				// local launch velocity is (0, 6.67, 10), rotated into world space.
				float forceBuff = (Random.value * 2.0f) + 0.5f;
				// Instantiate Grenade at Hand
				Rigidbody grenadeInstance = Instantiate(myGrenade, enemyAvatar.GetComponent<Animator>().GetBoneTransform(HumanBodyBones.RightHand).position, transform.rotation) as Rigidbody; 
				grenadeInstance.tag = "EnemyWeapon";
				grenadeInstance.velocity = transform.TransformDirection(new Vector3(0, throwForce * forceBuff / 1.5f, throwForce * forceBuff));

				Destroy (grenadeInstance.gameObject, 5.0f); // destroy after 5secs, otherwise collision from 8 enemies can cause massive amounts of memory and wash out the scene
				enemyAvatar.GetComponent<enemyAnimationTransition>().ThrowGrenade();
				myEnemyWeapon.SetActive(false); // Disable weapon graphic while nade in hand
				// Resetting the timer keeps the weapon hidden for the next half second, and the
				// block below re-enables it.
				grenadeTimer = 0.0f;
			}
			else if (!grenadier)
			{ 
				Transform firePoint;
				Ray rayToPlayer;
				RaycastHit lineOfSightHit;
                GameObject impactSplat;

				firePoint = myEnemyWeapon.GetComponent<weaponFire>().firePoint;
				rayToPlayer = new Ray(firePoint.position, firePoint.TransformDirection(Vector3.forward));
				lineOfSightHit = new RaycastHit ();


                if (Physics.Raycast(rayToPlayer, out lineOfSightHit, 500.0f))
                {
                    if (lineOfSightHit.collider.gameObject.tag == "Player1")
                    {
                        // Damage applies only inside maxRange, although the ray reaches 500 units.
                        if (lineOfSightHit.distance < maxRange)
                        {
                            lineOfSightHit.collider.GetComponent<characterController>().doDamage(damage);    
                        }
                    }
                    else
                    {
                        // Add a little wall mark where the shot hit
                        impactSplat = Instantiate(myEnemyWeapon.GetComponent<weaponFire>().impact, lineOfSightHit.point, lineOfSightHit.transform.rotation) as GameObject;
                        impactSplat.transform.forward = lineOfSightHit.normal;
                        // Nudges the decal 0.01 units off the surface along the normal so it is
                        // drawn in front of the surface.
                        impactSplat.transform.position += (impactSplat.transform.forward * .01f);														
                        Destroy(impactSplat, 3.0f);
                    }

                    myEnemyWeapon.GetComponent<weaponFire>().Fire(lineOfSightHit.point);

                }
                else
                {
                    myEnemyWeapon.GetComponent<weaponFire>().Fire();
                }
			}

		}
		// Reenable enemy weapon after a short while
		if (grenadeTimer < 0.5f) 
		{
			grenadeTimer += Time.deltaTime;
		}
		else if(!myEnemyWeapon.activeSelf)
		{
			myEnemyWeapon.SetActive(true);
		}

		// These follow-up movement rules look only at the z-axis distance.
		if (positionalDifference.z > maxRange && inLOS) 
		{
			agent.SetDestination (playerObj.transform.position);
		}
		if (positionalDifference.z < minRange && inLOS) 
		{
			agent.Stop();
		}

		// When the player is hidden inside the band between minRange and maxRange, a new path is
		// set only once the agent has none.
		if (positionalDifference.z < maxRange && positionalDifference.z > minRange && !inLOS && !agent.hasPath) 
		{
			agent.SetDestination(playerObj.transform.position);
		}
	
	}

	private void checkLOS()
	{
        // Offset both positions to be an approximation of where the enemy's gun is
        Vector3 enemyGunOffset = new Vector3(0.0f, 1.2f, 0.0f);
		// Both ends are raised 1.2 units so the test runs roughly gun to gun.
		Ray rayToPlayer = new Ray (transform.position + enemyGunOffset, (playerObj.transform.position + enemyGunOffset) - (transform.position + enemyGunOffset));
		RaycastHit lineOfSightHit = new RaycastHit ();

		if (Physics.Raycast (rayToPlayer, out lineOfSightHit, 500)) 
		{
            
			if (lineOfSightHit.collider.gameObject.tag == "Player1")
			{
				inLOS = true;
			}
			else inLOS = false; // player not in LOS
		}
		else inLOS = false; // player not in LOS
	}

	private void eFlee()
	{
		Vector3 enemPosition;
		enemPosition  = agent.transform.position;

		// The destination is 50 units past the player along z on the enemy's own side. When the z
		// values are equal, no new destination is set.
		if ((enemPosition.z - playerObj.transform.position.z) < 0)
		{
			agent.SetDestination (playerObj.transform.position + new Vector3(0f, 0f, -50f));
		}
		else if ((enemPosition.z - playerObj.transform.position.z) > 0)
		{
			agent.SetDestination (playerObj.transform.position + new Vector3(0f, 0f, 50f));
		}
	}

	private void eDeath()
	{
		// Disable enemy stuff, then destroy
		if (!isDead)
		{
			agent.Stop();
			int x = Random.Range (0, deathAudio.Length);

            GetComponent<AudioSource>().PlayOneShot(deathAudio[x]);
			isDead = true;
			newDrop();
			GetComponent<CapsuleCollider>().enabled = false;
			Destroy (gameObject, DETECTDISTANCE);
		}
	}

	private void eSpawn()
	{
		Vector3 enemPosition = agent.transform.position;

		// Pushes the enemy 2 units further from x = 0, and an enemy at exactly x = 0 gets no
		// destination.
		if (enemPosition.x < 0) 
		{
			agent.SetDestination (new Vector3 (agent.transform.position.x - 2, agent.transform.position.y, agent.transform.position.z));
		}
		if (enemPosition.x > 0) 
		{
			agent.SetDestination (new Vector3 (agent.transform.position.x + 2, agent.transform.position.y, agent.transform.position.z));
		}
	}

	private void eStateTransition(enemyState newState)
	{
		// Update the state transitions
		if(currentState != newState) 
		{
			prevState = currentState;
			currentState = newState;
		}
	}

	private bool checkRange()
	{
		if (playerObj == null)
		{
			return false;
		}
        // Also refreshes positionalDifference, which eAttack reads between checks.
        positionalDifference = calcAbsPositionDiff(playerObj.transform.position, transform.position);

		// In range only when every axis is: within DETECTDISTANCE on x and z, and 3.75 on y.
		if((positionalDifference.x <= DETECTDISTANCE) && (positionalDifference.y <= 3.75f) && (positionalDifference.z <= DETECTDISTANCE))
		{
			// Enter attack state
			return true;
		}
		else
		{
			// idle state
			return false;
		}
	}
}
