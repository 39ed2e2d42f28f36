/*
 * Moves the player through a CharacterController with its own acceleration model, then handles
 * firing, weapon keys, pause and the win timer in Update. LateUpdate turns mouse motion into body
 * yaw and a pitch orbit of the target that the camera looks at. Shots are raycasts from the active
 * weapon's firePoint, or thrown rigidbodies for grenades, gated by doFire. OnGUI picks which
 * ingameHUD screen to show, triggers deliver pickups and hazards, and animationTransition reads
 * pSpeed and myWeapon each frame.
 */
using UnityEngine;

[RequireComponent (typeof (CharacterController))]
public class characterController : MonoBehaviour {

	public float levelAudio;
	public GameObject inGameHUD;
	public AudioClip Metal2;
	public GUIStyle warningMsg;
	public GameObject semiAutomaticRifle;
	public GameObject gaussRifle;
	public GameObject laserRifle;
	public GameObject grenade;
	public GameObject PTX3000;
	public GameObject characterAvatar;
	public GameObject target;
	public GameObject myWeapon;
	public Rigidbody myGrenade;
	public Camera trackingCamera;
	public float throwForce;
	public int startWeapon;
	public float bgmBaseValue = 0.1f;
	
	public Vector2 scrollPosition = Vector2.zero;
	public float targetVerticalLimitMax = 60.0f;
	public float targetVerticalLimitMin = -60.0f;
	public float trackSpeed = 60.0f;
	public float acceleration = 10.0f;
	public float walkSpeed = 2.0f;
	public float runSpeed = 5.0f;
	public float jumpSpeed = 6.0f;
	public float gravity = 9.8f;
	public float fallDelay = 0.1f;
	public bool limitDiagonalSpeed = true;
	public bool toggleRun = true;
	public bool airControl = true;
	public int startHealth = 100;
	public int startAmmo = 100;
	public int menuLevel = 1;
	public int creditsLevel = 3;
	
	
	private bool isPaused;
	private float winWaitDelay = 5f;
	private bool isWinned;
	private float winWaitTimer;
	private float currentForwardSpeed;
	private float currentStrafeSpeed;
	private float currentVerticalSpeed;
	/// <summary>
	/// Accumulated pitch in degrees, kept within the vertical limits by LateUpdate.
	/// </summary>
	private float currentVerticalRotation;
	/// <summary>
	/// Seconds since the last controller collision; while it is under fallDelay, a jump is still
	/// allowed after leaving the ground.
	/// </summary>
	private float airTime;
	private int maxAmmo = 200;
	private CharacterController controller;
	private bool isFiring;
	private bool isDead;
	private float shotTimer;
	private float rateOfFire;
	private float grenadeTimer;
	private int damage;
	
	//stats
	private int currHealth;
	private int currAmmo;
	private int currWeapon;
	private int nextWeapon;
	private weapType weaponType;
	
	public int pCurrHealth{
		get{return currHealth;}
	}
	
	public int pMaxHealth {
		get{return startHealth;}
	}
	
	public int pCurrAmmo {
		get{return currAmmo;}
	}
	public int pMaxAmmo {
		get{return maxAmmo;}
	}
	public int pCurrWeapon {
		get{return currWeapon;}
	}
	public bool IsPaused{
		get{return isPaused;} }
	/// <summary>
	/// Packs local speeds as (strafe, vertical, forward) so x, y and z match the body's right, up
	/// and forward axes.
	/// </summary>
	public Vector3 pSpeed{
		get{return new Vector3(currentStrafeSpeed, currentVerticalSpeed, currentForwardSpeed);}
	}
	
	// Use this for initialization
	void Start () {
		// Time.timeScale persists across scene loads and pausing sets it to 0, so it is restored
		// here.
		Time.timeScale = 1f;
		audio.Play();
		audio.loop = true;
		audio.volume = bgmBaseValue*AudioListener.volume;
		isDead = false;
		isFiring = false;
		isPaused = false;
		isWinned = false;
		controller = GetComponent<CharacterController>();
		currWeapon = startWeapon;
		currHealth = startHealth;
		currAmmo = startAmmo;
		doSelection(weapType.SEMI);
		
		Screen.lockCursor = true;	
		winWaitTimer = 0f;
	}
	
	void LateUpdate () {
		float deltaSpeed = Time.deltaTime;
		// Mouse deltas are scaled by trackSpeed and frame time, and pitch is negated so moving the
		// mouse up tilts the view up.
		float finalSpeed = trackSpeed * deltaSpeed;
		float yaw = Input.GetAxis("Mouse X") * finalSpeed;
		float pitch = Input.GetAxis("Mouse Y") * finalSpeed * -1f;
		
		// The accumulated pitch is clamped by dropping this frame's rotation once outside the
		// limits, and the accumulator drops it too, so it keeps the target's real angle.
		currentVerticalRotation += pitch;
		if (currentVerticalRotation > targetVerticalLimitMax || 
			currentVerticalRotation < targetVerticalLimitMin) {
			currentVerticalRotation -= pitch;
			pitch = 0;
		}
		
		// Pitch moves only the target, orbiting it about the player's right axis, while yaw turns
		// the body; the camera then aims at the target.
		target.transform.RotateAround(transform.position, transform.right, pitch);
			
        transform.Rotate(0, yaw, 0);
		trackingCamera.transform.LookAt(target.transform);
		
	}
	
	
	
	void Update () {
		// Movement runs before the pause check, but with the time scale at 0 its frame-time steps
		// are zero, so a paused player does not move.
		CalculatePosition();
		if (!isPaused)
		{
			// The ray starts at the active weapon's firePoint, so switching myWeapon also moves
			// the aim origin.
			Transform t = myWeapon.GetComponent<weaponFire>().firePoint;
			Ray bulletRay = new Ray(t.position, t.forward);
			RaycastHit bulletHit = new RaycastHit();
			if (currAmmo > 0)
			{	
				if(weaponType == weapType.GREN)
				{
					// Because of short-circuit evaluation, doFire is only reached while Fire1 is
					// held, so ammo is spent only on an attempted shot.
					if(Input.GetButton("Fire1") && doFire()) {
						Rigidbody attack = Instantiate(myGrenade, 
							characterAvatar.GetComponent<Animator>().GetBoneTransform(HumanBodyBones.RightHand).position,
							transform.rotation) as Rigidbody;
						// Throw velocity is given in local space: throwForce 15 gives (0, 10, 15),
						// turned into world space by the player's facing.
						attack.velocity = transform.TransformDirection(new Vector3(0,throwForce/1.5f,throwForce));
						attack.tag = "PlayerWeapon";
						Destroy(attack.gameObject, 5f);
						characterAvatar.GetComponent<animationTransition>().ThrowGrenade();
						grenade.SetActive(false);
						grenadeTimer = 0f;
					}
					// The held grenade model is hidden for 0.5 s after a throw and then shown
					// again.
					if(grenadeTimer < 0.5f) {
						grenadeTimer += Time.deltaTime;
					} else {
						grenade.SetActive(true);
					}
				} 
				else {
					// The ray reaches 500 units, and looking at an Enemy flags the HUD even
					// without firing.
					if (Physics.Raycast(bulletRay, out bulletHit, 500.0f))
					{
						if (bulletHit.collider.gameObject.tag =="Enemy")
							inGameHUD.GetComponent<ingameHUD>().targetEnemy();
						
						if (Input.GetButton("Fire1") && doFire())
						{
							if (bulletHit.collider.gameObject.tag == "Enemy"){
								bulletHit.collider.GetComponent<enemyScript>().health -= damage;
								inGameHUD.GetComponent<ingameHUD>().hitEnemy();
							}
							else{
								GameObject impactPrefab = Instantiate(myWeapon.GetComponent<weaponFire>().impact,
									bulletHit.point,bulletHit.transform.rotation) as GameObject;
								impactPrefab.transform.forward = bulletHit.normal;
								// The impact decal is turned to face along the surface normal and
								// pushed 0.01 units out so it sits just off the surface.
								impactPrefab.transform.position += impactPrefab.transform.forward*0.01f;
								Destroy(impactPrefab,10f);
							}
							myWeapon.GetComponent<weaponFire>().Fire(bulletHit.point);
						}
					}
					else if (Input.GetButton("Fire1") && doFire())
					{
						myWeapon.GetComponent<weaponFire>().Fire();
					}
				}
			}
		}
		//this is the input for the weapon selections
		if (Input.GetKeyUp(KeyCode.Alpha1))
		{
			weaponType = weapType.SEMI;
			nextWeapon = (int)weapType.SEMI;
		}
		else if (Input.GetKeyUp(KeyCode.Alpha2))
		{
			weaponType = weapType.LASE;
			nextWeapon = (int)weapType.LASE;
		}
		else if (Input.GetKeyUp(KeyCode.Alpha3))
		{
			weaponType = weapType.GAUS;
			nextWeapon = (int)weapType.GAUS;
		}
		else if (Input.GetKeyUp(KeyCode.Alpha4))
		{
			weaponType = weapType.GREN;
			nextWeapon = (int)weapType.GREN;
		}
		else if (Input.GetKeyUp(KeyCode.Alpha5))
		{
			weaponType = weapType.FISH;
			nextWeapon = 4;
		}
		
		if (nextWeapon != currWeapon)
		{
			doSelection(weaponType);
		}
		// Death forces the paused state every frame. Otherwise Escape toggles pause, stopping time
		// and music and freeing the cursor.
		if ( (Input.GetKeyUp (KeyCode.Escape) && isPaused == false) || isDead == true)
		{
			Screen.lockCursor = false;
			Time.timeScale = 0;
			isPaused = true;
			audio.Stop();
		}
		else if ( Input.GetKeyUp(KeyCode.Escape) && isPaused == true)
		{
			Screen.lockCursor = true;
			Time.timeScale = 1;
			isPaused = false;
			audio.Play();
			audio.loop = true;
		}
		if (isWinned)
		{
			// The win delay counts scaled time, so it halts while paused; after 5 s the credits
			// scene loads.
			winWaitTimer += Time.deltaTime;
			if (winWaitTimer > winWaitDelay)
			{
				Application.LoadLevel(creditsLevel);
			}
		}
	}
	void OnGUI()
	{
		// HUD states are checked in priority order: pause, win, death, no ammo, then nothing.
		// Return in the pause or death state goes to the menu.
		if (isPaused && !isDead && !isWinned)
		{
			inGameHUD.GetComponent<ingameHUD>().DisplayPaused();
			if (Input.GetKeyUp(KeyCode.Return)){
				Application.LoadLevel(menuLevel);
			}
		}
		else if (isWinned)
		{
			inGameHUD.GetComponent<ingameHUD>().DisplayWin();
		}
		else if (isDead)
		{
			inGameHUD.GetComponent<ingameHUD>().DisplayDead();
			if (Input.GetKeyUp(KeyCode.Return) && isDead)
			{
				Application.LoadLevel(menuLevel);
			}
		}
		else if (currAmmo <= 0)
		{
			inGameHUD.GetComponent<ingameHUD>().DisplayNoAmmo();
		}
		else
		{
			inGameHUD.GetComponent<ingameHUD>().DisplayNothing();
		}

	}
	void CalculatePosition(){
		float deltaSpeed = Time.deltaTime;
		float inputForwardSpeed = Input.GetAxis("Vertical");
		float inputStrafeSpeed = Input.GetAxis("Horizontal");
		float finalAcceleration = acceleration * deltaSpeed;
		Vector3 deltaMove = Vector3.zero;

		Vector3 forward = transform.forward;
		forward = forward.normalized;

		Vector3 right = transform.right;
		right = right.normalized;
		
		Vector3 up = transform.up.normalized; 

		// With both axes pressed and limitDiagonalSpeed on, 0.7071 (about 1/√2) keeps the
		// diagonal's combined speed near that of one axis. It scales both the acceleration and the
		// final displacement.
		float speedMultiplier = (inputForwardSpeed == 0 || inputStrafeSpeed == 0 || !limitDiagonalSpeed) ? 
			1.0f : 0.7071f;
		
		#region Movement (Forward/Backward)
		if (inputForwardSpeed != 0){
			// Running clamps speed to ±runSpeed, and otherwise adds acceleration * deltaTime *
			// multiplier * input. With acceleration 10, a 0.02 s frame and one axis at full input,
			// that is 0.2 per frame, reaching 5 in about 25 frames.
			if (Input.GetButton("Run"))	{
				// Max Run Speed
				if(currentForwardSpeed > runSpeed){
					currentForwardSpeed = runSpeed;
				}
				// Min Run Speed
				else if(currentForwardSpeed * -1 > runSpeed){
					currentForwardSpeed = runSpeed * -1;
				}
				// Add Run Speed
				else{
					currentForwardSpeed += finalAcceleration * speedMultiplier * inputForwardSpeed;
				}
			}
			else {
				// Max Walk Speed
				if(currentForwardSpeed > walkSpeed){
					// Walking above walkSpeed, e.g. after releasing Run, slows by one acceleration
					// step per frame: from 5 to 2 at 0.2 per step takes about 15 frames.
					currentForwardSpeed = ((currentForwardSpeed-finalAcceleration) >= 0) ? 
						currentForwardSpeed - finalAcceleration : walkSpeed;
				}
				// Min Walk Speed
				else if(currentForwardSpeed * -1 > walkSpeed){
					currentForwardSpeed = ((currentForwardSpeed*-1-finalAcceleration) >= 0) ? 
						currentForwardSpeed + finalAcceleration : walkSpeed* -1;
				}
				// Add Walk Speed
				else{
					currentForwardSpeed += finalAcceleration * speedMultiplier * inputForwardSpeed;
				}
			}
		}
		// Automatic Slow Down (Decrease)
		else if (currentForwardSpeed > 0 + finalAcceleration){
			currentForwardSpeed -= acceleration * deltaSpeed;
		}
		// Automatic Slow Down (Increase)
		else if (currentForwardSpeed < 0 - finalAcceleration){
			currentForwardSpeed += acceleration * deltaSpeed;
		}
		// Snap To Zero
		else{
			currentForwardSpeed = 0;
		}
		#endregion
		
		#region Movement (left/right)
		if (inputStrafeSpeed != 0){
			if (Input.GetButton("Run"))	{
				// Max Run Speed
				if(currentStrafeSpeed > runSpeed){
					currentStrafeSpeed = runSpeed;
				}
				// Min Run Speed
				else if(currentStrafeSpeed * -1 > runSpeed){
					currentStrafeSpeed = runSpeed * -1;
				}
				// Add Run Speed
				else{
					currentStrafeSpeed += finalAcceleration * speedMultiplier * inputStrafeSpeed;
				}
			}
			else {
				// Max Walk Speed
				if(currentStrafeSpeed > walkSpeed){
					currentStrafeSpeed =((currentStrafeSpeed-finalAcceleration) >= 0) ? 
						currentStrafeSpeed - finalAcceleration : walkSpeed;
				}
				// Min Walk Speed
				else if(currentStrafeSpeed * -1 > walkSpeed){
					currentStrafeSpeed = ((currentStrafeSpeed*-1-finalAcceleration) >= 0) ? 
						currentStrafeSpeed + finalAcceleration : walkSpeed* -1;
				}
				// Add Walk Speed
				else{
					currentStrafeSpeed += finalAcceleration * speedMultiplier * inputStrafeSpeed;
				}
			}
		}

		// Automatic Slow Down (Decrease)
		else if (currentStrafeSpeed > 0 + finalAcceleration){
			currentStrafeSpeed -= finalAcceleration;
		}
		// Automatic Slow Down (Increase)
		else if (currentStrafeSpeed < 0 - finalAcceleration){
			currentStrafeSpeed += finalAcceleration;
		}
		// Snap To Zero
		else{
			currentStrafeSpeed = 0;
		}
		#endregion
		
		#region Movement (Up/Down)
		// A jump is allowed when grounded or within fallDelay seconds of the last collision, and
		// it sets vertical speed directly to jumpSpeed.
		if(controller.isGrounded || airTime < fallDelay){
			if(Input.GetButtonDown("Jump")){
				currentVerticalSpeed = jumpSpeed;
			}
		}
		// Gravity integrates only while airborne: gravity 9.8 takes a jumpSpeed of 6 back to zero
		// in about 0.61 s.
		if(!controller.isGrounded){
			currentVerticalSpeed -= gravity * deltaSpeed;
			airTime += deltaSpeed;
		}
		#endregion
		
		
		forward *= currentForwardSpeed * deltaSpeed * speedMultiplier;
		right *= currentStrafeSpeed * deltaSpeed * speedMultiplier;
		up *= currentVerticalSpeed * deltaSpeed;

		deltaMove = forward + right + up;
		
		controller.Move(deltaMove);
	}
	void OnControllerColliderHit(ControllerColliderHit otherCollider){
		// Any controller collision, including walls and ceilings, zeroes vertical speed and resets
		// airTime.
		currentVerticalSpeed = 0;
		airTime = 0;
	}
	//health and ammo things
	
	public void doDamage(int incDamage)
	{
		currHealth -= incDamage;
		if (currHealth <= 0)
			isDead = true;
	}
	void doHealth(int incHealth)
	{
		currHealth += incHealth;
		if (currHealth > startHealth)
			currHealth = startHealth;
	}
	void doAmmo(int incAmmo)
	{
		currAmmo += incAmmo;
		if (currAmmo > maxAmmo)
			currAmmo = maxAmmo;
	}
	bool doFire()
	{
		// A shot fires when the cooldown has passed and the previous call did not fire. isFiring
		// flips back to false on the next call, so successive calls alternate. With rateOfFire
		// 0.1, a shot at 1.0 s allows the next one after 1.1 s.
		if (Time.time > shotTimer && isFiring == false)
		{
			currAmmo--;
			shotTimer = Time.time + rateOfFire;
			isFiring = true;
		}
		else
			isFiring = false;
		return isFiring;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Health"))
		{
			// Health and ammo pickups add their itemPickups amount, clamped by doHealth and
			// doAmmo, and are destroyed at once.
			doHealth(other.GetComponent<itemPickups>().amountToAdd);
			Destroy(other.gameObject);
		}
		if (other.CompareTag("Ammo"))
		{
			doAmmo(other.GetComponent<itemPickups>().amountToAdd);
			Destroy(other.gameObject);
		}
		if (other.CompareTag("WINNER"))
		{
			isWinned = true;
		}
		if (other.CompareTag("DIE"))
		{
			// A DIE trigger deals 500000 damage, enough to kill from any health below that.
			doDamage(500000);
		}
		if (other.name == "BlastRadius" && other.CompareTag("EnemyWeapon"))
		{
			doDamage(15);
			Destroy(other.gameObject,1.0f);
		}
	}
	
	void doSelection(weapType weaponType)
	{
		// Stats are set from the given type, and damage and fire rate are copied before the model
		// switch. currWeapon takes nextWeapon so Update stops reselecting.
		myWeapon.GetComponent<weaponScript>().setStats(weaponType);
		damage = myWeapon.GetComponent<weaponScript>().pDamage;
		rateOfFire = myWeapon.GetComponent<weaponScript>().pRateOfFire;
		currWeapon = nextWeapon;
		// Each known type enables exactly one model and makes it myWeapon; any other value
		// disables all five and leaves myWeapon null.
		switch(weaponType)
		{
			case weapType.SEMI:
				semiAutomaticRifle.SetActive(true);
				gaussRifle.SetActive(false);
				laserRifle.SetActive(false);
				grenade.SetActive(false);
				PTX3000.SetActive(false);
				myWeapon = semiAutomaticRifle;
				break;
			case weapType.LASE:
				semiAutomaticRifle.SetActive(false);
				gaussRifle.SetActive(false);
				laserRifle.SetActive(true);
				grenade.SetActive(false);
				PTX3000.SetActive(false);
				myWeapon = laserRifle;
				break;
			case weapType.GAUS:
				semiAutomaticRifle.SetActive(false);
				gaussRifle.SetActive(true);
				laserRifle.SetActive(false);
				grenade.SetActive(false);
				PTX3000.SetActive(false);
				myWeapon = gaussRifle;
				break;
			case weapType.GREN:
				semiAutomaticRifle.SetActive(false);
				gaussRifle.SetActive(false);
				laserRifle.SetActive(false);
				grenade.SetActive(true);
				PTX3000.SetActive(false);
				myWeapon = grenade;
				break;
			case weapType.FISH:
				semiAutomaticRifle.SetActive(false);
				gaussRifle.SetActive(false);
				laserRifle.SetActive(false);
				grenade.SetActive(false);
				PTX3000.SetActive(true);
				myWeapon = PTX3000;
				break;
			default:
				semiAutomaticRifle.SetActive(false);
				gaussRifle.SetActive(false);
				laserRifle.SetActive(false);
				grenade.SetActive(false);
				PTX3000.SetActive(false);
				myWeapon = null;
				break;
		}
		characterAvatar.GetComponent<animationTransition>().SwitchWeapon(nextWeapon);
	}
}
