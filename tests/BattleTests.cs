/*
 * Drives battle scene 3 and its camera controller through clicks, keys and frames. It checks the
 * HUD text, the build menu with its prices and spots, robots walking the waypoints, tower aiming
 * and targeting, the bomb, mine and drone buys, and the win and failure transitions. Most tests
 * use Play's Load, which runs one frame after loading so the scene's scripts have filled in the
 * HUD before any assert reads it. Build and Monster keep turret placement and target spawning
 * short.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
	/// <summary>
	/// Needs the build menu already open with Q; the first click picks the button and the second
	/// places it on the spot.
	/// </summary>
	static void Build(string button, string spot)
	{
		Engine.Click(button);
		Engine.Click(spot);
	}

	/// <summary>
	/// Makes a bare object tagged Monster at y = 0 with no Robot component, so it stays wherever
	/// the test puts it and can be moved by hand to test tower range.
	/// </summary>
	static GameObject Monster(float x, float z) => new GameObject("Monster") { tag = "Monster", transform = { position = new Vector3(x, 0, z) } };

	[Fact]
	public void HudCountsAndEscapeLeaves()
	{
		Load(3);
		Assert.Equal("ROBOTS ESCAPED: 0/5", Get<GUIText>("RE").text);
		// RTDH is written directly, and one frame runs so the HUD text picks up the new count.
		Controller.RTDH = 3;
		Engine.Frame();
		Assert.Equal("ROBOTS DESTROYED: 3/10", Get<GUIText>("RTD").text);
		Assert.Equal(new Vector2(5, 713), Get<GUIText>("RTD").pixelOffset);
		// Escape leaves for scene 0, which shows only after the next frame.
		Engine.Key(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void QTogglesTheBuildMenuAndItsSpots()
	{
		// Engine.Load skips Play's extra frame, so the EnabledTurrets change is in place before
		// the first frame runs.
		Engine.Load(3);
		Controller.EnabledTurrets[2] = false;
		Engine.Frame();
		var spot = GameObject.Find("BuiltPoint1").renderer;
		Assert.False(spot.enabled);
		Engine.Key(KeyCode.Q);
		Engine.Frame();
		Assert.True(spot.enabled);
		Assert.Equal("MONEY: 1000 $", Get<GUIText>("Money").text);
		// Index 2 of EnabledTurrets is the Turret3 button, which is dimmed to alpha 0.1 once
		// disabled.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.1f), Get<GUITexture>("Turret3").color);
		// The second Q hides the spots at once, without a frame, and no turret was built.
		Engine.Key(KeyCode.Q);
		Assert.False(spot.enabled);
		Assert.Null(GameObject.Find("Turret1"));
	}

	[Fact]
	public void HoverShowsThePriceBesideTheMouse()
	{
		Load(3);
		Engine.Key(KeyCode.Q);
		Engine.Point("Turret4");
		var price = Get<GUIText>("Price");
		Assert.StartsWith("MachineGun Tower", price.text);
		Assert.Equal(new Vector2(847.5f, 753.5f), price.pixelOffset);
		Assert.Equal("ButtonOn", Get<AudioSource>("Snd").clip.name);
		Assert.True(Get<AudioSource>("Snd").isPlaying);
		// Pointing at a spot instead of a button clears the price text.
		Engine.Point("BuiltPoint1");
		Assert.Equal("", price.text);
	}

	[Fact]
	public void PlacingATurretTakesTheSpotAndThePrice()
	{
		Load(3);
		Engine.Key(KeyCode.Q);
		var spot = GameObject.Find("BuiltPoint2");
		Engine.Point("BuiltPoint1");
		// Hovering a spot with no turret chosen leaves its material unchanged; after Turret4 is
		// chosen, the hovered spot is tinted.
		Assert.Empty(GameObject.Find("BuiltPoint1").renderer.material.values);
		Engine.Click("Turret4");
		Engine.Point("BuiltPoint2");
		Assert.Equal<object>(new Color(1, 0, 0, 0.5f), spot.renderer.material.values["_TintColor"]);
		Engine.Click("BuiltPoint2");
		// Unity's overloaded == treats a destroyed object as null, so this shows the spot was
		// removed for the turret; Assert.Null would check the plain C# reference instead.
		Assert.True(spot == null);
		Assert.Equal(new Vector3(-2, 0, 6), GameObject.Find("MachineGun(Clone)").transform.position);
		Assert.True(Controller.audio.isPlaying);
		Engine.Frame();
		// Money falls by Turret4's price only after a frame: 1000 - 100 = 900.
		Assert.Equal(900, Controller.Money);
	}

	[Fact]
	public void EveryBuyNeedsItsPrice()
	{
		Load(3);
		Engine.Key(KeyCode.Q);
		var nmm = Get<GUITexture>("NMM");
		// Each buy is tried one below its price and then at exactly its price.
		var prices = new[] { ("Turret1", 225), ("Turret2", 175), ("Turret3", 125), ("Turret4", 100), ("Bombs", 400), ("Mine", 250), ("Drons", 200) };
		foreach (var (button, price) in prices)
		{
			Controller.Money = price - 1;
			Engine.Click(button);
			// When money is short, the NMM texture flashes red and visible, and money and build
			// mode are unchanged; 60 frames later it has faded out.
			Assert.True(nmm.color.r > 0.9f && nmm.color.a > 0.4f, button);
			Assert.Equal(price - 1, Controller.Money);
			Assert.False(Controller.BuiltMode);
			Engine.Wait(60);
			Assert.False(nmm.color.a > 0);
			Controller.Money = price;
			Engine.Click(button);
			// Turret buttons enter build mode, while Bombs, Mine and Drons spend at once, which
			// leaves exactly 0.
			Assert.True(Controller.BuiltMode || Controller.Money == 0, button);
			// Build mode is cleared so the next button starts from the same state.
			Controller.BuiltMode = false;
		}
	}

	[Fact]
	public void WavesWalkTheRoadAndEscape()
	{
		Load(3);
		// Waits long enough for the first robot to spawn.
		Engine.Wait(610);
		var robot = GameObject.Find("Robot(Clone)").transform;
		var points = Get<SpawnScript>("Portal").WayPoints;
		// Holds the closest distance seen to each waypoint, starting at float.MaxValue.
		var nearest = points.Select(p => float.MaxValue).ToArray();
		while (robot != null)
		{
			for (int i = 0; i < points.Length; i++)
				nearest[i] = System.Math.Min(nearest[i], Vector3.Distance(robot.position, points[i].position));
			Engine.Frame();
		}
		// Every waypoint except the last must have been passed within 0.5.
		Assert.All(nearest.SkipLast(1), d => Assert.True(d < 0.5f));
		Assert.Equal(1, Controller.MaxEscaped);
	}

	[Fact]
	public void RobotsPastTheirLastWaypointStillReachThePortalEnd()
	{
		Load(3);
		var spawn = Get<SpawnScript>("Portal");
		// With the last waypoint dropped, the robot must still go on to the portal end and count
		// as escaped within Until's 3000 frames.
		spawn.WayPoints = spawn.WayPoints.SkipLast(1).ToArray();
		Engine.Wait(610);
		Until(() => Controller.MaxEscaped == 1);
	}

	[Fact]
	public void TurretsShootRobotsForTheirAward()
	{
		Load(3);
		Engine.Key(KeyCode.Q);
		Build("Turret1", "BuiltPoint1");
		Engine.Frame();
		var zap = Get<TowerScript>("Zap(Clone)");
		Until(() => zap.CurrentTarget != null);
		var robot = zap.CurrentTarget.GetComponent<Robot>();
		Until(() => robot.HP < 40);
		var aim = robot.transform.position - zap.turretHead.position;
		// The head's forward vector must be within 0.2 of the unit vector pointing at the robot.
		Assert.True(Vector3.Distance(zap.turretHead.forward, aim / aim.magnitude) < 0.2f);
		Assert.Equal(5, zap.Muzzle.emitted);
		Engine.Frame();
		Assert.True(robot.transform.Find("Smoke").particleSystem.isPlaying);
		int money = Controller.Money;
		Until(() => robot == null);
		Assert.Equal(1, Controller.RTDH);
		// Each kill adds 1 to RTDH and 100 to money.
		Assert.Equal(money + 100, Controller.Money);
	}

	[Fact]
	public void TowersTakeTheNearestRobotInRange()
	{
		Load(3);
		// Places Turrets[3] at (0, 0, 20) directly, without the build menu.
		var zap = ((GameObject)Object.Instantiate(Controller.Turrets[3], new Vector3(0, 0, 20), Quaternion.identity)).GetComponent<TowerScript>();
		Engine.Frame();
		var far = Monster(0, 29);
		var near = Monster(5, 20);
		Engine.Frame();
		// Near is 5 away and far is 9 away, so near is taken.
		Assert.Same(near, zap.CurrentTarget);
		near.transform.position = new Vector3(12, 0, 20);
		Engine.Frame();
		// Near moves 12 away, out of range, so the target is dropped for one frame before far,
		// still 9 away, is taken.
		Assert.Null(zap.CurrentTarget);
		Engine.Frame();
		Assert.Same(far, zap.CurrentTarget);
		// At z = 32, far is also 12 away, so the target is cleared within two frames.
		far.transform.position = new Vector3(0, 0, 32);
		Engine.Wait(2);
		Assert.Null(zap.CurrentTarget);
	}

	[Fact]
	public void BombardmentHitsEveryRoadPoint()
	{
		Load(3);
		var robot = Monster(6, 0).AddComponent<Robot>();
		robot.HP = 150;
		// With speed 0 the robot stays at (6, 0, 0).
		robot.Speed = 0;
		robot.WayPoints = Get<SpawnScript>("Portal").WayPoints;
		robot.PortalEnd = robot.WayPoints[^1];
		robot.gameObject.AddComponent<Collider>();
		new GameObject("Smoke").AddComponent<ParticleSystem>().transform.parent = robot.transform;
		Engine.Key(KeyCode.Q);
		Engine.Click("Bombs");
		// Bombs cost 400: 1000 - 400 = 600.
		Assert.Equal(600, Controller.Money);
		Until(() => GameObject.FindWithTag("Explosion") != null);
		Engine.Frame();
		var blasts = GameObject.FindGameObjectsWithTag("Explosion").Select(e => (e.transform.position.x, e.transform.position.z));
		// There is one explosion per waypoint, matched on x and z in order.
		Assert.Equal(robot.WayPoints.Select(p => (p.position.x, p.position.z)), blasts);
		// The robot loses 100 HP in total, from 150 down to 50.
		Assert.Equal(50, robot.HP);
	}

	[Fact]
	public void MineAndDronesOnceALevel()
	{
		Load(3);
		Engine.Key(KeyCode.Q);
		Engine.Click("Mine");
		Engine.Click("Mine");
		Engine.Click("Drons");
		Engine.Click("Drons");
		// The second click on Mine and on Drons is refused: 1000 - 250 - 200 = 550.
		Assert.Equal(550, Controller.Money);
		var mine = GameObject.Find("Mine(Clone)");
		var points = Get<SpawnScript>("Portal").WayPoints.Select(p => p.position).ToList();
		// The mine sits 2 units below one of the waypoints.
		Assert.Contains(mine.transform.position + new Vector3(0, 2, 0), points);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "Drone(Clone)"));
		// A target 3.4 units to the side sets the mine off within two frames.
		Monster(mine.transform.position.x + 3.4f, mine.transform.position.z);
		Engine.Wait(2);
		Assert.True(mine == null);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
	}

	[Fact]
	public void DronesNeverShareAPoint()
	{
		// Four Random seeds, each on a fresh scene, so a placement that puts both drones on one
		// point would fail under some seed.
		for (int seed = 0; seed < 4; seed++)
		{
			Engine.Load(3);
			// With only two waypoints, the two drones must take one each.
			var points = Get<SpawnScript>("Portal").WayPoints = Get<SpawnScript>("Portal").WayPoints.Take(2).ToArray();
			Engine.Frame();
			Engine.Key(KeyCode.Q);
			Random.seed = seed;
			Engine.Click("Drons");
			// Drones hover 6 units above their point, and both lists are compared sorted by z.
			var drones = GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == "Drone(Clone)").Select(o => o.transform.position - new Vector3(0, 6, 0));
			Assert.Equal(points.Select(p => p.position).OrderBy(p => p.z), drones.OrderBy(p => p.z));
		}
	}

	[Fact]
	public void WinningUnlocksDarkensAndLoadsTheNextLevel()
	{
		// OL starts at 1, so winning here raises it to 2.
		PlayerPrefs.SetInt("OL", 1);
		Load(3);
		Controller.RTDH = 10;
		Engine.Frame();
		Assert.True(Get<GUITexture>("Win").enabled && Get<GUITexture>("Loading").enabled);
		Assert.Equal(2, PlayerPrefs.GetInt("OL"));
		// Loading begins only after the blinder has darkened to alpha 0.9 or more.
		Until(() => Engine.loading, 100);
		Assert.True(Get<GUITexture>("Blinder").color.a >= 0.9f);
		Assert.Equal(2, PlayerPrefs.GetInt("OL"));
		Engine.Frame();
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void UnlockMovesOnlyFromTheHighestOpenLand()
	{
		PlayerPrefs.SetInt("OL", 2);
		Load(3);
		Controller.RTDH = 10;
		Engine.Frame();
		// With OL already 2, a win on this level leaves it unchanged.
		Assert.Equal(2, PlayerPrefs.GetInt("OL"));
	}

	[Fact]
	public void FailureDarkensAndReloadsTheLevel()
	{
		Load(3);
		// 6 escapes is over the limit of 5 shown on the HUD.
		Controller.MaxEscaped = 6;
		Engine.Frame();
		Assert.True(Get<GUITexture>("Failure").enabled);
		Until(() => Engine.loading, 100);
		Engine.Frame();
		Assert.Equal(3, Application.loadedLevel);
		// Reloading the scene resets MaxEscaped.
		Assert.Equal(0, Controller.MaxEscaped);
	}

	[Fact]
	public void WinAndFailureExcludeEachOther()
	{
		Load(3);
		// Failure and win are both met in the same frame, and no win is declared.
		Controller.MaxEscaped = 6;
		Controller.RTDH = 10;
		Engine.Frame();
		Assert.False(Controller.Win);
		Load(3);
		Controller.RTDH = 10;
		Engine.Frame();
		// Once the win is reached, later escapes no longer cause a failure.
		Controller.MaxEscaped = 6;
		Engine.Frame();
		Assert.False(Controller.Failure);
	}
}
