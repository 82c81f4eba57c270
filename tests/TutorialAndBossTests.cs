/*
 * Plays the tutorial (scene 2) and the boss level (scene 4). The tutorial moves on only through F,
 * Q, a build, F and Space in that order, then sets OL to 1 and loads scene 3. The boss tests check
 * its fire effects at HP thresholds, that it stays in place, its turning and scrolling shield, the
 * win after its death, and escapes through the second portal.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialAndBossTests : Play
{
	[Fact]
	public void TutorialLessonsLeadToTheBattle()
	{
		Load(2);
		var lesson = Get<GUIText>("Tutor");
		Engine.Key(KeyCode.F);
		Assert.StartsWith("We intercepted", lesson.text);
		Assert.True(Controller.enabled);
		Engine.Key(KeyCode.Q);
		Assert.StartsWith("To put a turret", lesson.text);
		Engine.Click("Turret1");
		Engine.Click("BuiltPoint2");
		Engine.Frame();
		Assert.StartsWith("Excellent!", lesson.text);
		Until(() => lesson.text.StartsWith("This is the main action"));
		Engine.Key(KeyCode.F);
		Assert.StartsWith("In real battle", lesson.text);
		Engine.Key(KeyCode.Space);
		Engine.Frame();
		Assert.Equal("", lesson.text);
		Assert.Equal(1, PlayerPrefs.GetInt("OL"));
		Until(() => Engine.loading, 100);
		Engine.Frame();
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void TutorialKeysOutOfOrderDoNothing()
	{
		Load(2);
		var tutor = Get<Tutor>("Tutor");
		Engine.Key(KeyCode.Q);
		Engine.Key(KeyCode.Space);
		// Q and Space before F leave Step at 0 with the build menu closed; after F, the Space and
		// second F leave Step at 1.
		Assert.Equal(0, tutor.Step);
		Assert.False(Controller.BuiltMenuOpen);
		Engine.Key(KeyCode.F);
		Engine.Key(KeyCode.Space);
		Engine.Key(KeyCode.F);
		Assert.Equal(1, tutor.Step);
	}

	[Fact]
	public void BossStandsBurnsAndTurnsItsShield()
	{
		Load(4);
		var boss = Get<Robot>("Boss");
		var place = boss.transform.position;
		var fire = boss.transform.Find("Fire").particleSystem;
		var fire2 = boss.transform.Find("Fire2").particleSystem;
		boss.HP = 400;
		Engine.Frame();
		// Fire starts once HP is below 400, and Fire2 once it is below 200.
		Assert.False(fire.isPlaying);
		boss.HP = 399;
		Engine.Frame();
		Assert.True(fire.isPlaying);
		boss.HP = 200;
		Engine.Frame();
		Assert.False(fire2.isPlaying);
		boss.HP = 199;
		Engine.Frame();
		Assert.True(fire2.isPlaying);
		Assert.Equal(place, boss.transform.position);
		var shield = boss.transform.Find("Shield");
		var turn = shield.rotation;
		// Reads the shield texture's x offset over 1500 frames; it must reach at least 5.5 and end
		// below its peak.
		var offsets = Enumerable.Range(0, 1500).Select(i =>
		{
			Engine.Frame();
			return ((Vector2)shield.renderer.material.values["_MainTex"]).x;
		}).ToList();
		Assert.NotEqual(turn, shield.rotation);
		Assert.True(offsets.Max() >= 5.5f && offsets[^1] < offsets.Max());
	}

	[Fact]
	public void KillingTheBossWinsAndTheMissingSceneIsReported()
	{
		PlayerPrefs.SetInt("OL", 2);
		Load(4);
		Get<Robot>("Boss").HP = 0;
		Engine.Wait(2);
		// The boss's death leaves RTDH one above RTD and raises OL from 2 to 3.
		Assert.Equal(Controller.RTD + 1, Controller.RTDH);
		Assert.Equal(3, PlayerPrefs.GetInt("OL"));
		Engine.Wait(120);
		var screen = Engine.Show();
		Assert.Equal(4, Application.loadedLevel);
		// Scene 5 cannot load, so the level stays 4 with exactly one line reporting it.
		Assert.Single(screen.Split('\n'), "scene 5 is not in this build");
		Assert.Contains("image Win", screen);
	}

	[Fact]
	public void SecondPortalRobotsEscapeAtItsEnd()
	{
		Load(4);
		Engine.Wait(610);
		// Picks the second portal's robot by its spawn z of -16.
		var robot = GameObject.FindGameObjectsWithTag("Monster").First(r => r.transform.position.z == -16).transform;
		var end = GameObject.Find("Portal2End").transform.position;
		Until(() => robot == null);
		Assert.Equal(1, Controller.MaxEscaped);
		// A teleport effect appears within 1.5 of Portal2End when the robot escapes.
		Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "Teleport(Clone)" && Vector3.Distance(o.transform.position, end) < 1.5f);
	}
}
