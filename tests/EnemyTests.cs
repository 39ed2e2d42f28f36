/*
 * Checks enemy behaviour in level 2 by feeding input lines to Play.Run and reading back states,
 * health, positions and animator values. Each test starts afresh through Play.Start, which first
 * sets Random.seed to 7. Enemies lists every object tagged Enemy as its enemyScript, Spawn walks
 * the player into the spawn trigger and returns the four enemies after the first, and Hits records
 * the player's damage frame by frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	private static List<enemyScript> Enemies()
	{
		// Order follows Engine.Objects, and Spawn's GetRange(1, 4) counts on the level's starting
		// grunt coming first.
		return Engine.Objects().FindAll(g => g.CompareTag("Enemy")).ConvertAll(g => g.GetComponent<enemyScript>());
	}

	// Walks the player into the spawn trigger; the enemies it makes follow the first one.
	private static List<enemyScript> Spawn()
	{
		Play.Start(2);
		// Stops once no object named SpawnTrigger is left, or after 300 one-frame steps so a
		// trigger that never goes cannot hang the test.
		for (int i = 0; i < 300 && Play.Find("SpawnTrigger") != null; i++)
		{
			Play.Run("1 axis=Vertical:1");
		}
		// GetRange throws if fewer than five enemies exist, so a spawn that falls short fails
		// here.
		return Enemies().GetRange(1, 4);
	}

	// The damage the player takes in each frame that it takes any.
	private static List<int> Hits(int frames)
	{
		List<int> hits = new List<int>();
		for (int i = 0; i < frames; i++)
		{
			// Health is read before the frame and after it, so a frame taking 100 to 90 records
			// 10; a rise would record a negative value.
			int health = Play.Player.pCurrHealth;
			Play.Run("1");
			if (health != Play.Player.pCurrHealth)
			{
				hits.Add(health - Play.Player.pCurrHealth);
			}
		}
		return hits;
	}

	[Fact]
	public void TheHudPutsOneGruntInTheLevelAtTheStart()
	{
		Play.Start(2);
		enemyScript grunt = Assert.Single(Enemies());
		Assert.Equal("Grunt(Clone)", grunt.name);
		Assert.Equal(weapType.EPLS, grunt.weaponType);
	}

	[Fact]
	public void AnEnemyAttacksOnlyOnceThePlayerIsInRangeOnEveryAxis()
	{
		Play.Start(2);
		enemyScript grunt = Assert.Single(Enemies());
		// Placed at (20, 0, 12), out of the player's range, so 30 frames leave it IDLE; the
		// running strafe to the right then brings the player in range.
		grunt.transform.position = new Vector3(20f, 0f, 12f);
		Play.Run("30");
		Assert.Equal(enemyState.IDLE, grunt.CurrentState);
		Play.Run("90 axis=Horizontal:1 button=Run");
		Assert.Equal(enemyState.ATTK, grunt.CurrentState);
	}

	[Fact]
	public void SpawnTriggerMakesEachSpawnersEnemiesOnce()
	{
		List<enemyScript> spawned = Spawn();
		string[] names = {"Grunt(Clone)", "Grunt(Clone)", "Grenadier(Clone)", "Grenadier(Clone)"};
		float[] flee = {45f, 45f, 20f, 20f};
		float[] min = {10f, 10f, 5f, 5f};
		float[] max = {25f, 25f, 15f, 15f};
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(names[i], spawned[i].name);
			Assert.Equal(flee[i], spawned[i].FleeChance);
			Assert.Equal(min[i], spawned[i].MinRange);
			Assert.Equal(max[i], spawned[i].MaxRange);
			Assert.Equal(enemyState.SPAWN, spawned[i].CurrentState);
		}
		// Compared as text so float noise below the printed precision cannot fail it; the second
		// grunt stands one unit further on x and z.
		Assert.Equal(new Vector3(1f, 0f, 1f).ToString(), (spawned[1].transform.position - spawned[0].transform.position).ToString());
		Play.Run("60 axis=Vertical:-1");
		Play.Run("60 axis=Vertical:1");
		// Walking back and forward again still leaves five enemies, the starting grunt plus the
		// four, so no spawner fires twice.
		Assert.Equal(5, Enemies().Count);
		Assert.Equal(enemyState.ATTK, spawned[0].CurrentState);
	}

	[Fact]
	public void EnemiesTurnToThePlayerCloseInStopInsideMinRangeAndShoot()
	{
		List<enemyScript> spawned = Spawn();
		enemyScript grunt = spawned[0];
		float start = Vector3.Distance(grunt.transform.position, Play.Player.transform.position);
		int impacts = Play.All("Impact(Clone)").Count;
		List<int> hits = Hits(300);
		Vector3 toPlayer = Play.Player.transform.position - grunt.transform.position;
		toPlayer.y = 0f;
		Assert.Equal(toPlayer.normalized.ToString(), grunt.transform.forward.ToString());
		Assert.True(Vector3.Distance(grunt.transform.position, Play.Player.transform.position) < start - 0.5f);
		Assert.True(Mathf.Abs(toPlayer.z) <= grunt.MinRange);
		Assert.False(grunt.GetComponent<NavMeshAgent>().hasPath);
		Assert.Contains(10, hits);
		Assert.True(Play.All("Impact(Clone)").Count > impacts);
		Assert.Contains("Label: Health\n" + Play.Player.pCurrHealth + "%\n", Play.Run("1"));
	}

	[Fact]
	public void GrenadiersThrowAtThePlayerHideTheirWeaponAndTheBlastHurts()
	{
		List<enemyScript> spawned = Spawn();
		enemyScript grenadier = spawned[2];
		GameObject weapon = grenadier.myEnemyWeapon;
		for (int i = 0; i < 300 && weapon.activeSelf; i++)
		{
			Play.Run("1");
		}
		// If no grenade lies within 2 units of the grenadier, Find returns null and the next line
		// throws.
		GameObject thrown = Play.All("ThrownGrenade(Clone)").Find(g => Vector3.Distance(g.transform.position, grenadier.transform.position) < 2f);
		Assert.Equal("EnemyWeapon", thrown.tag);
		Vector3 toPlayer = Play.Player.transform.position - grenadier.transform.position;
		Rigidbody body = thrown.GetComponent<Rigidbody>();
		// Horizontal dot product of the grenade's velocity with the way to the player; positive
		// means it flies toward the player.
		Assert.True(body.velocity.x * toPlayer.x + body.velocity.z * toPlayer.z > 0f);
		Play.Run("28");
		Assert.False(weapon.activeSelf);
		Play.Run("4");
		// The weapon reappears between 29 and 32 frames after the frame it was first seen hidden.
		Assert.True(weapon.activeSelf);
		Assert.Contains(15, Hits(300));
	}

	[Fact]
	public void AHurtEnemyRollsItsFleeChanceOnceRunsPastThePlayerAndAttacksAgain()
	{
		List<enemyScript> spawned = Spawn();
		Enemies()[0].health = spawned[0].health = spawned[2].health = spawned[3].health = 0;
		enemyScript runner = spawned[1];
		runner.health = 76;
		// At 76 health the runner stays in SPAWN and at 75 it flees, so the flee roll is made once
		// health reaches 75.
		Play.Run("1");
		Assert.Equal(enemyState.SPAWN, runner.CurrentState);
		runner.health = 75;
		Play.Run("1");
		Assert.Equal(enemyState.FLEE, runner.CurrentState);
		Play.Run("300");
		Assert.True(runner.transform.position.z > 30f);
		Assert.Equal(enemyState.FLEE, runner.CurrentState);
		Play.Run("310");
		Assert.Equal(enemyState.ATTK, runner.CurrentState);
		Assert.True(runner.transform.position.z > Play.Player.transform.position.z + 45f);
		runner.health = 10;
		Play.Run("60");
		Assert.Equal(enemyState.ATTK, runner.CurrentState);
	}

	[Fact]
	public void ADeadEnemySoundsDropsLosesItsColliderAndGoesAfterFifteenSeconds()
	{
		Play.Start(2);
		enemyScript grunt = Enemies()[0];
		Play.Run("2 key=Alpha5");
		Play.Run("3 button=Fire1");
		Assert.True(grunt.isDead);
		float died = Time.time;
		Assert.Contains(grunt.GetComponent<AudioSource>().lastOneShot, grunt.deathAudio);
		Assert.False(grunt.GetComponent<CapsuleCollider>().enabled);
		GameObject drop = Play.Find("AmmoDrop(Clone)");
		Assert.Equal(grunt.transform.position.ToString(), drop.transform.position.ToString());
		Assert.Equal(50, drop.GetComponent<itemPickups>().amountToAdd);
		// Runs until 14.8 seconds after death at 60 frames a second: if 0.05 s have passed, 14.75
		// × 60 gives 885 frames; the 30 after cross the 15-second mark.
		Play.Run(((int)((died + 14.8f - Time.time) * 60f)).ToString());
		// Relies on the implicit bool conversion of Unity objects, which turns false once the
		// object is destroyed.
		Assert.True(grunt);
		Play.Run("30");
		Assert.False(grunt);
		for (int i = 0; i < 600 && drop; i++)
		{
			Play.Run("1 axis=Vertical:1");
		}
		Assert.Equal(149, Play.Player.pCurrAmmo);
	}

	[Fact]
	public void EnemyAvatarFollowsItsAgentWeaponAndDeath()
	{
		List<enemyScript> spawned = Spawn();
		Animator grunt = Play.Avatar(spawned[0].gameObject);
		Animator grenadier = Play.Avatar(spawned[2].gameObject);
		Play.Run("20");
		NavMeshAgent agent = spawned[0].GetComponent<NavMeshAgent>();
		Assert.True(agent.hasPath);
		Assert.Equal(agent.velocity.z / grunt.speed, grunt.GetFloat("ForwardSpeed"), 3);
		Assert.Equal(agent.velocity.x / grunt.speed, grunt.GetFloat("StrafeSpeed"), 3);
		Assert.True(grunt.GetBool("GAUS"));
		Assert.True(grenadier.GetBool("GREN"));
		Assert.False(grenadier.GetBool("GAUS"));
		Transform gun = spawned[0].myEnemyWeapon.transform;
		Assert.Equal(grunt.GetBoneTransform(HumanBodyBones.RightHand).position.ToString(), gun.position.ToString());
		Vector3 aim = (Play.Player.transform.position + spawned[0].AimOffset - gun.position).normalized;
		Assert.Equal(aim.ToString(), gun.forward.ToString());
		for (int i = 0; i < 300 && !grenadier.GetBool("GRENThrow"); i++)
		{
			Play.Run("1");
		}
		Assert.True(grenadier.GetBool("GRENThrow"));
		Assert.False(grunt.GetBool("Dead"));
		spawned[0].health = 0;
		Play.Run("2");
		Assert.True(grunt.GetBool("Dead"));
	}
}
