// The game's scenes, built in code as Unity's scene files and prefabs held them, with the values that
// the inspector set. Sounds are blank clips and textures blank textures.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Must run before Engine.Load, which calls scenes[index] and would throw for an index with no
	/// builder; indices 2 to 4 share the Level builder.
	/// </summary>
	public static void Register()
	{
		Engine.scenes[0] = MainMenu;
		Engine.scenes[1] = LevelSelect;
		for (int scene = 2; scene <= 4; scene++)
		{
			// A fresh copy each pass: otherwise the three lambdas would share the one loop
			// variable and all build level 5, its value once the loop ends.
			int level = scene;
			Engine.scenes[scene] = () => Level(level);
		}
	}

	/// <summary>
	/// Parent is set before position, and neither setter changes the other, so x, y and z are world
	/// coordinates even under a parent.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	// A GUI image, drawn over those of lower z.
	static GameObject Image(string name, Transform parent = null, float z = 1)
	{
		// Its pixelInset stays an empty rect until a script sets one, and Rect.Contains matches no
		// point in an empty rect, so the mouse cannot land on it before then.
		var o = Obj(name, parent, 0, 0, z);
		o.AddComponent<GUITexture>();
		return o;
	}

	static GUIText Text(string name, Transform parent) => Obj(name, parent).AddComponent<GUIText>();
	static AudioClip Clip(string name) => new AudioClip { name = name };

	static GameObject Sound(GameObject o, string clip)
	{
		o.AddComponent<AudioSource>().clip = Clip(clip);
		return o;
	}

	static void MainMenu()
	{
		Image("Logo").AddComponent<Menu>().IsLogo = true;
		Sound(Image("NewGame"), "Hover").AddComponent<Menu>().IsButtonNG = true;
		Sound(Image("Exit"), "Hover").AddComponent<Menu>().IsButtonE = true;
		Image("NW").AddComponent<Menu>().IsNW = true;
		Sound(Obj("Reset"), "Reset").AddComponent<Reset>();
		// Euler(0, 90, 0) turns forward (0, 0, 1) into (1, 0, 0), so the drone faces +x from its
		// start at x -20.
		var drone = Obj("Drone", null, -20, 5, 0);
		drone.transform.rotation = Quaternion.Euler(0, 90, 0);
		drone.AddComponent<Renderer>();
		var scene = drone.AddComponent<CutScenes>();
		scene.IsMoving = scene.IsDron = true;
	}

	static void LevelSelect()
	{
		Obj("Main").AddComponent<Menu2>().IsMain = true;
		var land = Image("Land").AddComponent<Menu2>();
		land.IsLand = true;
		// Three named blank textures; Land starts on the first, Training.
		land.Lands = new[] { "Training", "Battle", "Boss" }.Select(n => new Texture { name = n }).ToArray();
		land.guiTexture.texture = land.Lands[0];
		Image("Loading", null, 3).guiTexture.enabled = false;
		// Both arrows get the same setup; only the name picks which of the two direction flags is
		// true. Their AudioSource has no clip.
		foreach (var name in new[] { "Barrow", "Farrow" })
		{
			var arrow = Image(name, null, 2);
			arrow.AddComponent<AudioSource>();
			var menu = arrow.AddComponent<Menu2>();
			menu.IsBackwardArrow = name == "Barrow";
			menu.IsForwardArrow = name == "Farrow";
			menu.Fir = Clip("Fir");
			menu.Sec = Clip("Sec");
		}
		Sound(Image("Play", null, 2), "Hover").AddComponent<Menu2>().IsPlayButton = true;
		Sound(Image("Back", null, 2), "Hover").AddComponent<Menu2>().IsBackButton = true;
	}

	// Scenes 2 to 4: the tutorial, the battle and the boss level, on one map.
	static void Level(int scene)
	{
		// The effects, robot, bomb and mine become prefabs, which are not live: no Start, Update,
		// collisions or Find until instantiated. A clone is a new object and so not a prefab.
		var explosion = Effect("Explosion", "Explosion");
		explosion.AddComponent<Collider>().size = new Vector3(8, 8, 8);
		var destroyed = Effect("Destroyed");
		var teleport = Effect("Teleport");
		var robot = Bot("Robot", destroyed, teleport, 0, 0);
		// Heading((1, 0, 0)) takes atan2(1, 0) = 90 degrees and gives Euler(90, 90, 0).
		robot.transform.rotation = Heading(new Vector3(1, 0, 0));
		Engine.Prefab(robot);
		var bomb = Obj("Bomb");
		bomb.AddComponent<BombScript>().ExplosionPart = explosion;
		// Each placed bomb falls under Physics.Step. Its 1x1x1 box overlaps Terrain once its
		// centre is below y 0.5, since |y + 1| must be under (1 + 2) / 2.
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<Collider>();
		Engine.Prefab(bomb);
		var mine = Obj("Mine");
		mine.AddComponent<Renderer>();
		mine.AddComponent<MineScrpit>().ExplodeParticle = explosion;
		Engine.Prefab(mine);

		// Its top face is at y 0, the height the build spots and road points stand at.
		Obj("Terrain", null, 0, -1, 0).AddComponent<Collider>().size = new Vector3(60, 2, 60);
		// Waves: 0 in the tutorial (scene 2), 3 in scene 3, 2 in scene 4. The pairs after the
		// portal's own (-18, 10) become the waypoints.
		var portal = Road("Portal", "PortalEnd", scene == 3 ? 3 : scene == 4 ? 2 : 0, robot, teleport, -18, 10, -6, 10, -6, 0, 6, 0, 6, -10, 18, -10);
		var spots = new[] { (-12, 6), (-2, 6), (-2, -5), (10, -5), (12, 4), (-12, -4) }.Select((p, i) =>
		{
			var spot = Obj("BuiltPoint" + (i + 1), null, p.Item1, 0, p.Item2);
			spot.tag = "BuiltPoint";
			spot.AddComponent<Renderer>();
			// A flat box at y 0 that already overlaps Terrain's, since the centre gap 1 is under
			// (0.2 + 2) / 2 = 1.1, so the pair enters in the first physics step.
			spot.AddComponent<Collider>().size = new Vector3(2, 0.2f, 2);
			spot.AddComponent<BuiltPoint>();
			return spot;
		}).ToArray();

		// The camera maps 20 pixels to a unit around (0, 0), so the 1024x768 screen spans x -25.6
		// to 25.6 and z -19.2 to 19.2. BuiltPoint1 at (-12, 6) shows at pixel (272, 504).
		var cam = Sound(Obj("Main Camera", null, 0, 50, 0), "Build");
		cam.AddComponent<Camera>();
		var controller = cam.AddComponent<CameraS>();
		// Arguments are price, damage and range: the machine gun costs 100, deals 4 and reaches 8.
		controller.Turrets = new[] { Turret("MachineGun", 100, 4, 8), Turret("Plasma", 125, 10, 11), Turret("ShotGun", 175, 20, 6), Turret("Zap", 225, 30, 11) };
		controller.EnabledTurrets = new[] { true, true, true, true };
		// Three false flags in the tutorial, three true ones in scenes 3 and 4.
		controller.EnabledDifferent = Enumerable.Repeat(scene != 2, 3).ToArray();
		controller.Buildpoints = spots;
		controller.MaxEscapedConst = 5;
		// ControlGUI is inactive, and Live checks the parent chain, so AllGUI, the build buttons,
		// NMM, Money and Price stay out of the scene until it is activated.
		var control = Obj("ControlGUI", cam.transform);
		control.active = false;
		var all = Obj("AllGUI", control.transform).transform;
		var buttons = new[] { "Turret1", "Turret2", "Turret3", "Turret4", "Bombs", "Mine", "Drons" };
		// The drone is a turret prefab with price 0, damage 3 and range 10.
		var support = new[] { bomb, mine, Turret("Drone", 0, 3, 10, true) };
		for (int i = 0; i < buttons.Length; i++)
		{
			var button = Image(buttons[i], all, 2).AddComponent<GUIBuild>();
			// Type numbers the turrets 1 to 4 and the three support buttons 1 to 3 again, with
			// Type2 set. For i = 5, Mine, Type is 2 and Bomb is the mine prefab.
			button.Type = i < 4 ? i + 1 : i - 3;
			button.Type2 = i >= 4;
			button.Bomb = i < 4 ? null : support[i - 4];
			button.Controller = controller;
			button.ButtonOn = Clip("ButtonOn");
			button.ButtonDown = Clip("ButtonDown");
		}
		var nmm = Image("NMM", all, 2);
		nmm.AddComponent<NMM>();
		// Alpha 0 keeps NMM undrawn and out of mouse picking until its colour changes.
		nmm.guiTexture.color = new Color(1, 0, 0, 0);
		Text("Money", all);
		Text("Price", all);
		Text("RE", cam.transform);
		Text("RTD", cam.transform);
		foreach (var name in new[] { "Loading", "Win", "Failure" })
			Image(name, cam.transform, 3).guiTexture.enabled = false;
		// z 0 puts it under every other image; with alpha 0 it is not drawn at first.
		var blinder = Image("Blinder", cam.transform, 0);
		blinder.AddComponent<Blinder>();
		blinder.guiTexture.color = new Color(0, 0, 0, 0);
		Obj("Snd", cam.transform).AddComponent<AudioSource>();

		if (scene == 2)
		{
			// The tutorial: the camera waits for Tutor, and one immobilised robot stands on the map.
			controller.enabled = false;
			controller.RTD = 7;
			// The clone comes out named Robot(Clone). Renaming it lets "point Robot" and Find
			// reach it, because the prefab of that name is not live.
			var target = (GameObject)Object.Instantiate(robot, new Vector3(-6, 0, 4), robot.transform.rotation);
			target.name = "Robot";
			var bot = target.GetComponent<Robot>();
			bot.Speed = 0;
			// Shares the Portal road's waypoint array itself, not a copy.
			bot.WayPoints = portal.WayPoints;
			// Found by name because Road created PortalEnd above.
			bot.PortalEnd = GameObject.Find("PortalEnd").transform;
			var tutor = Obj("Tutor").AddComponent<GUIText>();
			tutor.text = "Welcome to the training. Press \"F\" to begin.";
			tutor.gameObject.AddComponent<Tutor>();
		}
		if (scene == 4)
		{
			// The boss stands still; a second portal has its own road.
			Road("Portal2", "Portal2End", 2, robot, teleport, -18, -16, 0, -16, 18, -16).SecPortal = true;
			var boss = Bot("Boss", destroyed, teleport, -9, 3, "Fire", "Fire2").GetComponent<Robot>();
			boss.Boss = true;
			boss.HP = 600;
			boss.Award = 500;
			// A child of the boss at the boss's own position, so it moves with the boss.
			var shield = Obj("Shield", boss.transform, -9, 0, 3);
			shield.AddComponent<Renderer>();
			shield.AddComponent<Shield>();
		}
	}

	// A particle effect that plays, then goes.
	static GameObject Effect(string name, string tag = "Untagged")
	{
		var o = Obj(name);
		o.tag = tag;
		// Play on the prefab carries into clones, whose components are field-by-field copies, so
		// each instance counts as playing from its first frame.
		o.AddComponent<ParticleSystem>().Play();
		o.AddComponent<TimedObjectDestructor>();
		return Engine.Prefab(o);
	}

	static GameObject Bot(string name, GameObject destroyed, GameObject teleport, float x, float z, params string[] fires)
	{
		var o = Obj(name, null, x, 0, z);
		o.tag = "Monster";
		o.AddComponent<Renderer>();
		o.AddComponent<Collider>();
		var robot = o.AddComponent<Robot>();
		robot.DestroyParticle = destroyed;
		robot.TeleportParticle = teleport;
		// Each child starts at the bot's own x and z in world terms, not at an offset.
		foreach (var child in fires.Append("Smoke"))
			Obj(child, o.transform, x, 0, z).AddComponent<ParticleSystem>();
		return o;
	}

	// A turret prefab: Stand/Gun holding Muzzle and Bullet; a drone has one more Gun between.
	static GameObject Turret(string name, int price, int damage, float range, bool drone = false)
	{
		var o = Sound(Obj(name), "Shot");
		o.tag = drone ? "Untagged" : "Turret";
		o.AddComponent<Renderer>();
		var tower = o.AddComponent<TowerScript>();
		tower.Price = price;
		tower.Damage = damage;
		tower.AMaxD = range;
		tower.Dron = drone;
		// Positions are world ones, with the prefab at the origin. Instantiate moves the root, and
		// that shifts every child by the same amount, so Gun stays 1 above the placed turret. The
		// drone's second Gun sits at the same point.
		var gun = Obj("Gun", Obj("Stand", o.transform).transform, 0, 1, 0).transform;
		if (drone)
			gun = Obj("Gun", gun, 0, 1, 0).transform;
		Obj("Muzzle", gun, 0, 1, 0).AddComponent<ParticleSystem>();
		Obj("Bullet", gun, 0, 1, 0).AddComponent<ParticleSystem>();
		return Engine.Prefab(o);
	}

	// A portal sending Waves of robots from the first point along the waypoints at the others, each
	// facing the next, to the exit at the last.
	static SpawnScript Road(string name, string end, int waves, GameObject robot, GameObject teleport, params float[] xz)
	{
		// One waypoint per pair after the first: 12 numbers make 5 waypoints, and the exit stands
		// on the last one.
		var way = new Transform[xz.Length / 2 - 1];
		for (int i = 0; i < way.Length; i++)
			way[i] = Obj(name + "Point" + (i + 1), null, xz[2 * i + 2], 0, xz[2 * i + 3]).transform;
		// The last waypoint has no next point and keeps the identity rotation. Example: (-6, 10)
		// to (-6, 0) gives atan2(0, -10) = 180 degrees.
		for (int i = 0; i < way.Length - 1; i++)
			way[i].rotation = Heading(way[i + 1].position - way[i].position);
		Obj(end, null, xz[^2], 0, xz[^1]).AddComponent<Renderer>();
		var portal = Obj(name, null, xz[0], 0, xz[1]);
		portal.AddComponent<Renderer>();
		var spawn = portal.AddComponent<SpawnScript>();
		spawn.WaveMob = robot;
		spawn.TeleportParticle = teleport;
		spawn.WayPoints = way;
		spawn.Waves = waves;
		spawn.WaveCount = 5;
		return spawn;
	}

	// Turned so that up, the way a robot walks, points along the direction.
	static Quaternion Heading(Vector3 d) => Quaternion.Euler(90, (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI), 0);
}
