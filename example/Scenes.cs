/*
 * Builds the game's scenes in code. Launch resets the engine, registers the StartMenu, Play and
 * Shop builders with SceneManager, asks for StartMenu and runs one frame so that the load happens.
 * Each builder creates objects with Make and Label, adds components and fills their public fields,
 * so every script finds its references. Builders run inside Engine.Load, which holds back each
 * Awake until the builder returns, so these fields are already set when Awake runs. Sounds are
 * named empty clips, and skyboxes are named blank materials.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// What Unity's scene files would hold: the scenes of the build, made from the project's components
/// and wired as the scripts expect. Art is a blank placeholder.
/// </summary>
public static class Scenes {
	/// <summary>Starts the game as at launch: a fresh engine, the scenes registered, StartMenu loaded.</summary>
	public static void Launch() {
		// Reset comes first, so a second launch starts with no objects, timers, coroutines, scores
		// or ad counts left over.
		Engine.Reset();
		SceneManager.scenes["StartMenu"] = StartMenu;
		SceneManager.scenes["Play"] = Play;
		SceneManager.scenes["Shop"] = Shop;
		SceneManager.LoadScene("StartMenu");
		// LoadScene only records the name. This frame builds StartMenu, runs Awake and then the
		// first Start and Update.
		Engine.Frame();
	}

	/// <summary>
	/// With a parent, SetParent keeps the world position, so positions set afterwards are world
	/// positions either way. An object made inactive, or placed under an inactive parent, gets no
	/// Start or Update until something activates it.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	static GameObject Label(string name, string text, GameObject parent = null, bool active = true) {
		var go = Make(name, parent, active);
		go.AddComponent<Text>().text = text;
		return go;
	}

	/// <summary>
	/// The length stays 0, so a non-looping AudioSource playing one of these clips reports
	/// isPlaying false right after Play.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name };

	static void StartMenu() {
		// The Singleton object holds the looping music, the Singleton script and the
		// LeaderboardManager that reports scores to Social.
		var singletonObject = Make("Singleton");
		var music = singletonObject.AddComponent<AudioSource>();
		music.clip = Clip("Music");
		music.loop = true;
		music.Play();
		var singleton = singletonObject.AddComponent<Singleton>();
		singleton.minTimeBetweenAds = 60;
		singleton.pointsIncSound = Clip("PointsUp");
		singletonObject.AddComponent<LeaderboardManager>();

		var cam = Make("Main Camera");
		cam.transform.position = new Vector3(0, 3, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<Orbit>();

		var menuObject = Make("MenuController");
		menuObject.AddComponent<AudioSource>();
		var menu = menuObject.AddComponent<MenuControllerScript>();
		menu.uiSound1 = Clip("Click");
		menu.levelText = Label("LevelText", "Tap to play");
		// The hidden texts are inactive objects, so Show leaves them out until a script activates
		// them.
		menu.instructionsText = Label("InstructionsText", "Drag the platform to keep the cube on it.", active: false);
		menu.unlocksTextTemp = Label("UnlocksText", "200 points: a friend. 1000: time control. 2000: colours.", active: false);
		menu.adText = Label("AdText", "Watch an ad for 40 points?", active: false);
		menu.rateText = Label("RateText", "Rate the game?", active: false);

		var points = Make("Points");
		points.AddComponent<ParticleSystem>();
		var pointsScript = points.AddComponent<PointsScript>();
		pointsScript.texts = new[] { Label("PointsText", "0") };
		pointsScript.particleDragEffect = points;
		// This label is in the scene, but its Text is disabled, so Show skips it until the Text is
		// enabled.
		Label("AddPointsText", "").GetComponent<Text>().enabled = false;

		Make("AdOnStart").AddComponent<ShowAdOnStart>();

		// One array of three materials is shared by SkyboxChanger and RandomBackgroundScript, so
		// both refer to the same material objects.
		var skyboxes = new[] { "Sky Day", "Sky Dusk", "Sky Night" }.Select(n => new Material { name = n }).ToArray();
		var dropdown = Make("SkyboxDropdown");
		dropdown.AddComponent<Dropdown>();
		dropdown.AddComponent<SkyboxChanger>().Skyboxes = skyboxes;
		dropdown.AddComponent<SkyboxRotator>();
		Make("Background").AddComponent<RandomBackgroundScript>().possibleBackgrounds = skyboxes;

		var spawner = Make("Spawner").AddComponent<EmitRandomItem>();
		spawner.transform.position = new Vector3(0, 8, 0);
		// LoadAll gives one placeholder object, outside the scene, for each file in Resources/Shop
		// beside the program, sorted by path. It gives an empty pool when the folder is missing.
		spawner.objectPool = Resources.LoadAll("Shop").Cast<GameObject>().ToArray();
		spawner.startDelay = 1;
		spawner.spawnTimeInterval = 3;

		// The camera is at 0,3,-10, so each cube is about 10.4 units from it. That is well inside
		// the far plane of 1000, so Renderer.isVisible is true for both until they move far away.
		var cubes = new[] { Make("MenuCube1"), Make("MenuCube2") };
		cubes[0].transform.position = new Vector3(-2, 1, 0);
		cubes[1].transform.position = new Vector3(2, 1, 0);
		foreach (var cube in cubes) cube.AddComponent<Renderer>();
		Make("MenuBounds").AddComponent<StartMenuOutOfBounds>().gameObjects = cubes;
	}

	static void Play() {
		var cam = Make("Main Camera");
		// With the Euler angles of 90,0,0 below, the camera looks straight down on the board from
		// a height of 10.
		cam.transform.position = new Vector3(0, 10, 0);
		cam.transform.eulerAngles = new Vector3(90, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<VignetteAndChromaticAberration>();
		cam.AddComponent<ShakeCamera>();

		var obstacles = Make("ObstacleEmitter");
		obstacles.transform.position = new Vector3(8, 1, 0);
		// A turn of 270 about y points this emitter's forward from +z to -x, toward the centre.
		// The particle systems move nothing, so the hit command delivers their collisions.
		obstacles.transform.eulerAngles = new Vector3(0, 270, 0);
		obstacles.AddComponent<ParticleSystem>().startSpeed = 5;
		var diamonds = Make("DiamondEmitter");
		diamonds.transform.position = new Vector3(-8, 1, 0);
		diamonds.AddComponent<ParticleSystem>().startSpeed = 5;

		var playPanel = Make("PlayPanel");
		// The game-over panel starts inactive, so its labels are hidden from Show and
		// GameObject.Find until it is activated.
		var gameOverPanel = Make("GameOverPanel", active: false);
		var progress = Make("ProgressSlider", playPanel);
		progress.AddComponent<Slider>();

		var platform = Make("Platform");
		platform.transform.position = new Vector3(0, 0.5f, 0);
		platform.AddComponent<Rigidbody>();
		platform.AddComponent<PlatformControllerScript>();
		// The drag effect is a child of the platform, so its world position follows the
		// platform's.
		var dragEffect = Make("DragEffect", platform);
		dragEffect.AddComponent<ParticleSystem>();
		dragEffect.AddComponent<AudioSource>();
		dragEffect.AddComponent<TrailSound>().sound = Clip("Trail");

		// The companion starts inactive. UnlocksScript reaches it through its chicken field.
		var chicken = Make("Chicken", active: false);
		chicken.transform.position = new Vector3(1, 1, 0);
		chicken.AddComponent<Rigidbody>();
		chicken.AddComponent<CompanionCollisionScript>().obstacleParticleSystem = obstacles;

		var timeSlider = Make("TimeSlider", active: false);
		timeSlider.AddComponent<Slider>().value = 0.5f;
		timeSlider.AddComponent<TimeSliderScript>();

		// GameManager holds the game logic and the unlocks. The player's hit script, the bounds
		// and the score zone reach it through their gameManager fields.
		var manager = Make("GameManager");
		var logic = manager.AddComponent<GameLogicScript>();
		logic.cam = cam;
		logic.obstacleEmitter = obstacles;
		logic.diamondEmitter = diamonds;
		logic.playPanel = playPanel;
		logic.gameOverPanel = gameOverPanel;
		logic.progressSlider = progress;
		logic.scoreTexts = new[] { Label("ScoreText", "0", playPanel) };
		logic.levelText = Label("LevelText", "", playPanel);
		logic.gameOverText = Label("GameOverText", "GAME OVER", gameOverPanel);
		logic.gameOverScoreTexts = new[] { Label("FinalScoreText", "", gameOverPanel), Label("HighscoreText", "", gameOverPanel) };
		logic.pointsTexts = new[] { Label("TotalPointsText", "", gameOverPanel) };
		logic.startCountSound = Clip("Beat");
		logic.pointSound = Clip("SpeedUp");
		logic.gameoverSound = Clip("GameOver");
		logic.gameWonSound = Clip("GameWon");
		logic.diamondSound = Clip("Diamond");
		logic.highscoreSound = Clip("Highscore");
		var unlocks = manager.AddComponent<UnlocksScript>();
		unlocks.timeControlSlider = timeSlider;
		unlocks.obstacleMaterial = new Material { name = "Obstacle" };
		unlocks.chicken = chicken;
		unlocks.particleDragEffect = dragEffect;

		var player = Make("Player");
		player.transform.position = new Vector3(0, 1, 0);
		player.AddComponent<Rigidbody>();
		var hits = player.AddComponent<OnCollisionScript>();
		hits.gameManager = manager;
		hits.obstacleParticleSystem = obstacles;
		hits.diamondParticleSystem = diamonds;
		hits.obstacleHitSound = Clip("Hit");
		hits.diamondPickupSound = Clip("Pickup");
		// The shadow is a child of the player and moves with it.
		Make("Shadow", player).AddComponent<LookDown>();

		var bounds = Make("Bounds").AddComponent<OutOfBoundsScript>();
		bounds.playerObject = player;
		bounds.gameManager = manager;
		Make("ScoreZone").AddComponent<PSScoreIncrementScript>().gameManager = manager;

		// Play builds its own MenuController, and here it gets a pause cover that starts hidden.
		var menuObject = Make("MenuController");
		menuObject.AddComponent<AudioSource>();
		var menu = menuObject.AddComponent<MenuControllerScript>();
		menu.uiSound1 = Clip("Click");
		menu.pauseCover = Make("PauseCover", active: false);
	}

	static void Shop() {
		// The shop reads the same Shop folder as the StartMenu spawner. Its MenuController gets no
		// sound or texts.
		var shop = Make("Shop").AddComponent<ShopManager>();
		shop.folderName = "Shop";
		shop.distanceBetweenItems = 3;
		Make("MenuController").AddComponent<MenuControllerScript>();
	}
}
