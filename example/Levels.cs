using UnityEngine;

/// <summary>
/// Builds each level's objects in code, wired as the editor would; art and sound are blank named placeholders.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Level index 0 to 3. Any other value builds nothing, because the switch has no default.
	/// </summary>
	public static void Build(int level)
	{
		switch (level)
		{
		case 0:
			new GameObject("LogoScreen").AddComponent<logoScreenTransition>();
			break;
		case 1:
			BuildMenu();
			break;
		case 2:
			BuildGame();
			break;
		case 3:
			BuildCredits();
			break;
		}
	}

	private static void BuildMenu()
	{
		GameObject menu = new GameObject("Menu");
		AudioSource music = menu.AddComponent<AudioSource>();
		music.clip = Clip("menuMusic");
		music.Play();
		basicMenu script = menu.AddComponent<basicMenu>();
		script.beep = Clip("beep");
		script.boop = Clip("boop");
		script.metal1 = Clip("metal1");
		script.audioLevel = 1f;
		// All five styles are one shared GUIStyle instance, so changing a field through one of
		// them changes it for all five.
		script.buttonStyle = script.titleStyle = script.blockStyle = script.subTitleStyle = script.categoryStyle = new GUIStyle();
	}

	private static void BuildCredits()
	{
		GameObject title = new GameObject("CreditTitles");
		GUIText titleText = title.AddComponent<GUIText>();
		GameObject credits = new GameObject("Credits");
		credits.AddComponent<GUIText>();
		credits.AddComponent<AudioSource>();
		rollCredits script = credits.AddComponent<rollCredits>();
		script.titleGUIText = titleText;
		script.BGMs = new AudioClip[] {Clip("creditsTheme1"), Clip("creditsTheme2")};
	}

	/// <summary>
	/// Trail and impact are built first because every weapon, the player's and each enemy's, keeps
	/// a reference to both.
	/// </summary>
	private static void BuildGame()
	{
		GameObject trail = new GameObject("Trail");
		trail.AddComponent<LineRenderer>();
		trail.AddComponent<bulletImageController>();
		Engine.Prefab(trail);
		GameObject impact = Engine.Prefab(new GameObject("Impact"));

		GameObject player = Make("Player", null, Vector3.zero);
		player.tag = "Player1";
		CharacterController body = player.AddComponent<CharacterController>();
		body.center = new Vector3(0f, 1.2f, 0f);
		player.AddComponent<AudioSource>().clip = Clip("levelMusic");
		GameObject avatar = Make("Avatar", player, Vector3.zero);
		avatar.AddComponent<Animator>();
		avatar.AddComponent<animationTransition>().controlObject = player;
		// This uses the same local offset as the weapons, so with the avatar at the player's
		// origin the hand and each held weapon share a world position. For a player at the origin
		// both sit at (0.4, 1.3, 0.6).
		Make("RightHand", avatar, Hand);
		GameObject camera = Make("Camera", player, new Vector3(0f, 1.6f, 0f));

		GameObject hud = new GameObject("HUD");
		GameObject crossHair = new GameObject("CrossHair");
		GameObject warning = new GameObject("Warning");
		ingameHUD hudScript = hud.AddComponent<ingameHUD>();
		hudScript.healthImage = Art("healthBar", 334, 18);
		hudScript.hudImage = Art("hud", 484, 80);
		hudScript.hudWeapon = Art("weaponSlot", 28, 5);
		hudScript.scrollBack = Art("scrollBack", 256, 256);
		hudScript.crossHair = crossHair.AddComponent<GUITexture>();
		hudScript.warningMessage = warning.AddComponent<GUIText>();
		hudScript.playerObj = player;

		characterController script = player.AddComponent<characterController>();
		script.levelAudio = 1f;
		script.inGameHUD = hud;
		script.Metal2 = Clip("metal2");
		script.warningMsg = new GUIStyle();
		script.semiAutomaticRifle = HeldWeapon("SemiAutomaticRifle", player, trail, impact);
		script.laserRifle = HeldWeapon("LaserRifle", player, trail, impact);
		script.gaussRifle = HeldWeapon("GaussRifle", player, trail, impact);
		script.grenade = HeldWeapon("Grenade", player, trail, impact);
		script.PTX3000 = HeldWeapon("PTX3000", player, trail, impact);
		// The player starts with the semi-automatic rifle, so that rifle must be assigned above
		// first.
		script.myWeapon = script.semiAutomaticRifle;
		script.characterAvatar = avatar;
		// An aim point 20 ahead of the player at height 1.3, which moves with the player as its
		// child.
		script.target = Make("Target", player, new Vector3(0f, 1.3f, 20f));
		script.trackingCamera = camera.AddComponent<Camera>();
		script.myGrenade = Grenade("PlayerWeapon");
		script.throwForce = 8f;

		GameObject grunt = Enemy("Grunt", weapType.EPLS, weapType.GAUS, trail, impact);
		GameObject grenadier = Enemy("Grenadier", weapType.EGRN, weapType.GREN, trail, impact);
		// These grenadier-only settings are applied after Enemy has built it with the same setup
		// as the grunt.
		grenadier.GetComponent<enemyScript>().grenadier = true;
		grenadier.GetComponent<enemyScript>().enemType = enemyType.GREN;
		grenadier.GetComponent<enemyScript>().myGrenade = Grenade("EnemyWeapon");
		// The HUD spawns the grunt, not the grenadier.
		hudScript.prefabSpawn = grunt;

		Pickup("HealthPickup", "Health", pickType.HEAL, new Vector3(4f, 0f, 0f));
		Pickup("AmmoPickup", "Ammo", pickType.AMMO, new Vector3(-4f, 0f, 0f));
		Trigger(Make("Winner", null, new Vector3(-8f, 0f, -8f)), "WINNER");
		Trigger(Make("Die", null, new Vector3(0f, 0f, -8f)), "DIE");
		// A sphere of radius 30 centred at z = -40 spans z from -70 to -10, which stops just short
		// of the Die trigger at -8.
		Collider wall = Make("Wall", null, new Vector3(0f, 0f, -40f)).AddComponent<Collider>();
		wall.center = new Vector3(0f, 1f, 0f);
		wall.radius = 30f;

		// "Untagged" keeps the default tag, so this zone matches neither the pickup tags nor the
		// win and die tags.
		GameObject spawnZone = Trigger(Make("SpawnTrigger", null, new Vector3(0f, 0f, 6f)), "Untagged");
		// There is one spawner per enemy kind. Each is given both templates, and spawnType picks
		// which one it uses.
		spawnZone.AddComponent<spawnTrigger>().spawner = new GameObject[] {
			Spawner("GruntSpawner", enemyType.GRNT, new Vector3(-4f, 0f, 16f), grunt, grenadier),
			Spawner("GrenadierSpawner", enemyType.GREN, new Vector3(4f, 0f, 16f), grunt, grenadier)};
	}

	// Where a right hand sits on its body, outside the body's own sphere.
	private static readonly Vector3 Hand = new Vector3(0.4f, 1.3f, 0.6f);

	/// <summary>
	/// Creates a named object under parent, or at the root when parent is null, with position taken
	/// relative to that parent.
	/// </summary>
	private static GameObject Make(string name, GameObject parent, Vector3 position)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent == null ? null : parent.transform;
		// This must come after parenting. The parent setter keeps the world position, so a
		// localPosition set before it would be shifted by the parent's transform.
		made.transform.localPosition = position;
		return made;
	}

	private static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	private static Texture Art(string name, int width, int height)
	{
		Texture art = new Texture();
		art.name = name;
		art.width = width;
		art.height = height;
		return art;
	}

	/// <summary>
	/// Makes zone a trigger sphere of radius 1 centred 1 above its origin, and overwrites any tag
	/// it had before.
	/// </summary>
	private static GameObject Trigger(GameObject zone, string tag)
	{
		zone.tag = tag;
		Collider area = zone.AddComponent<Collider>();
		area.center = new Vector3(0f, 1f, 0f);
		area.radius = 1f;
		area.isTrigger = true;
		return zone;
	}

	private static void Pickup(string name, string tag, pickType kind, Vector3 position)
	{
		Trigger(Make(name, null, position), tag).AddComponent<itemPickups>().createNewDrop(kind);
	}

	/// <summary>
	/// Only the player's weapons get a weaponScript. Enemy weapons are built by Weapon alone.
	/// </summary>
	private static GameObject HeldWeapon(string name, GameObject owner, GameObject trail, GameObject impact)
	{
		GameObject weapon = Weapon(name, owner, trail, impact);
		weapon.AddComponent<weaponScript>();
		return weapon;
	}

	private static GameObject Weapon(string name, GameObject owner, GameObject trail, GameObject impact)
	{
		GameObject weapon = Make(name, owner, Hand);
		weapon.AddComponent<AudioSource>();
		weaponFire fire = weapon.AddComponent<weaponFire>();
		// The muzzle point sits 0.5 in front of the weapon.
		fire.fire = Make("fire", weapon, new Vector3(0f, 0f, 0.5f));
		fire.fire.AddComponent<LineRenderer>();
		fire.trail = trail;
		fire.impact = impact;
		// The sound is named after the weapon, e.g. "LaserRifleShot".
		fire.fireSound = Clip(name + "Shot");
		fire.audioLevel = 1f;
		return weapon;
	}

	// A thrown grenade whose blast is tagged for the side that throws it.
	private static Rigidbody Grenade(string blastTag)
	{
		// The explosion is built before the grenade so that the grenade's controller can hold a
		// reference to it.
		GameObject explosion = new GameObject("Explosion");
		GameObject blast = Make("BlastRadius", explosion, Vector3.zero);
		blast.tag = blastTag;
		Collider area = blast.AddComponent<Collider>();
		area.radius = 4f;
		area.isTrigger = true;
		GameObject grenade = new GameObject("ThrownGrenade");
		Rigidbody rigidbody = grenade.AddComponent<Rigidbody>();
		grenade.AddComponent<Collider>().radius = 0.1f;
		grenade.AddComponent<grenadeController>().explosionPrefab = Engine.Prefab(explosion);
		Engine.Prefab(grenade);
		return rigidbody;
	}

	private static GameObject Enemy(string name, weapType weapon, weapType avatarWeapon, GameObject trail, GameObject impact)
	{
		GameObject enemy = Make(name, null, new Vector3(0f, 0f, 12f));
		enemy.tag = "Enemy";
		enemy.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
		enemy.AddComponent<NavMeshAgent>();
		enemy.AddComponent<AudioSource>();
		GameObject avatar = Make("Avatar", enemy, Vector3.zero);
		avatar.AddComponent<Animator>();
		enemyAnimationTransition animation = avatar.AddComponent<enemyAnimationTransition>();
		animation.controlObject = enemy;
		// The avatar's weapon type can differ from the one the enemy fires. The grunt fires EPLS
		// but animates as GAUS.
		animation.weaponType = avatarWeapon;
		Make("RightHand", avatar, Hand);
		enemyScript script = enemy.AddComponent<enemyScript>();
		script.health = script.maxHealth = 100;
		script.throwForce = 6f;
		script.weaponType = weapon;
		script.myEnemyWeapon = Weapon(name + "Weapon", enemy, trail, impact);
		script.enemyAvatar = avatar;
		// Drops carry the same "Health" and "Ammo" tags as the level's pickups.
		script.healthDrop = Engine.Prefab(Trigger(new GameObject("HealthDrop"), "Health"));
		script.ammoDrop = Engine.Prefab(Trigger(new GameObject("AmmoDrop"), "Ammo"));
		script.deathAudio = new AudioClip[] {Clip("robotDeath1"), Clip("robotDeath2")};
		script.plasmaFire = Clip("plasmaFire");
		return Engine.Prefab(enemy);
	}

	private static GameObject Spawner(string name, enemyType kind, Vector3 position, GameObject grunt, GameObject grenadier)
	{
		GameObject spawner = Make(name, null, position);
		enemySpawner script = spawner.AddComponent<enemySpawner>();
		// Each spawner makes two enemies of its kind.
		script.numToSpawn = 2;
		script.spawnType = kind;
		script.gruntSpawn = grunt;
		script.grenSpawn = grenadier;
		return spawner;
	}
}
