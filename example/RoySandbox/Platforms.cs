/*
 * Builds the game's platform prefabs in code, registers each under a resource path, and fills a
 * PlatformSpawnLoader's path arrays or a tutorialSpawner's prefab fields with them. Piece builders
 * such as Fruits, Vine or Cannon return an Action<GameObject> that does nothing until Platform
 * runs it. By then the root already has its PlatformData, out-of-camera handling, reset and
 * colouring components and a ground strip. Platform then passes the root to Prefab under its path.
 * Scenario and PowerUpPlatforms keep only the path strings, through Path, while Tutorial keeps the
 * GameObjects that Platform returns.
 */
using System;
using UnityEngine;
using static Build;

// The platform prefabs that the spawners load by path, and the tutorial's, as their prefab files would hold them.
// A platform runs from x = 0 to x = its width; its ground's top is at y = 0.
public static class Platforms
{
	public static readonly string[] Scenarios = { "vulcano", "rainforest", "roadside" };

	public static GameObject Platform(string path, float width, params Action<GameObject>[] pieces)
	{
		// The root takes the last path segment as its name: "Platforms/vulcano/normal0" gives
		// "normal0", and a path with no slash is used whole.
		GameObject root = Go(path.Substring(path.LastIndexOf('/') + 1));
		Add<PlatformData>(root, d => d.xRight = width);
		// The left distance grows with the width, so a 30-wide platform gets 50.
		Add<destroyWhenOutOfCamera>(root, d => { d.deactivate = true; d.leftDistance = width + 20; });
		Add<resetPlatform>(root);
		Add<changeColorOfChildren>(root);
		// The ground is built before any piece runs; BridgePlatform relies on it being the root's
		// first child.
		Ground(root, 0, width);
		foreach (Action<GameObject> piece in pieces)
			piece(root);
		return Prefab(path, root);
	}

	// a platform with a river crossed by a bridge in its middle
	public static GameObject BridgePlatform(string path, float width, float bridge, params Action<GameObject>[] pieces)
	{
		// The pieces run inside Platform on a full-width ground, which is only split afterwards.
		GameObject root = Platform(path, width, pieces);
		GameObject ground = root.transform.GetChild(0).gameObject;
		// Worked for width 30 and bridge 10: the first ground shrinks to 10 wide centred at 5 (x 0
		// to 10), a second ground covers 20 to 30, and the bridge spans 10 to 20.
		ground.transform.localPosition = new Vector3((width - bridge) / 4, -1, 0);
		ground.GetComponent<BoxCollider2D>().size = new Vector2((width - bridge) / 2, 1);
		Ground(root, (width + bridge) / 2, (width - bridge) / 2);
		Bridge((width - bridge) / 2, bridge)(root);
		return root;
	}

	/// <summary>
	/// x is the left end and the strip is centred at x + width/2, so Ground(root, 20, 10) covers 20
	/// to 30.
	/// </summary>
	public static GameObject Ground(GameObject parent, float x, float width)
	{
		GameObject ground = Piece(parent, "ground", x + width / 2, -1, width, 1, false);
		ground.layer = GroundLayer;
		Renderer(ground, "ground", "Ground");
		return ground;
	}

	/// <summary>
	/// Bananas sit spacing apart from the group's origin: Fruits(8, 1, 3) puts three at x 8, 9.5
	/// and 11. fruitPerfect is told the count and given the "perfect" child.
	/// </summary>
	public static Action<GameObject> Fruits(float x, float y, int count, float spacing = 1.5f)
	{
		return p => {
			GameObject group = Go("fruits", p, x, y);
			GameObject perfect = Go("perfect", group);
			Add<fruitPerfect>(group, f => { f.fruitNumber = count; f.perfect = perfect; });
			for (int i = 0; i < count; i++)
				Goodie(group, "banana", i * spacing, 0, givePoints.GoodieType.FRUIT);
		};
	}

	public static Action<GameObject> Ring(float x, float y)
	{
		return p => { Add<AudioSource>(Goodie(p, "ring", x, y, givePoints.GoodieType.RING)); };
	}

	/// <summary>
	/// A goodie is a trigger circle of radius 0.5 with a sprite and an Animator; givePoints gets
	/// its kind, fruit or ring.
	/// </summary>
	static GameObject Goodie(GameObject parent, string sprite, float x, float y, givePoints.GoodieType type)
	{
		GameObject goodie = Go(sprite, parent, x, y);
		Renderer(goodie, sprite);
		Add<Animator>(goodie);
		Add<CircleCollider2D>(goodie, c => { c.radius = 0.5f; c.isTrigger = true; });
		Add<givePoints>(goodie, g => g.type = type);
		return goodie;
	}

	/// <summary>
	/// Obstacles go on layer 0 unless given another; the sprite made here is the only one handed to
	/// makeRoyTrip.
	/// </summary>
	public static GameObject Trip(GameObject parent, string name, float x, float y, float width, float height, makeRoyTrip.TripType type, int layer = 0)
	{
		GameObject obstacle = Piece(parent, name, x, y, width, height);
		obstacle.layer = layer;
		SpriteRenderer sprite = Renderer(obstacle, name);
		Add<makeRoyTrip>(obstacle, t => { t.type = type; t.obstacleSprites = new[] { sprite }; });
		return obstacle;
	}

	/// <summary>
	/// A vine is 0.8 high and 0.6 wide by default; the tutorial's fly obstacle stretches one to 12.
	/// </summary>
	public static Action<GameObject> Vine(float x, float width = 0.6f)
	{
		return p => Trip(p, "vine", x, 0, width, 0.8f, makeRoyTrip.TripType.NORMAL);
	}

	public static Action<GameObject> Deadly(string name, float x, float y, float width, KillRoy.DeathType type)
	{
		return p => {
			GameObject deadly = Piece(p, name, x, y, width, 0.8f);
			Renderer(deadly, name);
			Add<AudioSource>(deadly);
			Add<KillRoy>(deadly, k => k.typeOfDeath = type);
		};
	}

	/// <summary>
	/// The skull at height 2 gets only a sprite, with no collider or hurting component added here.
	/// </summary>
	public static Action<GameObject> Skull(float x)
	{
		return p => Renderer(Go("skull", p, x, 2), "skull");
	}

	public static Action<GameObject> Spring(float x)
	{
		return p => {
			GameObject spring = Piece(p, "spring", x, 0, 1, 0.5f);
			Add<Animator>(spring);
			Add<AudioSource>(spring);
			Add<makeRoyJumpHigher>(spring, s => s.jumpForce = 28);
		};
	}

	public static Action<GameObject> Geyser(float x)
	{
		return p => {
			GameObject geyser = Piece(p, "geyser", x, 0, 1.5f, 0.5f);
			// The particles child starts inactive and is handed to gyser along with the jump
			// force.
			GameObject particles = Go("geyserParticles", geyser, active: false);
			Add<ParticleSystem>(particles);
			Add<AudioSource>(geyser);
			Add<gyser>(geyser, g => { g.jumpForce = 28; g.particles = particles; });
		};
	}

	// an obstacle that the move avoids (it leaves Roy's collider out of reach while he does the move), with its perfect popup
	public static Action<GameObject> MoveObstacle(float x, RoyState.State move)
	{
		// Only SLIDE builds the slide layout; every other state, FORWARDJUMP included, gets the
		// totem and kongActivator.
		bool slide = move == RoyState.State.SLIDE;
		return p => {
			if (slide)
				Piece(p, "slideActivator", x - 3, 0, 10, 3, tag: "slideActivator");
			else
				Piece(p, "kongActivator", x - 2, 0, 3, 2, tag: "kongActivator");
			// For a slide this is a branch at height 1.2, 1.8 high, with FALLBACK; otherwise it is
			// a totem on the ground, 0.8 high, with ROLLOVER. Both use AvoidableLayer.
			Trip(p, slide ? "branch" : "totem", x, slide ? 1.2f : 0, 1, slide ? 1.8f : 0.8f, slide ? makeRoyTrip.TripType.FALLBACK : makeRoyTrip.TripType.ROLLOVER, AvoidableLayer);
			GameObject popup = Piece(p, "perfectPopup", x, 0, 1, 3);
			Go("perfect", popup);
			// The popup checks for the same move the obstacle is built to be avoided with.
			Add<obstaclePassedPopup>(popup, o => o.stateToCheck = new[] { move });
		};
	}

	public static Action<GameObject> PowerUpBox(PowerUpType type, bool randomize = false)
	{
		return p => {
			// The box always sits at x 10, y 1 and is named after the type, e.g. "powerUp-MAGNET".
			GameObject box = Piece(p, "powerUp-" + type, 10, 1, 1, 1);
			Add<Animator>(box);
			Add<enablePowerUp>(box, e => { e.type = type; e.randomize = randomize; });
		};
	}

	/// <summary>
	/// Everything here is relative to the bridge object at x. The planks are a ground-layer strip
	/// from 0 to width, "crossed" sits at the far end, and a river strip 6 below drowns Roy.
	/// </summary>
	static Action<GameObject> Bridge(float x, float width)
	{
		return p => {
			GameObject bridge = Go("bridge", p, x, 0);
			GameObject planks = Piece(bridge, "planks", width / 2, -1, width, 1, false);
			planks.layer = GroundLayer;
			Add<DistanceJoint2D>(bridge);
			Add<AudioSource>(bridge);
			Box(bridge, 1, 3);
			// The DistanceJoint2D must already be on the bridge when this setter looks it up. Each
			// bridge gets a break probability of 0.05.
			Add<breakRopeWithProbability>(bridge, b => { b.breakJoint = bridge.GetComponent<DistanceJoint2D>(); b.breakProbability = 0.05f; });
			Add<crossBridge>(Piece(bridge, "crossed", width, 0, 1, 3));
			Add<KillRoy>(Piece(bridge, "river", width / 2, -6, width, 1), k => k.typeOfDeath = KillRoy.DeathType.DROWN);
		};
	}

	/// <summary>
	/// The piece is 1 wide and 30 high and is named after the component type; set stays null unless
	/// given and is passed to Add as is.
	/// </summary>
	public static Action<GameObject> Trigger<T>(float x, Action<T> set = null) where T : Component
	{
		return p => Add(Piece(p, typeof(T).Name, x, 0, 1, 30), set);
	}

	// a ledge that Roy can jump through from below and land on
	public static Action<GameObject> Ledge(float x, float y, float width)
	{
		return p => Add<jumpTrough>(Piece(p, "ledge", x, y, width, 0.5f, false));
	}

	public static Action<GameObject> Crab(float x, float y)
	{
		return p => {
			GameObject crab = Piece(p, "crab", x, y, 1, 1, false);
			Add<Rigidbody2D>(crab);
			// The claws are a CHOMPED trip built as a child at the crab's own origin.
			Add<MoveCrab>(crab, c => c.jumpForce = 300);
			Trip(crab, "claws", 0, 0, 1, 1, makeRoyTrip.TripType.CHOMPED);
		};
	}

	public static Action<GameObject> Weakmind(float x, float y)
	{
		return p => {
			GameObject weakmind = Go("weakmind", p, x, y);
			// The weakmind has no gravity, and moveWeakmind gets an x velocity of -3.
			Add<Rigidbody2D>(weakmind, b => b.gravityScale = 0);
			Add<moveWeakmind>(weakmind, m => m.xVelocity = -3);
			Trip(weakmind, "weakmindBody", 0, 0, 1, 0.8f, makeRoyTrip.TripType.FALLBACK);
		};
	}

	public static Action<GameObject> MovingBlock(float x)
	{
		return p => {
			GameObject block = Go("movingBlock", p, x, 5);
			Add<Rigidbody2D>(block, b => b.isKinematic = true);
			// A kinematic block starting at height 5, moving in y at velocity 2 over a maximum
			// distance of 2.
			Add<moveBackAndForth>(block, m => { m.moveInY = true; m.velocity = 2; m.maxDistance = 2; });
			Trip(block, "blockBody", 0, 0, 1, 1, makeRoyTrip.TripType.FALLBACK);
		};
	}

	public static Action<GameObject> Cannon(float x)
	{
		return p => {
			// The fireball is not built under the platform; it is registered as the asset
			// Prefabs/Obstacles/fireball. Every Cannon call registers a new one under that same
			// path.
			GameObject fireball = Go("fireball");
			Add<Rigidbody2D>(fireball, b => b.gravityScale = 0.5f);
			Add<startWithForce>(fireball, f => { f.forceX = -8; f.forceY = 2; });
			Add<dieAfterTime>(fireball, d => d.time = 4);
			Trip(fireball, "fireballBody", 0, 0, 0.6f, 0.6f, makeRoyTrip.TripType.FIRE);
			Host.AddAsset("Prefabs/Obstacles/fireball", fireball);
			GameObject cannoneer = Piece(p, "cannoneer", x, 0, 2, 30);
			Animator gunner = Add<Animator>(cannoneer);
			Add<shootAtObjectPosition>(cannoneer, s => {
				s.cannoneerAnimator = gunner; s.thingToShoot = fireball;
				// The two aim points are 3 and 5 above the cannoneer.
				s.objectives = new[] { Go("low", cannoneer, 0, 3).transform, Go("high", cannoneer, 0, 5).transform };
			});
			GameObject warning = Piece(p, "warning", x + 4, 0, 1, 3);
			// The warning piece, 4 units right of the cannoneer, sets the "warn" trigger on the
			// cannoneer's own animator.
			Add<animateObstacle>(warning, a => { a.obstacleAnimator = gunner; a.triggerToSet = "warn"; });
		};
	}

	// flowers that change colour when Roy runs through them
	public static Action<GameObject> Flowers(float x)
	{
		return p => {
			GameObject flowers = Piece(p, "flowers", x, 0, 3, 1);
			Renderer(flowers, "flowers");
			Add<changeColorOnTrigger>(flowers, c => c.newColor = Color.red);
		};
	}

	public static Action<GameObject> Weather(float x, bool rain)
	{
		return Trigger<changeWeather>(x, w => w.rainOn = rain);
	}

	// a cave that builds itself from pieces, with the records shown inside
	public static GameObject Cave(string path)
	{
		// A 136-wide platform. Stats are shown at 10 and cancelled at 120, and rain is switched
		// off at 5. The camera moves to offset (6, 1, -10) at 20 and goes back at 110.
		GameObject cave = Platform(path, 136, Trigger<showStatsOnCave>(10), Trigger<showStatsOnCave>(120, s => s.cancelStats = true),
			Weather(5, false), Trigger<repositionCamera>(20, r => r.newOffset = new Vector3(6, 1, -10)),
			Trigger<repositionCamera>(110, r => r.backToPreviousCameraState = true));
		Add<makeTheUnderCave>(cave, m => {
			// Each piece list holds one prefab, 32 wide except the 40-wide ending.
			m.begginings = new[] { CavePiece("caveBeginning", 32) }; m.middles = new[] { CavePiece("caveMiddle", 32) };
			m.endings = new[] { CavePiece("caveEnding", 40) }; m.highEndings = new[] { CavePiece("caveHighEnding", 32) };
		});
		return cave;
	}

	static GameObject CavePiece(string name, float width)
	{
		GameObject piece = Go(name);
		Ground(piece, 0, width);
		Renderer(Go("ceiling", piece, width / 2, 8), "ceiling", "Ground");
		// Cave pieces are stored under "Caves/" plus their name, whatever the scenario.
		return Prefab("Caves/" + name, piece);
	}

	// the platforms of one scenario, under Platforms/<scenario>/...
	public static void Scenario(string scenario, PlatformSpawnLoader loader)
	{
		string dir = "Platforms/" + scenario + "/";
		loader.normalPlatforms = new[] {
			Path(dir + "normal0", 30, Fruits(8, 1, 3), Ledge(18, 3, 6), Flowers(26)),
			Path(dir + "normal1", 30, Vine(15), Ring(22, 3)),
			Path(dir + "normal2", 30, Ledge(10, 3, 10), Crab(15, 3.5f), Weakmind(28, 3)),
		};
		loader.hazardPlatforms = new[] {
			Path(dir + "hazard0", 30, Skull(8), Deadly("spikes", 15, 3.5f, 3, KillRoy.DeathType.SPIKES), MovingBlock(24)),
			dir + "hazard1",
			Path(dir + "hazard2", 30, MoveObstacle(6, RoyState.State.SLIDE), Trigger<useLanesOnTrigger>(25, l => l.time = 10)),
		};
		// hazard1 goes into the array as a bare path, because Path would build a plain platform;
		// the bridge version is built here under that path.
		BridgePlatform(dir + "hazard1", 30, 10, Geyser(3), Cannon(24));
		loader.fruitPlatforms = new[] {
			Path(dir + "fruit0", 30, Fruits(4, 1, 6), Ring(20, 3), MoveObstacle(26, RoyState.State.FORWARDJUMP)),
			Path(dir + "fruit1", 30, Fruits(6, 4, 5), Spring(3), Weather(15, true)),
		};
		loader.lanePlatforms = new[] {
			Path(dir + "lane0", 30, Fruits(3, 1, 8), Ledge(10, 4, 12)),
			Path(dir + "lane1", 30, Ring(6, 3), Ring(12, 3), Ring(18, 3)),
		};
		loader.caves = new[] { dir + "cave0" };
		// The cave path is likewise listed first and built afterwards by Cave.
		Cave(dir + "cave0");
	}

	public static string[] PowerUpPlatforms()
	{
		// Four slots, one per PowerUpType member, indexed by each value's int: ARMOR fills 0 and
		// MAGNET 3. A fifth member would index past the end.
		string[] paths = new string[4];
		foreach (PowerUpType type in Enum.GetValues(typeof(PowerUpType)))
			paths[(int)type] = Path("Platforms/powerUp/" + type, 20, PowerUpBox(type));
		return paths;
	}

	static string Path(string path, float width, params Action<GameObject>[] pieces)
	{
		// The built root is not kept; only the path goes back to the caller.
		Platform(path, width, pieces);
		return path;
	}

	public static void Tutorial(tutorialSpawner tutorial)
	{
		// One Action is shared by several platforms below; each platform runs it on its own root,
		// so each gets its own trigger at x 24.
		Action<GameObject> passed = Trigger<tutorialObstaclePassed>(24);
		tutorial.startPlatform = Platform("Tutorial/start", 40);
		tutorial.runPlatforms = new[] { Platform("Tutorial/run0", 20), Platform("Tutorial/run1", 20, Ring(10, 2)) };
		tutorial.jumpFruit = Platform("Tutorial/jumpFruit", 30, Fruits(12, 3, 3), passed);
		tutorial.jumpObstacle = Platform("Tutorial/jumpObstacle", 30, Vine(20), passed);
		// This platform uses its own trigger at 29 in place of the shared one at 24.
		tutorial.flyObstacle = Platform("Tutorial/flyObstacle", 30, Vine(16, 12), Trigger<tutorialObstaclePassed>(29));
		tutorial.slideObject = Platform("Tutorial/slide", 30, MoveObstacle(20, RoyState.State.SLIDE), passed);
		tutorial.kongObject = Platform("Tutorial/kong", 30, MoveObstacle(20, RoyState.State.FORWARDJUMP), passed);
		tutorial.springObject = Platform("Tutorial/spring", 30, Spring(10), Fruits(14, 6, 4), passed);
		tutorial.geyserObject = Platform("Tutorial/geyser", 30, Geyser(10), Fruits(14, 6, 4), passed);
		tutorial.skullsObject = Platform("Tutorial/skulls", 30, Skull(10), Deadly("spikes", 18, 0, 1, KillRoy.DeathType.SPIKES), passed);
		// The tutorial cave adds only a ceiling at height 8, centred on the 30-wide platform.
		tutorial.caves = new[] { Platform("Tutorial/cave0", 30, p => Renderer(Go("ceiling", p, 15, 8), "ceiling", "Ground")) };
		tutorial.endCave = Platform("Tutorial/endCave", 30, Trigger<showStatsOnCave>(10), Trigger<showStatsOnCave>(28, s => s.cancelStats = true));
	}
}
