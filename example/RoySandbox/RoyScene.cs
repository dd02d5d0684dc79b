/*
 * Builds the sandbox scene in code. Register seeds Unity's random generator, registers BuildScene
 * with Host under Name, and passes Assets to Host.Build. BuildScene creates the objects in
 * sequence and sets each component's fields inside Add's setter. Components that need each other
 * are linked by later assignments once both exist, which is why the start menu's back-references
 * come last. Several scripts are added disabled or on inactive objects, so they stay off until
 * something enables them. Shared components such as the ground check, speed system, power-up
 * controller and camera shake are handed by reference to several scripts.
 */
using System;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;
using static Build;

// The scene "roySandbox" as the editor's scene file would hold it: every object, its components and their fields.
// Objects are created in the order Unity's script order runs them (startApp first).
public static class RoyScene
{
	/// <summary>
	/// The same key is used for registration and for Sandbox.Start's LoadLevel call, so the two
	/// stay matched.
	/// </summary>
	public const string Name = "roySandbox";

	// registers the scene and the assets the scripts load by path
	public static void Register(int seed)
	{
		// Seeding comes before any object or asset is built, so everything random draws from the
		// state set by this seed.
		UnityEngine.Random.InitState(seed);
		Host.RegisterScene(Name, BuildScene);
		Host.Build(Assets);
	}

	static void Assets()
	{
		// One background per entry of Platforms.Scenarios, stored under "Backgrounds/" plus the
		// name. Each scenario's backgroundLoader below gets this same path.
		foreach (string scenario in Platforms.Scenarios)
		{
			GameObject background = Go(scenario + "Background");
			Renderer(background, scenario + "Background");
			Host.AddAsset("Backgrounds/" + scenario, background);
		}
		GameObject fruitPowerUp = Go("fruitPowerUp");
		Add<ParticleSystem>(fruitPowerUp);
		Host.AddAsset("Prefabs/Effects/fruitPowerUp", fruitPowerUp);
	}

	static void BuildScene()
	{
		// project settings: gravity, and the layers that ignore each other (a move leaves an obstacle's layer out of reach;
		// Roy passes a ledge while jumpTrough keeps it on layer 14, as he rises)
		Physics2D.gravity = new Vector2(0, -40);
		// Gravity is (0, -40) for every 2D body, and these two ignore rules are set before any
		// collider exists.
		Physics2D.IgnoreLayerCollision(MoveLayer, AvoidableLayer);
		Physics2D.IgnoreLayerCollision(RoyLayer, 14);

		// startApp is created first, but its references (start menu, camera rig, clip, Roy) are
		// only filled in at the very end, once those objects exist.
		GameObject app = Go("App");
		startApp starter = Add<startApp>(app);
		Add<AppResolution>(app);
		Add<limitFrameRate>(app, l => l.useLimit = true);
		Add<DontDestroy>(Go("DontDestroy"));

		// The only GameSpeedSystem; SlideSystem and ForwardJumpSystem hold references to it.
		GameSpeedSystem speed = Add<GameSpeedSystem>(Go("GameSpeedSystem", tag: "GameSpeedSystem"), s => {
			s.generalSpeedModifier = 1; s.timeToLevelUp = 10; s.maxSpeed = 1.5f; s.speedModifierPerLevel = 0.05f;
		});

		// Roy
		GameObject roy = Go("Roy", tag: "Player");
		// Kinematic, so gravity and forces do not move Roy's body while it stays so.
		Rigidbody2D royBody = Add<Rigidbody2D>(roy, b => b.isKinematic = true);
		Add<Animator>(roy);
		Renderer(roy, "roy");
		roySystemsInterface royInterface = Add<roySystemsInterface>(roy);
		// The controller stays disabled here. touchRoy later gets it through GetComponent as its
		// only controller.
		Disabled(Add<RoyControllerScript>(roy));
		controlAnimationParameters animParams = Disabled(Add<controlAnimationParameters>(roy));
		royEquipment equipment = Add<royEquipment>(roy);
		Add<animationSounds>(roy);
		getHitColorize colorize = Add<getHitColorize>(roy, g => g.colorWhenHit = Color.red);
		// Each equipment piece starts inactive and gets a renderer whose sprite carries its own
		// name.
		equipment.mask = Go("mask", roy, active: false);
		equipment.hat = Go("hat", roy, active: false);
		equipment.backpack = Go("backpack", roy, active: false);
		Renderer(equipment.mask, "mask");
		Renderer(equipment.hat, "hat");
		Renderer(equipment.backpack, "backpack");

		// Logic starts inactive, so none of the movement systems added to it run until it is
		// activated; roySystemsInterface keeps it as logicSystems.
		GameObject logic = Go("Logic", roy, active: false);
		GameObject groundCheckObject = Go("GroundCheck", roy);
		Add<CircleCollider2D>(groundCheckObject, c => { c.radius = 0.25f; c.isTrigger = true; });
		// The mask sets layers 8 and 20: (1 << 8) | (1 << 20) = 256 + 1048576 = 1048832.
		GroundCheckSystem groundCheck = Add<GroundCheckSystem>(groundCheckObject, g => g.groundLayer = (1 << GroundLayer) | (1 << 20));
		// RoyState and GroundCheckSystem point at each other, so the ground check is made first
		// and its back-reference is set once the state exists.
		RoyState state = Add<RoyState>(logic, s => s.groundCheck = groundCheck);
		groundCheck.royState = state;
		Add<Jump>(logic, j => { j.jumpForce = 1000; j.royGroundCheck = groundCheck; });
		Add<FlySystem>(logic, f => { f.royGroundCheck = groundCheck; f.gravityWhileFlying = 0.1f; });
		SlideSystem slide = Add<SlideSystem>(logic, s => { s.slideTime = 0.5f; s.speedSystem = speed; });
		Add<ForwardJumpSystem>(logic, f => { f.forwardJumpTime = 0.5f; f.royGroundCheck = groundCheck; f.speedSystem = speed; });
		Add<VelocitySystem>(logic, v => { v.speedInertiaTime = 1.5f; v.runVelocity = 600; v.royGroundCheck = groundCheck; });
		TripSystem trip = Add<TripSystem>(logic, t => { t.royGroundCheck = groundCheck; t.colorizeWhenHit = colorize; t.royInterface = royInterface; });
		Add<gravityControl>(logic, g => g.gravityMultiplier = 2);
		DeathSystem death = Add<DeathSystem>(logic, d => d.animParameters = animParams);
		comboKeeper combo = Add<comboKeeper>(logic);
		// comboKeeper and the hit effect are made after TripSystem, so they are attached to it by
		// assignment.
		trip.combo = combo;
		trip.hitEffect = Add<ParticleSystem>(Go("HitEffect", roy));

		GameObject colliders = Go("Colliders", roy, active: false);
		// Feet is a solid 1x1 box from y 0 to 1 on RoyLayer; Top is a trigger box from y 1 to 2
		// that stays on the default layer.
		GameObject feet = Piece(colliders, "Feet", 0, 0, 1, 1, false, "FeetCollider");
		feet.layer = RoyLayer;
		GameObject top = Piece(colliders, "Top", 0, 1, 1, 1, true, "TopCollider");
		Add<keepSliding>(feet, k => { k.mySlide = slide; k.state = state; });
		Add<activateTheKonging>(feet, k => { k.animParams = animParams; k.state = state; });
		// Feet is paired with FORWARDJUMP and Top with SLIDE, each with MoveLayer, the layer set
		// above to ignore AvoidableLayer.
		Add<changeLayerForState>(feet, c => { c.royStateController = state; c.stateToChange = RoyState.State.FORWARDJUMP; c.layerNumberToChange = MoveLayer; });
		Add<changeLayerForState>(top, c => { c.royStateController = state; c.stateToChange = RoyState.State.SLIDE; c.layerNumberToChange = MoveLayer; });

		GameObject fx = Go("FX", roy, active: false);
		// The dust effect has no parent and is stored as an asset. That one object fills all five
		// spawnEffects slots, with at most 3 alive.
		GameObject effect = Go("effect");
		Add<Animator>(effect);
		Add<dieAfterTime>(effect, d => { d.time = 1; d.deactivate = true; });
		Host.AddAsset("Prefabs/Effects/dust", effect);
		Add<spawnEffects>(fx, s => { s.targetPos = roy.transform; s.maxEffectsAlive = 3; s.run = s.jump = s.land = s.slide = s.gameStart = effect; });
		// PowerEffect is both the object that holds LowPowerUpEffect and the effect it is given.
		GameObject powerEffect = Go("PowerEffect", roy, active: false);
		Add<TrailRenderer>(powerEffect);
		Add<TrailRendererSortingLayer>(powerEffect, t => t.layerName = "Roy");
		Add<LowPowerUpEffect>(powerEffect, l => l.powerUpEffect = powerEffect);
		animParams.powerEffect = powerEffect;
		// Adds two inactive children, MegaJumpEffect0 and MegaJumpEffect1.
		animParams.megaJumpEffectObjects = Children(roy, "MegaJumpEffect", 2, false);
		GameObject magnet = Go("MagnetEffect", roy, active: false);
		// A trigger circle of radius 8 under the inactive MagnetEffect, so it detects nothing
		// while that object is off.
		Add<CircleCollider2D>(Go("MagnetCollider", magnet, tag: "MagnetCollider"), c => { c.radius = 8; c.isTrigger = true; });
		GameObject explosion = Go("Explosion");
		Add<dieAfterTime>(explosion, d => d.time = 1);
		Host.AddAsset("Prefabs/Effects/explosion", explosion);
		// roySystemsInterface gets its four parts only after all of them are built.
		royInterface.logicSystems = logic;
		royInterface.fxSystem = fx;
		royInterface.colliders = colliders;
		royInterface.explosion = explosion;

		// cameras
		GameObject rig = Go("CameraRig");
		Animator rigAnim = Add<Animator>(rig);
		GameObject cam = Go("Main Camera", rig, 6, 2, "MainCamera");
		// Go places objects at z 0, so the camera's z of -10 is set afterwards; followRoy's offset
		// matches this position.
		cam.transform.localPosition = new Vector3(6, 2, -10);
		Add<Camera>(cam, c => { c.orthographic = true; c.orthographicSize = 10; });
		// followRoy and cameraZoom start disabled, and both are handed to startMenuScript at the
		// end.
		followRoy follow = Disabled(Add<followRoy>(cam, f => { f.player = roy; f.offset = new Vector3(6, 2, -10); }));
		cameraZoom zoom = Disabled(Add<cameraZoom>(cam, z => { z.roy = roy; z.startCameraSizeWide = 10; z.startCameraSizeiPad = 12; z.groundCheck = groundCheck; }));
		// Shakes the rig, the camera's parent, rather than the camera itself; TripSystem gets this
		// shake below.
		shake camShake = Add<shake>(cam, s => { s.objectsToShake = new[] { rig.transform }; s.timeToShake = 0.5f; s.lerpStep = 0.05f; });
		Add<changeFOV>(cam, c => { c.widescreenFOV = 60; c.fourByThreeFOV = 70; });
		Add<changeTransparencyModeOfCam>(cam);
		GameObject rain = Go("Rain", cam);
		// The rain particle system is created inside the setter and stopped at once, so it does
		// not emit at start.
		Add<makeItRain>(rain, r => { r.rain = Add<ParticleSystem>(rain); r.rain.Stop(); });
		trip.cameraShake = camShake;
		// The background camera also sits under the rig, so shaking the rig moves both cameras.
		GameObject bgCam = Go("BackgroundCamera", rig);
		Camera bgCamera = Add<Camera>(bgCam, c => c.orthographic = true);
		Add<zoomAsMainCam>(bgCam);
		Add<followMainCam>(bgCam, f => { f.player = roy; f.zPos = -20; f.changeBaseZPositionfromMainCam = true; });

		// score
		GameObject scoreKeeper = Go("ScoreKeeper", tag: "ScoreKeeper");
		// unitPerMeter is 1 here, and the score label and panel animation are assigned once the UI
		// exists.
		KeepScore keepScore = Add<KeepScore>(scoreKeeper, k => k.unitPerMeter = 1);
		fruitComboKeeper fruitCombo = Add<fruitComboKeeper>(scoreKeeper, f => f.fruitsForBonus = 5);

		// sounds and music
		GameObject sounds = Go("Sounds");
		Add<fadeOut>(sounds);
		Add<deactivateSoundOnEditor>(sounds);
		// Each Sounds group holds two numbered sources, such as jump-1 and jump-2. Each single
		// Sound is one source with an 8-second silent clip unless a length is given.
		Add<soundControl>(sounds, s => {
			s.jumpSoundObject = Sounds(sounds, "jump"); s.slideSoundObject = Sounds(sounds, "slide");
			s.forwardJumpSoundObject = Sounds(sounds, "kong"); s.goDownSoundObject = Sounds(sounds, "goDown");
			s.burnSoundObject = Sounds(sounds, "burn"); s.tripSoundObject = Sounds(sounds, "trip");
			s.fallbackSoundObject = Sounds(sounds, "fallback"); s.celebrateSoundObject = Sounds(sounds, "celebrate");
			s.flyFlapsObject = Sounds(sounds, "flyFlap"); s.fruitsObject = Sounds(sounds, "fruit");
			s.leafLoop = Sound(sounds, "leafLoop"); s.vulcanoOut = Sound(sounds, "vulcanoOut"); s.letsGo = Sound(sounds, "letsGo");
			s.landing = Sound(sounds, "landing"); s.jetpackSound = Sound(sounds, "jetpack"); s.explotionSound = Sound(sounds, "explosion");
		});
		Add<playSound>(Sound(sounds, "click").gameObject);
		Add<badGuySoundControl>(sounds, b => {
			b.firebeingsJumpersObject = Sounds(sounds, "firebeingJumper"); b.megaFirebeingObject = Sounds(sounds, "megaFirebeing");
			b.endLaughObject = Sounds(sounds, "endLaugh"); b.firebeingChant = Sounds(sounds, "firebeingChant");
		});
		GameObject music = Go("Music");
		// The transition clip is 1 second long; the hat loops are single sources, while the
		// scenario and death loops are two-member groups.
		LoopSelector loops = Add<LoopSelector>(music, l => {
			l.bgMusicVolume = 1; l.equipment = equipment;
			l.transition = Sound(music, "transition", 1); l.introMusic = Sound(music, "intro");
			l.vulcanLoopsObject = Sounds(music, "vulcano-loop"); l.rainforestLoopsObject = Sounds(music, "rainforest-loop");
			l.roadsideLoopsObject = Sounds(music, "roadside-loop"); l.deathLoopsObject = Sounds(music, "death-loop");
			l.classyHatLoop = Sound(music, "hat-classy-song"); l.reggaeHatLoop = Sound(music, "hat-jamaican-song");
			l.reggaetonHatLoop = Sound(music, "hat-rapper-song"); l.sambaHatLoop = Sound(music, "hat-miranda-song");
			l.metalHatLoop = Sound(music, "hat-mvk-song");
		});
		// DeathSystem gets the LoopSelector here and the power-up controller once it is built, so
		// it must be created before both.
		death.sound = loops;

		// power-ups
		GameObject powerUps = Go("powerUpController", tag: "powerUpController");
		// The golden-fruit power-up uses a score multiplier of 3 and shares Roy's interface and
		// animation parameters.
		GoldenFruitsPowerUp golden = Add<GoldenFruitsPowerUp>(powerUps, g => { g.royInterface = royInterface; g.animationControl = animParams; g.scoreMultiplier = 3; });
		MagnetFruitsPowerup magnetFruits = Add<MagnetFruitsPowerup>(powerUps);
		PowerUpController powerUpController = Add<PowerUpController>(powerUps, p => {
			p.royInterface = royInterface; p.royAnimParameters = animParams; p.goldenFruits = golden; p.magnetFruits = magnetFruits;
			p.camShake = camShake; p.exitClip = Clip("powerUpExit", 3); p.magnetEffect = magnet;
			p.goFaster = Sound(powerUps, "goFaster", 1); p.goSlower = Sound(powerUps, "goSlower", 1);
			// Each power-up gets a trigger string, a duration, and a message for the
			// PowerUpMessage label; armor also gets a time scale of 0.8.
			p.armorTrigger = "skin-armor"; p.armorDuration = 10; p.armorTimescale = 0.8f; p.armorMessage = "ARMOR! NOTHING CAN STOP YOU";
			p.doubleJumpTrigger = "shoe-jumper"; p.doubleJumpDuration = 15; p.doubleJumpMessage = "DOUBLE JUMP!";
			p.goldenFruitsTrigger = "mask-golden"; p.goldenFruitsDuration = 15; p.goldenFruitsMessage = "GOLDEN FRUITS!";
			p.magnetTrigger = "hat-magnet"; p.magnetDuration = 15; p.magnetMessage = "MAGNET!";
		});
		death.puController = powerUpController;

		// the fire being that chases Roy
		GameObject fireBeing = Go("FireBeing", x: -20, y: 1);
		// Starts 20 units left of the origin and 1 up, with gravity scale 0, so it is not pulled
		// down.
		Add<Rigidbody2D>(fireBeing, b => b.gravityScale = 0);
		Add<Animator>(fireBeing);
		Add<CircleCollider2D>(fireBeing, c => { c.radius = 1.5f; c.isTrigger = true; });
		// The chase distances run 20, 15, 10, 5, 0. TripSystem and the tutorial both get this Move
		// component.
		Move fireMove = Add<Move>(fireBeing, m => { m.roy = roy; m.chaseTime = 4; m.distances = new[] { 20, 15, 10, 5, 0 }; m.yVelocity = 1; });
		Add<animateFirebeing>(fireBeing);
		Add<KillRoy>(fireBeing, k => k.typeOfDeath = KillRoy.DeathType.FIRE);
		trip.fireBeingMove = fireMove;

		// spawners: the tutorial and the three scenarios
		GameObject spawnerObject = Go("Spawners");
		// spawnerHandler gets the tutorial and the three loaders after they are built.
		spawnerHandler handler = Add<spawnerHandler>(spawnerObject);
		Platforms.Ground(Go("StartGround", spawnerObject), -20, 120);
		// The tutorial and each scenario object sit at x 40 under Spawners.
		GameObject tutorialObject = Go("Tutorial", spawnerObject, 40);
		tutorialSpawner tutorial = Add<tutorialSpawner>(tutorialObject, t => { t.handler = handler; t.firebeingMove = fireMove; t.newColor = Color.white; });
		tutorial.background = Add<backgroundLoader>(tutorialObject, b => b.path = "Backgrounds/vulcano");
		tutorial.staticBackground = Go("StaticBackground", tutorialObject, active: false);
		Platforms.Tutorial(tutorial);
		string[] powerUpPlatforms = Platforms.PowerUpPlatforms();
		// levels, colors and Platforms.Scenarios are indexed together, so entry i of each
		// describes the same scenario. With i = 1 that is RAINFOREST with color (0.5, 1, 0.6).
		LevelType[] levels = { LevelType.VULCANO, LevelType.RAINFOREST, LevelType.ROADSIDE };
		Color[] colors = { new Color(1, 0.6f, 0.5f), new Color(0.5f, 1, 0.6f), new Color(0.8f, 0.8f, 0.8f) };
		handler.tutorial = tutorial;
		handler.spawners = new PlatformSpawnLoader[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject scenario = Go(Platforms.Scenarios[i], spawnerObject, 40);
			// Every scenario loader starts disabled, and Status reports the enabled one as the
			// current scenario.
			PlatformSpawnLoader loader = Disabled(Add<PlatformSpawnLoader>(scenario, l => {
				l.levelType = levels[i]; l.loopSelector = loops; l.newColor = colors[i]; l.scenarioTime = 40;
			}));
			// The path matches the background asset registered for that name in Assets.
			loader.background = Add<backgroundLoader>(scenario, b => b.path = "Backgrounds/" + scenario.name);
			Platforms.Scenario(scenario.name, loader);
			Add<platformPooler>(scenario);
			// All three scenarios share one array from Platforms.PowerUpPlatforms, with a cooldown
			// of 25.
			Add<powerUpPlatforms>(scenario, p => { p.cooldown = 25; p.platforms = powerUpPlatforms; });
			Add<useWeather>(scenario);
			handler.spawners[i] = loader;
		}

		// The records panel starts inactive; Sandbox lists it among its panels and texts under the
		// name "records".
		Add<writeStats>(Go("statsKeeper", tag: "statsKeeper"), w => {
			GameObject records = Go("records", w.gameObject, active: false);
			w.maxDistanceText = Label(records, "maxDistance"); w.maxFruitComboText = Label(records, "maxFruitCombo");
			w.maxPerfectRunText = Label(records, "maxPerfectRun"); w.maxPointsText = Label(records, "maxPoints");
		});

		// the UI
		GameObject ui = Go("Canvas");
		// ScorePanel gets a RectTransform in place of its plain Transform.
		GameObject scorePanel = Go("ScorePanel", ui);
		Add<RectTransform>(scorePanel);
		// The panel's animation moves between (0, 100, 0) and the origin. KeepScore and the shop
		// use this same component.
		appear scoreAppear = Add<appear>(scorePanel, a => { a.outPos = new Vector3(0, 100, 0); a.inPos = Vector3.zero; a.extras = Label(scorePanel, "extras"); });
		keepScore.scoreText = Label(scorePanel, "bananas");
		keepScore.scoreAppear = scoreAppear;
		// One Bonus label is shared by comboKeeper and fruitComboKeeper.
		writeBonus bonus = Add<writeBonus>(Animated(ui, "Bonus").gameObject, b => b.myText = Label(b.gameObject, "bonusText"));
		combo.bonus = bonus;
		fruitCombo.bonus = bonus;

		// Menus are animated objects created inactive, and Sandbox shows one only while it is
		// active with its "on" bool set.
		GameObject mainMenu = Animated(ui, "MainMenu", false).gameObject;
		Add<mainMenuControl>(mainMenu);

		GameObject missionMenu = Animated(ui, "MissionMenu", false).gameObject;
		Add<missionMenuControl>(missionMenu, m => {
			m.missionBg = Go("missionBg", missionMenu);
			Add<Button>(m.missionBg);
			// Three of each part are made, numbered 0 to 2.
			m.bars = Children(missionMenu, "bar", 3); m.myTexts = Labels(missionMenu, "mission", 3);
			m.myImages = Pictures(missionMenu, "icon", 3); m.checks = Children(missionMenu, "check", 3);
		});

		GameObject settings = Animated(ui, "SettingsMenu", false).gameObject;
		Add<settingsControl>(settings, s => {
			s.settingsBg = Go("settingsBg", settings); s.credits = Go("credits", settings, active: false);
			s.soundBtn = Picture(settings, "soundButton"); s.soundOn = Sprite("soundOn"); s.soundOff = Sprite("soundOff");
		});
		GameObject slider = Go("VolumeSlider", settings);
		Add<Rigidbody2D>(slider, b => b.isKinematic = true);
		Add<TransformGesture>(slider);
		// The slider has a kinematic body and a TransformGesture; its knob is a child named
		// "knob".
		Add<dragObject>(slider, d => { d.dragger = Go("knob", slider); d.minSwipeDistance = 1; d.velocity = 1; d.maxVelocity = 10; });

		GameObject fruitBank = Animated(ui, "FruitBank", false).gameObject;
		fruitBankMenu bank = Add<fruitBankMenu>(fruitBank, f => f.bananasText = Label(fruitBank, "bananas"));

		GameObject equipmentMenu = Animated(ui, "EquipmentMenu", false).gameObject;
		// The tab and item-group fields must be filled here, because Item below places items under
		// shop.hats and the other groups.
		equipmentMenuControl shop = Add<equipmentMenuControl>(equipmentMenu, e => {
			e.cameraRigAnim = rigAnim; e.score = scoreAppear;
			e.boughtBG = Sprite("boughtBG"); e.commmonBG = Sprite("commonBG"); e.rareBG = Sprite("rareBG"); e.epicBG = Sprite("epicBG"); e.legendaryBg = Sprite("legendaryBG");
			e.hatTab = Animated(equipmentMenu, "hatTab"); e.maskTab = Animated(equipmentMenu, "maskTab");
			e.shoeTab = Animated(equipmentMenu, "shoeTab"); e.skinTab = Animated(equipmentMenu, "skinTab");
			e.hats = Go("hats", equipmentMenu, active: false); e.masks = Go("masks", equipmentMenu, active: false);
			e.shoes = Go("shoes", equipmentMenu, active: false); e.skins = Go("skins", equipmentMenu, active: false);
		});
		// Makes one shop item under a group, with three labels, three pictures, a button and an
		// equipPart. For RARE and HAT, textInfo reads "a rare hat for roy".
		equipPart Item(GameObject tab, string name, royEquipment.EquipmentPart type, equipPart.tier tier, int price, bool unlocked, bool bought = false)
		{
			GameObject item = Go(name, tab);
			Label(item, "name"); Label(item, "category"); Label(item, "price");
			Picture(item, "bg"); Picture(item, "icon"); Picture(item, "lock");
			Add<Button>(item);
			Add<itemImageReposition>(item, r => r.scale = new Vector3(1.5f, 1.5f, 1));
			return Add<equipPart>(item, p => {
				p.menu = shop; p.type = type; p.category = tier; p.price = price; p.startUnlocked = unlocked; p.startBought = bought;
				p.icon = Sprite(name); p.textInfo = "a " + tier.ToString().ToLower() + " " + type.ToString().ToLower() + " for roy";
			});
		}
		const royEquipment.EquipmentPart HAT = royEquipment.EquipmentPart.HAT, MASK = royEquipment.EquipmentPart.MASK,
			SHOES = royEquipment.EquipmentPart.SHOES, SKIN = royEquipment.EquipmentPart.SKIN;
		// Items passed false for unlocked are kept in variables for the reward tiers. Only
		// shoe-default and skin-default start bought, at price 0.
		Item(shop.hats, "hat-classy", HAT, equipPart.tier.COMMON, 50, true);
		Item(shop.hats, "hat-rapper", HAT, equipPart.tier.RARE, 150, true);
		equipPart jamaican = Item(shop.hats, "hat-jamaican", HAT, equipPart.tier.RARE, 200, false);
		equipPart miranda = Item(shop.hats, "hat-miranda", HAT, equipPart.tier.EPIC, 300, false);
		equipPart mvk = Item(shop.hats, "hat-mvk", HAT, equipPart.tier.LEGENDARY, 500, false);
		Item(shop.masks, "mask-ninja", MASK, equipPart.tier.COMMON, 40, true);
		equipPart luchador = Item(shop.masks, "mask-luchador", MASK, equipPart.tier.EPIC, 250, false);
		Item(shop.shoes, "shoe-default", SHOES, equipPart.tier.COMMON, 0, true, true);
		Item(shop.shoes, "shoe-sneaker", SHOES, equipPart.tier.COMMON, 60, true);
		Item(shop.skins, "skin-default", SKIN, equipPart.tier.COMMON, 0, true, true);
		Item(shop.skins, "skin-zombie", SKIN, equipPart.tier.RARE, 100, true);
		equipPart gold = Item(shop.skins, "skin-gold", SKIN, equipPart.tier.LEGENDARY, 1000, false);
		// The backpack selector uses BACKPACK with a level requirement of 3.
		Add<selectEquip>(Go("backpackSelect", equipmentMenu), s => {
			Add<Button>(s.gameObject);
			s.partToSelect = royEquipment.EquipmentPart.BACKPACK; s.royEquip = equipment; s.partString = "BACKPACK"; s.levelNeeded = 3;
			s.myText = Label(s.gameObject, "text"); s.lockedText = Label(s.gameObject, "locked");
		});
		// ElementInfo groups three alternative panels, each held by the shop: buyable, blocked and
		// usable.
		GameObject info = Go("ElementInfo", equipmentMenu);
		shop.elementInfoObject = info;
		shop.buyable = Go("buyable", info);
		shop.blocked = Go("blocked", info);
		shop.usable = Go("usable", info);
		Add<elementBuyableInfo>(shop.buyable, b => {
			b.button = Go("buyButton", shop.buyable); b.royInterface = royInterface; b.fruitBank = bank;
			b.title = Label(shop.buyable, "title"); b.infoText = Label(shop.buyable, "info"); b.price = Label(shop.buyable, "price");
			b.categoryText = Label(shop.buyable, "category"); b.itemImage = Picture(shop.buyable, "item"); b.myBg = Picture(shop.buyable, "bg");
		});
		Add<elementBlockedInfo>(shop.blocked);
		Add<elementUsableInfo>(shop.usable, u => {
			u.button = Go("useButton", shop.usable); u.royInterface = royInterface;
			u.title = Label(shop.usable, "title"); u.infoText = Label(shop.usable, "info");
			u.categoryText = Label(shop.usable, "category"); u.itemImage = Picture(shop.usable, "item");
		});

		GameObject scores = Animated(ui, "ScoreMenu", false).gameObject;
		// Five score rows, position0 to position4, each with its own name and points labels.
		Add<scoreMenu>(scores, s => {
			s.positions = new nameAndPoints[5];
			for (int i = 0; i < 5; i++)
			{
				GameObject row = Go("position" + i, scores);
				s.positions[i] = Add<nameAndPoints>(row, n => { n.myName = Label(row, "name"); n.myPoints = Label(row, "points"); });
			}
		});

		// The pause button starts inactive; the pause menu is made next so pauseScript can take
		// its Animator.
		GameObject pauseButton = Go("PauseButton", ui, active: false);
		GameObject pauseMenu = Animated(ui, "PauseMenu", false).gameObject;
		Add<reset>(pauseButton);
		Add<pauseScript>(pauseButton, p => {
			p.pauseBg = Add<ParticleSystem>(Go("pauseBg", pauseMenu)); p.buttonImage = Add<Image>(pauseButton);
			p.playTexture = Sprite("play"); p.pauseTexture = Sprite("pause"); p.score = scoreAppear; p.pauseMenuAnim = pauseMenu.GetComponent<Animator>();
		});
		GameObject faces = Go("Faces", pauseMenu);
		Add<TapGesture>(faces);
		Add<touchFaces>(faces, t => { t.faces = Add<shake>(faces, s => { s.objectsToShake = new[] { faces.transform }; s.timeToShake = 0.5f; s.lerpStep = 0.05f; }); t.facesParticle = Add<ParticleSystem>(Go("facesParticle", faces)); });
		// Added after pauseScript's setter has created pauseBg, because it is reached through that
		// component.
		Add<ignoreTimeScaleParticle>(pauseButton.GetComponent<pauseScript>().pauseBg.gameObject);

		// Both tutorial pause objects start inactive, and Sandbox tracks each as a panel.
		GameObject tutorialPauseButton = Go("TutorialPauseButton", ui, active: false);
		GameObject tutorialPauseMenu = Go("TutorialPauseMenu", ui, active: false);
		Add<tutorialPause>(tutorialPauseButton, t => { t.pauseTutorialMenu = tutorialPauseMenu; t.soundBtn = Picture(tutorialPauseMenu, "soundButton"); t.soundOn = Sprite("soundOn"); t.soundOff = Sprite("soundOff"); });

		GameObject missionsHud = Go("MissionsHUD", ui);
		// Each of the three mission texts is a label that also carries a missionText component.
		Add<missionsKeeper>(missionsHud, m => {
			m.missionAnim = Add<Animator>(missionsHud);
			m.missionsText = new missionText[3];
			for (int i = 0; i < 3; i++)
				m.missionsText[i] = Add<missionText>(Label(missionsHud, "mission" + i).gameObject);
			m.missionsImages = Pictures(missionsHud, "icon", 3);
		});
		GameObject progress = Go("MissionProgress", pauseMenu);
		Add<missionProgress>(progress, m => {
			m.distanceRan = Label(progress, "distance"); m.fruitCollected = Label(progress, "fruits");
			m.myTexts = Labels(progress, "mission", 3); m.bars = Children(progress, "bar", 3);
		});

		GameObject endMenu = Animated(ui, "EndMenu", false).gameObject;
		Add<reset>(endMenu);
		// Treasure is an inactive animated object inside the end menu; RewardsKeeper drives its
		// Animator.
		GameObject treasure = Animated(endMenu, "Treasure", false).gameObject;
		death.endMenu = Add<endMenuScript>(endMenu, e => {
			e.pauseButton = pauseButton; e.missionMenu = missionMenu; e.treasure = treasure; e.camShake = camShake;
			e.fruit = Label(endMenu, "fruit"); e.distance = Label(endMenu, "distance"); e.score = Label(endMenu, "score"); e.message = Label(endMenu, "message");
		});
		// The end menu must exist first, since its treasure Animator and pictures are taken from
		// it.
		Add<RewardsKeeper>(Go("Rewards", ui), r => {
			r.treasure = treasure.GetComponent<Animator>();
			r.itemOneImage = Picture(treasure, "itemOne"); r.itemTwoImage = Picture(treasure, "itemTwo");
			r.itemOneText = Label(treasure, "itemOneName"); r.itemTwoText = Label(treasure, "itemTwoName");
			// Tier one is the jamaican hat, tier two the miranda hat and luchador mask, and tier
			// three the mvk hat and gold skin.
			r.tierOneEquips = Treasures(jamaican); r.tierTwoEquips = Treasures(miranda, luchador); r.tierThreeEquips = Treasures(mvk, gold);
		});

		GameObject messenger = Animated(ui, "TutorialMessenger", false).gameObject;
		Label(messenger, "message");
		tutorial.tutorialMessenger = messenger;
		tutorial.gestureAnimator = Animated(ui, "GestureHint");
		// This object's text counts as shown in Status while PowerUpTransition's "on" bool is set.
		Animator powerUpMessage = Animated(ui, "PowerUpMessage");
		powerUpController.powerUpMessageAnim = powerUpMessage;
		powerUpController.powerUpMessageText = Label(powerUpMessage.gameObject, "message");
		powerUpController.powerUpTransition = Animated(ui, "PowerUpTransition");
		Add<Debugging>(Label(ui, "Debug").gameObject);
		Add<eraseSavedData>(Go("Erase", ui));
		Add<stayOnAlignment>(Go("Corner", ui), s => { s.myCamera = bgCamera; s.align = stayOnAlignment.Alignment.TopRight; });

		// A 4x4 trigger box from y 0 to 4 that carries the gestures Sandbox fires for swipe, hold
		// and release.
		GameObject royTouch = Go("RoyTouch", ui);
		Box(royTouch, 4, 4);
		Add<LongPressGesture>(royTouch);
		Add<ReleaseGesture>(royTouch);
		Add<TransformGesture>(royTouch);
		Add<PressGesture>(royTouch);
		// Its controller list holds the one disabled RoyControllerScript on Roy.
		touchRoy toucher = Add<touchRoy>(royTouch, t => {
			t.controllers = new System.Collections.Generic.List<RoyControllerScript> { roy.GetComponent<RoyControllerScript>() };
			t.touchRecognitionDuration = 0.2f; t.tabletDistanceForSwipe = 20; t.phoneDistanceForSwipe = 20;
		});

		startMenuScript startMenu = Add<startMenuScript>(Go("Menus", ui), s => {
			s.royInterface = royInterface; s.mainMenu = mainMenu; s.missionMenu = missionMenu; s.settingsMenu = settings;
			s.equipmentMenu = equipmentMenu; s.endMenu = endMenu; s.pauseButton = pauseButton; s.tutorialPauseButton = tutorialPauseButton;
			s.pauseMenu = pauseMenu; s.fruitBank = fruitBank; s.scoreMenu = scores; s.camRigAnim = rigAnim; s.followRoyScript = follow;
			s.camZoomScript = zoom; s.spawners = handler; s.aMissionKeeper = missionsHud.GetComponent<missionsKeeper>(); s.royToucher = toucher;
		});
		// These back-references are set last because startMenuScript is created after the toucher,
		// the handler and startApp.
		toucher.startMenu = startMenu;
		handler.start = startMenu;
		starter.startMenu = startMenu;
		starter.camRigAnim = rigAnim;
		starter.startClipAlt = Clip("startAlt", 1.5f);
		starter.roy = roy;
	}
}
