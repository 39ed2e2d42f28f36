/*
 * Plays level 2 as the player and checks movement, aiming, weapons, shots, grenades, pickups,
 * pausing, death, winning and the HUD through positions, player fields, animator values and the
 * screen text Play.Run returns. Each test starts afresh through Play.Start. Vector3Angle and
 * Elevation turn vectors into degrees so turns and aim tilt can be set against the mouse input
 * behind them.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void WalksStrafesRunsAndJumps()
	{
		Play.Start(2);
		Transform body = Play.Player.transform;
		Play.Run("60 axis=Vertical:1");
		// 60 frames of walking forward cover between 1 and 2 units with a z speed of 2; running
		// reaches 5.
		Assert.InRange(body.position.z, 1f, 2f);
		Assert.Equal(2f, Play.Player.pSpeed.z, 1);
		Play.Run("60 axis=Horizontal:-1");
		Assert.InRange(body.position.x, -2f, -1f);
		Play.Run("90 axis=Vertical:1 button=Run");
		Assert.Equal(5f, Play.Player.pSpeed.z, 1);
		Play.Run("15 button=Jump");
		Assert.InRange(body.position.y, 0.8f, 2f);
		Play.Run("60");
		// Exactly 0 because the character controller puts a landing body on the floor at y = 0.
		Assert.Equal(0f, body.position.y);
		Assert.True(body.GetComponent<CharacterController>().isGrounded);
	}

	[Fact]
	public void MouseTurnsThePlayerAndTiltsTheAimWithinItsLimits()
	{
		Play.Start(2);
		Transform body = Play.Player.transform;
		Transform target = Play.Player.target.transform;
		Play.Run("30 axis=Mouse_X:3");
		// Mouse_X at 3 for 30 frames turns the body 90 degrees from world forward, 3 degrees a
		// frame on average.
		Assert.Equal(90f, Vector3Angle(body.forward, Vector3.forward), 0);
		Assert.Equal(1.3f, target.position.y, 3);
		float level = Elevation(target.position);
		Play.Run("20 axis=Mouse_Y:1");
		// Mouse_Y at 1 tilts the aim 1 degree a frame: 20 frames give 20 degrees, and 200 more
		// stop near the 60-degree limit.
		Assert.Equal(20f, Elevation(target.position) - level, 0);
		Play.Run("200 axis=Mouse_Y:1");
		Assert.InRange(Elevation(target.position) - level, 59f, 61f);
		// The turn past the limit is dropped, so coming back turns at once.
		Play.Run("40 axis=Mouse_Y:-1");
		Assert.InRange(Elevation(target.position) - level, 19f, 21f);
		Play.Run("200 axis=Mouse_Y:-1");
		// The downward limit also sits near 60 degrees, between -62 and -59.
		Assert.InRange(Elevation(target.position) - level, -62f, -59f);
	}

	[Fact]
	public void NumberKeysSwitchTheHeldWeaponItsStatsSlotMarkerAndAvatarFlag()
	{
		Play.Start(2);
		string[] models = {"SemiAutomaticRifle", "LaserRifle", "GaussRifle", "Grenade", "PTX3000"};
		string[] flags = {"SEMI", "LASE", "GAUS", "GREN", "FISH"};
		Animator avatar = Play.Avatar(Play.Player.gameObject);
		// Counts down from slot 5 so the first switch leaves the default slot 1 and each later one
		// changes weapon.
		for (int i = 4; i >= 0; i--)
		{
			string screen = Play.Run("2 key=Alpha" + (i + 1));
			// The slot marker's x is 382 plus 58 per slot, so slot 3 (i = 2) draws at 498.
			Assert.Contains("DrawTexture: weaponSlot (" + (382 + 58 * i) + ", 676, 28, 5)", screen);
			Assert.Equal(i, Play.Player.pCurrWeapon);
			for (int j = 0; j < 5; j++)
			{
				Assert.Equal(i == j, Play.Find(models[j]) != null);
				Assert.Equal(i == j, avatar.GetBool(flags[j]));
			}
		}
		Play.Run("1 key=Alpha3");
		Play.Run("1 button=Fire1");
		Assert.Equal(50, Play.Find("Grunt(Clone)").GetComponent<enemyScript>().health);
	}

	[Fact]
	public void ShotsSpendAmmoHitEnemiesAndWallsAndShowBeamAndTrail()
	{
		Play.Start(2);
		GUITexture crossHair = Play.Find("CrossHair").GetComponent<GUITexture>();
		enemyScript grunt = Play.Find("Grunt(Clone)").GetComponent<enemyScript>();
		LineRenderer beam = Play.Find("fire").GetComponent<LineRenderer>();
		Play.Run("60");
		Assert.Equal(new Color(1f, 1f, 0f, 1f).ToString(), crossHair.color.ToString());
		Assert.False(beam.enabled);
		Play.Run("1 button=Fire1");
		Assert.Equal(60, grunt.health);
		Assert.Equal(99, Play.Player.pCurrAmmo);
		Assert.Equal(new Color(1f, 0f, 0f, 1f).ToString(), crossHair.color.ToString());
		Assert.True(beam.enabled);
		Assert.Contains(Play.All("Trail(Clone)"), t => t.transform.position.z < 2f);
		// Holding fire for 44 more frames fires nothing, and the shot within the next 2 takes
		// another 40, from 60 to 20.
		Play.Run("44 button=Fire1");
		Assert.Equal(60, grunt.health);
		Play.Run("2 button=Fire1");
		Assert.Equal(20, grunt.health);
		Play.Run("70");
		Assert.False(beam.enabled);
		Assert.DoesNotContain(Play.All("Trail(Clone)"), t => t.transform.position.z < 2f);
		Play.Run("3 button=Fire1");
		Assert.True(grunt.isDead);
		Assert.Single(Play.All("HealthDrop(Clone)"));
		// Mouse_X at 3 for 60 frames turns 180 degrees, so the shot strikes the wall behind at
		// about z = -10, where the impact faces +z.
		Play.Run("60 axis=Mouse_X:3");
		int impacts = Play.All("Impact(Clone)").Count;
		Play.Run("1 button=Fire1");
		Assert.Equal(impacts + 1, Play.All("Impact(Clone)").Count);
		GameObject impact = Play.All("Impact(Clone)")[impacts];
		Assert.InRange(impact.transform.position.z, -10.2f, -9.9f);
		Assert.Equal(1f, impact.transform.forward.z, 1);
	}

	[Fact]
	public void GrenadeFliesBlowsUpAndItsBlastKillsTheEnemiesInside()
	{
		Play.Start(2);
		Play.Run("1 key=Alpha4");
		Play.Run("1 button=Fire1");
		GameObject thrown = Play.Find("ThrownGrenade(Clone)");
		Assert.Equal("PlayerWeapon", thrown.tag);
		Assert.Null(Play.Find("Grenade"));
		Play.Run("35");
		// 35 frames after the throw the grenade is above 1.5 and past z = 2, and a Grenade object
		// exists again.
		Assert.True(thrown.transform.position.y > 1.5f && thrown.transform.position.z > 2f);
		Assert.NotNull(Play.Find("Grenade"));
		Play.Run("50");
		Assert.False(thrown);
		Assert.Equal("PlayerWeapon", Play.Find("BlastRadius").tag);
		Assert.True(Play.Find("Grunt(Clone)").GetComponent<enemyScript>().isDead);
	}

	[Fact]
	public void PickupsAddHealthAndAmmoOnceEachUpToTheirMaximum()
	{
		Play.Start(2);
		Play.Player.doDamage(80);
		Play.Run("100 axis=Horizontal:1");
		// 80 damage leaves 20 and the health pickup lifts it to 95; after 10 more damage the walk
		// back leaves 85, as that pickup is gone, while the ammo pickup takes 100 to 150.
		Assert.Equal(95, Play.Player.pCurrHealth);
		Assert.Null(Play.Find("HealthPickup"));
		Play.Player.doDamage(10);
		Play.Run("200 axis=Horizontal:-1");
		Assert.Equal(85, Play.Player.pCurrHealth);
		Assert.Equal(150, Play.Player.pCurrAmmo);
		Assert.Null(Play.Find("AmmoPickup"));
	}

	[Fact]
	public void EscapePausesAndResumesAndEnterWhilePausedLoadsTheMenu()
	{
		Play.Start(2);
		Transform grunt = Play.Find("Grunt(Clone)").transform;
		AudioSource music = Play.Player.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		// Pausing sets timeScale to 0, holds the grunt in place and stops the player's music; the
		// second Escape restores both.
		Assert.Contains("GUIText: PAUSED\nPress ENTER to return to the main menu\n", Play.Run("1 key=Escape"));
		Vector3 held = grunt.position;
		Play.Run("60");
		Assert.Equal(held, grunt.position);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(music.isPlaying);
		Assert.Contains("GUIText: \n", Play.Run("1 key=Escape"));
		Assert.True(music.isPlaying);
		Play.Run("60");
		Assert.NotEqual(held, grunt.position);
		Play.Run("1 key=Escape");
		Assert.StartsWith("level 1\n", Play.Run("1 key=Return"));
	}

	[Fact]
	public void DeathShowsItsMessageAndEnterLoadsTheMenu()
	{
		Play.Start(2);
		string screen = Play.Run("240 axis=Vertical:-1");
		Assert.Contains("GUIText: You died!\nPress ENTER to return to the main menu\n", screen);
		// The health bar is 334 wide at full health and scales with it: 0 when dead, 200.4 at 60
		// percent (334 × 0.6).
		Assert.Contains("DrawTexture: healthBar (331, 686, 0, 18)", screen);
		Assert.Equal(0f, Time.timeScale);
		// While dead, Escape leaves the message up.
		Assert.Contains("GUIText: You died!", Play.Run("1 key=Escape"));
		Assert.StartsWith("level 1\n", Play.Run("1 key=Return"));
		Play.Start(2);
		Play.Player.doDamage(100);
		Assert.Contains("GUIText: You died!", Play.Run("1"));
	}

	[Fact]
	public void WinnerZoneShowsYouWonAndLoadsTheCreditsFiveSecondsLater()
	{
		Play.Start(2);
		string screen = "";
		// Runs in 5-frame chunks, up to 150 frames, until the win message shows.
		for (int i = 0; i < 30 && !screen.Contains("GUIText: You won!\n"); i++)
		{
			screen = Play.Run("5 axis=Vertical:-1 axis=Horizontal:-1 button=Run");
		}
		Assert.Contains("GUIText: You won!\n", screen);
		Play.Run("240");
		// Still level 2 for 290 frames after the message and level 3 within 20 more, about five
		// seconds at 60 frames a second.
		Assert.StartsWith("level 2\n", Play.Run("50"));
		Assert.StartsWith("level 3\n", Play.Run("20"));
	}

	[Fact]
	public void HudShowsHealthAmmoWeaponSlotAndOutOfAmmo()
	{
		string screen = Play.Start(2);
		Assert.Contains("DrawTexture: hud (270, 638, 484, 80)\nDrawTexture: healthBar (331, 686, 334, 18)\n" +
			"DrawTexture: weaponSlot (382, 676, 28, 5)\nLabel: Ammo\n  100\n  200\nLabel: Health\n100%\n", screen);
		Play.Player.doDamage(40);
		Play.Run("2 key=Alpha2");
		screen = Play.Run("1");
		Assert.Contains("DrawTexture: healthBar (331, 686, 200.4, 18)\nDrawTexture: weaponSlot (440, 676, 28, 5)\n", screen);
		Assert.Contains("Label: Health\n60%\n", screen);
		Assert.Contains("GUIText: \n", screen);
		// 1600 frames of holding fire empty the held weapon, taking the first ammo figure to 0
		// while the second stays 200.
		screen = Play.Run("1600 button=Fire1");
		Assert.Contains("Label: Ammo\n  0\n  200\n", screen);
		Assert.Contains("GUIText: OUT OF AMMO\n", screen);
	}

	[Fact]
	public void AvatarFollowsMovementThrowsAndHoldsTheWeaponInItsRightHand()
	{
		Play.Start(2);
		Animator avatar = Play.Avatar(Play.Player.gameObject);
		Transform hand = avatar.GetBoneTransform(HumanBodyBones.RightHand);
		Play.Run("60 axis=Vertical:1");
		Assert.InRange(avatar.GetFloat("ForwardSpeed"), 1.8f, 2.2f);
		Play.Run("60 axis=Horizontal:-1");
		Assert.InRange(avatar.GetFloat("StrafeSpeed"), -2.2f, -1.8f);
		Play.Run("5 button=Jump");
		Assert.True(avatar.GetBool("Jumping"));
		Play.Run("90");
		Assert.False(avatar.GetBool("Jumping"));
		Transform rifle = Play.Find("SemiAutomaticRifle").transform;
		Assert.Equal(hand.position.ToString(), rifle.position.ToString());
		Vector3 aim = (Play.Player.target.transform.position - rifle.position).normalized;
		Assert.Equal(aim.ToString(), rifle.forward.ToString());
		Play.Run("2 key=Alpha4");
		Play.Run("1 button=Fire1");
		// GRENThrow is set on the throw frame and cleared on the next.
		Assert.True(avatar.GetBool("GRENThrow"));
		Play.Run("1");
		Assert.False(avatar.GetBool("GRENThrow"));
		Play.Run("30 axis=Mouse_X:1");
		Transform grenade = Play.Find("Grenade").transform;
		Assert.Equal(hand.position.ToString(), grenade.position.ToString());
		Assert.Equal(hand.forward.ToString(), grenade.forward.ToString());
		// After the turn, the grenade takes the hand's facing, not world forward.
		Assert.NotEqual(Vector3.forward.ToString(), grenade.forward.ToString());
	}

	private static float Vector3Angle(Vector3 a, Vector3 b)
	{
		// Degrees from the arc cosine of the dot product; both vectors must be unit length, as
		// forward vectors are.
		return (float)(System.Math.Acos(a.x * b.x + a.y * b.y + a.z * b.z) * 180 / System.Math.PI);
	}

	private static float Elevation(Vector3 point)
	{
		Vector3 body = Play.Player.transform.position;
		Vector3 flat = new Vector3(point.x - body.x, 0f, point.z - body.z);
		// Degrees above the horizontal seen from the player: a point 1 up and 1 out gives 45.
		return (float)(System.Math.Atan2(point.y - body.y, flat.magnitude) * 180 / System.Math.PI);
	}
}
