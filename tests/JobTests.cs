/*
 * xUnit tests that drive the game through text commands and check its scenes, saved prefs, ads and
 * social posts. Each test starts from Launch, which points PlayerPrefs at a fresh temporary file
 * and starts the game, or from Play, which also marks the first run done and enters a level. Run
 * then feeds commands such as click, wait, drag, hit and move to Program.Execute in order, and the
 * assertions read objects back through Find and Get. Output captures whatever those commands print
 * to the console. The tests share the engine's static state, so the assembly attribute below runs
 * them one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of shared/JOBS.md, then the rules they rest on, run as the example runs them.</summary>
public class JobTests {
	/// <summary>
	/// Key of the top-score leaderboard, read back from UnityEngine.Social.scores after a game
	/// ends.
	/// </summary>
	const string TopScores = "LEADERBOARD_TOP_SCORES_ID";

	// Launches the game on a new save holding these prefs.
	static void Launch(params (string key, int value)[] prefs) {
		// A new temp file per launch means no prefs carry over between tests; calling
		// Scenes.Launch again without this, as Job01 does, keeps the same save.
		PlayerPrefs.UseFile(Path.GetTempFileName());
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		Scenes.Launch();
	}

	// Launches after the first run and starts a level.
	static void Play(params (string key, int value)[] prefs) {
		// FirstPlay 1 skips the first-run instructions; being appended last, it overrides any
		// FirstPlay the caller passed.
		Launch(prefs.Append(("FirstPlay", 1)).ToArray());
		// The 0.1 s wait lets the Play scene load before the test inspects it.
		Run("click MenuController OnPlayClick", "wait 0.1");
	}

	/// <summary>
	/// Commands run in the given order, and one that throws stops the rest.
	/// </summary>
	static void Run(params string[] commands) {
		foreach (string c in commands) Program.Execute(c);
	}

	static string Output(params string[] commands) {
		var before = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// The console is restored in finally so that a failing command cannot leave later tests
		// writing into this discarded writer.
		try { Run(commands); } finally { Console.SetOut(before); }
		return output.ToString();
	}

	/// <summary>
	/// Passing true includes inactive objects, so tests can assert that a panel is hidden; First
	/// throws when no object has the name.
	/// </summary>
	static GameObject Find(string name) => Object.FindObjectsOfType<GameObject>(true).First(g => g.name == name);
	static T Get<T>(string name) => Find(name).GetComponent<T>();
	static string Text(string name) => Get<Text>(name).text;
	/// <summary>
	/// Reads the live score field, so its value moves on as waits run.
	/// </summary>
	static int Score => Get<GameLogicScript>("GameManager").score;

	[Fact]
	public void Job01_FirstLaunchShowsInstructionsLaterOnesTheLevel() {
		Launch();
		Assert.True(Find("InstructionsText").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
		// Same save file: this second launch sees the FirstPlay 1 written by the first.
		PlayerPrefs.SetInt("Level", 3);
		Scenes.Launch();
		Assert.False(Find("InstructionsText").activeSelf);
		Assert.Equal("Level 3", Text("LevelText"));
	}

	[Fact]
	public void Job02_MenuShowsSavedPointsAndTheirDragEffect() {
		Launch(("FirstPlay", 1), ("Points", 25000));
		Assert.Equal("25000", Text("PointsText"));
		var effect = Get<ParticleSystem>("Points");
		// 25000 saved points give 250 particles, points / 100; Job12 shows the same ratio on
		// DragEffect, where 2000 gives 20.
		Assert.Equal(250, effect.maxParticles);
		Assert.Equal(250, effect.emission.rate.constant);
	}

	[Fact]
	public void Job03_InfoUnlocksAndRatePanels() {
		Launch(("FirstPlay", 1));
		// The info panel closes between 4.9 and 5.1 s after it opens.
		Run("click MenuController OnInformationClick", "wait 4.9");
		Assert.True(Find("InstructionsText").activeSelf);
		Run("wait 0.2");
		Assert.False(Find("InstructionsText").activeSelf);
		// Two clicks open the panel and close it again.
		Run("click MenuController OnInformationClick", "click MenuController OnInformationClick");
		Assert.False(Find("InstructionsText").activeSelf);
		Run("click MenuController OnUnlocksClick");
		Assert.True(Find("UnlocksText").activeSelf);
		Run("click MenuController OnUnlocksClick");
		Assert.False(Find("UnlocksText").activeSelf);
		Assert.Contains("play.google.com/store/apps/details?id=", Output("click MenuController OnRateClick"));
	}

	[Fact]
	public void Job04_LevelScoresAfterTheCountdownAndSpeedsUp() {
		Play(("Level", 2));
		Assert.Equal("Play", Engine.scene);
		Assert.Equal("LEVEL 2", Text("LevelText"));
		var vignette = Get<VignetteAndChromaticAberration>("Main Camera");
		// The vignette starts near 0.9 and is off a second later.
		Assert.InRange(vignette.intensity, 0.85f, 0.95f);
		Run("wait 1");
		Assert.False(vignette.enabled);
		// Both emitters are seeded with the level number, 2.
		Assert.Equal(2u, Get<ParticleSystem>("ObstacleEmitter").randomSeed);
		Assert.Equal(2u, Get<ParticleSystem>("DiamondEmitter").randomSeed);
		Run("wait 1.7");
		Assert.Equal("0", Text("ScoreText"));
		Run("wait 8.3");
		// Two speed-ups by now; the slider and the score come from the same tick.
		float seconds = Get<Slider>("ProgressSlider").value * (15 + 5 * 2 - 3);
		// Level 2 gives 15 + 10 - 3 = 22, so a slider of 0.36 means 7.92 s; the range absorbs
		// frame steps.
		Assert.InRange(seconds, 7.7f, 8.1f);
		// For example, 7.92 s gives (int)8.712 = 8.
		Assert.Equal(((int)(1.1f * seconds)).ToString(), Text("ScoreText"));
		Assert.Equal(5.4f, Get<ParticleSystem>("ObstacleEmitter").startSpeed, 4);
		Assert.Equal(5.4f, Get<ParticleSystem>("DiamondEmitter").startSpeed, 4);
		Assert.Equal(3f, Get<ParticleSystem>("DiamondEmitter").emission.rate.constant, 4);
		Run("wait 14");
		// By 25 s in total the slider is full.
		Assert.Equal(1f, Get<Slider>("ProgressSlider").value, 1);
	}

	[Fact]
	public void Job05_DragMovesThePlatformDraggerAtItsHeight() {
		Play();
		Run("drag 540 900 540 1100");
		var dragger = Find("Platform dragger").transform;
		// Each held frame adds the distance from the press: 0 + 20 + ... + 200 pixels of 1920.
		Assert.Equal(1100f / 1920, dragger.position.x, 4);
		Assert.Equal(0, dragger.position.z, 4);
		Run("drag 540 900 740 900");
		// A sideways drag of 200 px gives the same 1100 sum, divided by the screen width, along -z
		// and leaves x as it was.
		Assert.Equal(-1100f / 1080, dragger.position.z, 4);
		Assert.Equal(1100f / 1920, dragger.position.x, 4);
		// The dragger's height stays at 0.5 whichever way it is dragged.
		Assert.Equal(0.5f, dragger.position.y);
	}

	[Fact]
	public void Job06_ObstacleShakesAndPushesDiamondScores() {
		Play();
		var cam = Find("Main Camera").transform;
		Run("hit Player ObstacleEmitter", "wait 0.1");
		// The camera is off its rest height 0.1 s after the hit and back at (0, 10, 0) 0.3 s
		// later.
		Assert.NotEqual(10f, cam.position.y);
		Run("wait 0.3");
		Assert.Equal(new Vector3(0, 10, 0).ToString(), cam.position.ToString());
		// The way the emitter faces, (-1, 0, 0), x speed 5 / 5, as a force over one physics step.
		Assert.Equal("(-0.02, 0.00, 0.00)", Get<Rigidbody>("Player").velocity.ToString());
		Run("hit Player DiamondEmitter", "wait 3.35");
		Assert.Equal(2, Score);
	}

	[Fact]
	public void Job07_CompanionIsPushedByObstacles() {
		Play(("Points", 200));
		Run("hit Chicken DiamondEmitter");
		// A diamond leaves the chicken still; an obstacle gives it the same push the player gets
		// in Job06.
		Assert.Equal(0, Get<Rigidbody>("Chicken").velocity.x);
		Run("hit Chicken ObstacleEmitter");
		Assert.Equal("(-0.02, 0.00, 0.00)", Get<Rigidbody>("Chicken").velocity.ToString());
	}

	[Fact]
	public void Job08_ScoreZoneAddsOnePerParticle() {
		Play();
		Run("wait 5");
		int before = Score;
		// After 5 s scoring is under way, and one obstacle particle in ScoreZone adds exactly one.
		Run("hit ScoreZone ObstacleEmitter");
		Assert.Equal(before + 1, Score);
		// The point stays when the score is next worked out, at multiplier 1.05.
		Run("wait 0.3");
		// Level 1 gives 15 + 5 - 3 = 17; for example, a slider of 0.3 is 5.1 s, and (int)(1.05 *
		// 5.1) + 1 = 6.
		Assert.Equal((int)(1.05f * Get<Slider>("ProgressSlider").value * 17) + 1, Score);
	}

	[Fact]
	public void Job09_FallEndsTheGameAndSavesPoints() {
		Play(("Points", 50), ("Highscore", 3), ("Level", 4));
		int adsBefore = Advertisement.shown;
		// Fifty-one diamonds push the score past 100, well above the saved highscore of 3.
		for (int i = 0; i < 51; i++) Run("hit Player DiamondEmitter");
		// Moving the player 3 below the platform counts as a fall, and the game-over panel is up
		// 0.3 s later.
		Run("wait 4", "move Player 0 -3 0", "wait 0.3");
		Assert.True(Find("GameOverPanel").activeSelf);
		Assert.Equal(0.1f, Time.timeScale);
		Assert.True(Score > 100);
		Assert.Equal(Score, PlayerPrefs.GetInt("Highscore"));
		Assert.Equal(Score + " NEW!", Text("HighscoreText"));
		Assert.Equal(50 + Score, PlayerPrefs.GetInt("Points"));
		// A lost game keeps the level at 4.
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal(Score, UnityEngine.Social.scores[TopScores]);
		Assert.Equal(100, UnityEngine.Social.achievements["ACHIEVEMENT_ID_PLACEHOLDER"]);
		Assert.Equal(adsBefore + 1, Advertisement.shown);
		// The total first shows the old 50 and reaches 50 + score within 6 s.
		Assert.Equal("50", Text("TotalPointsText"));
		Run("wait 6");
		Assert.Equal((50 + Score).ToString(), Text("TotalPointsText"));
	}

	[Fact]
	public void Job10_SurvivingWinsTheLevelAndALaterFallChangesNothing() {
		Play(("Points", 7));
		// Level 1 is still running at 19.8 s and complete by 20.1 s.
		Run("wait 19.8");
		Assert.False(Find("GameOverPanel").activeSelf);
		Run("wait 0.3");
		Assert.Equal("LEVEL 1 COMPLETE", Text("GameOverText"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal(7 + Score, PlayerPrefs.GetInt("Points"));
		Assert.Equal(Score, UnityEngine.Social.scores[TopScores]);
		// A fall after the win leaves both the text and the saved points unchanged.
		Run("move Player 0 -3 0", "wait 0.5");
		Assert.Equal("LEVEL 1 COMPLETE", Text("GameOverText"));
		Assert.Equal(7 + Score, PlayerPrefs.GetInt("Points"));
	}

	[Fact]
	public void Job11_PauseResumeRestartAndStop() {
		Play();
		Run("click MenuController OnPauseClick", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("PauseCover").activeSelf);
		// Time since load stays under 0.2 through a 1 s wait while paused.
		Assert.True(Time.timeSinceLevelLoad < 0.2f);
		Run("click MenuController OnPauseClick");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("PauseCover").activeSelf);
		// Restarting from pause reloads the level with a time scale of 1 and resets time since
		// load.
		Run("wait 1", "click MenuController OnPauseClick", "click MenuController OnRestartClick", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Time.timeSinceLevelLoad < 0.2f);
		Assert.Equal("Play", Engine.scene);
		Run("click MenuController OnStopClick", "wait 0.1");
		Assert.Equal("StartMenu", Engine.scene);
	}

	[Fact]
	public void Job12_SavedPointsUnlockAll() {
		Play(("Points", 2000));
		// 2000 meets every threshold in UnlocksStartAtTheirThresholds, so all the unlocks and both
		// achievements appear.
		Assert.True(Find("Chicken").activeSelf);
		Assert.True(Find("TimeSlider").activeSelf);
		Assert.Equal(100, UnityEngine.Social.achievements["ACHIEVEMENT_ID_CHICKEN_FRIEND"]);
		Assert.Equal(100, UnityEngine.Social.achievements["ACHIEVEMENT_ID_TIME_CONTROL"]);
		Assert.NotEqual(Color.white.ToString(), Get<UnlocksScript>("GameManager").obstacleMaterial.color.ToString());
		Assert.Equal(20, Get<ParticleSystem>("DragEffect").maxParticles);
		Assert.Equal(20, Get<ParticleSystem>("DragEffect").emission.rate.constant);
		Assert.Equal(2000, UnityEngine.Social.scores["LEADERBOARD_MOST_GEMS_ID"]);
	}

	[Fact]
	public void Job13_TimeSliderSetsTheTimeScale() {
		Play(("Points", 1000));
		Assert.Equal(1, Time.timeScale);
		Run("click TimeSlider OnSliderChange 0.75");
		// A slider value of 0.75 gives a time scale of 1.5, and the slider keeps its value.
		Assert.Equal(1.5f, Time.timeScale);
		Assert.Equal(0.75f, Get<Slider>("TimeSlider").value);
	}

	[Fact]
	public void Job14_FinishedRewardedAdAddsFortyPoints() {
		Launch(("FirstPlay", 1), ("Points", 120));
		Run("click MenuController OnShowRewardedAdClick", "wait 0.1");
		// With the default result the ad finishes, and the 40 points are saved at once: 120
		// becomes 160.
		Assert.Equal(160, PlayerPrefs.GetInt("Points"));
		Assert.Equal("+40", Text("AddPointsText"));
		Assert.True(Get<Text>("AddPointsText").enabled);
		Run("wait 3");
		// Within 3 s the menu label shows 160 and the +40 is hidden.
		Assert.Equal("160", Text("PointsText"));
		Assert.False(Get<Text>("AddPointsText").enabled);
	}

	[Fact]
	public void Job15_InterstitialWaitsForItsInterval() {
		Play(("Level", 10));
		int ads = Advertisement.shown;
		Run("move Player 0 -3 0", "wait 0.3");
		// The first fall shows an interstitial ad.
		Assert.Equal(ads + 1, Advertisement.shown);
		Run("click MenuController OnRestartClick", "wait 0.1", "move Player 0 -3 0", "wait 0.3");
		// An immediate restart and fall shows none; after a 60 s wait, the next fall shows one.
		Assert.Equal(ads + 1, Advertisement.shown);
		Run("click MenuController OnRestartClick", "wait 60", "move Player 0 -3 0", "wait 0.3");
		Assert.Equal(ads + 2, Advertisement.shown);
	}

	[Fact]
	public void Job15_MenuShowsAnAdAtStartFourTimesInFive() {
		int shown = 0;
		// At four in five, 200 launches expect 160 ads; the range leaves 25 on either side for
		// chance.
		for (int i = 0; i < 200; i++) {
			Launch(("FirstPlay", 1));
			shown += Advertisement.shown;
		}
		Assert.InRange(shown, 135, 185);
	}

	[Fact]
	public void Job16_MusicToggles() {
		Launch(("FirstPlay", 1));
		var music = Get<AudioSource>("Singleton");
		Assert.True(music.isPlaying);
		Run("click MenuController OnToggleMusicClick");
		Assert.False(music.isPlaying);
		Run("click MenuController OnToggleMusicClick");
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void Job17_LeaderboardsAndAchievementsShowWhatWasPosted() {
		Play(("Points", 1000));
		// Stopping returns to the menu, where the posts made for 1000 points are listed.
		Run("click MenuController OnStopClick", "wait 0.1");
		Assert.Contains("LEADERBOARD_MOST_GEMS_ID 1000", Output("click MenuController OnLeaderboardsClick"));
		Assert.Contains("LEADERBOARD_MOST_GEMS_ID 1000", Output("click Singleton ShowTopScores"));
		Assert.Contains("ACHIEVEMENT_ID_TIME_CONTROL 100", Output("click MenuController OnAchievementsClick"));
	}

	[Fact]
	public void Job18_ShopRowStepsAndStopsAtBothEnds() {
		Launch(("FirstPlay", 1));
		Run("click MenuController OnShopClick", "wait 0.5");
		Assert.Equal("Shop", Engine.scene);
		var row = Find("ItemsHolder").transform;
		// The items sit at x 0, 3 and 6 in that order, and the first is turned 30 degrees.
		Assert.Equal(new[] { 0f, 3, 6 }, new[] { "Cube", "Diamond", "Sphere" }.Select(n => Find(n + "(Clone)").transform.position.x));
		Assert.Equal(30, Find("Cube(Clone)").transform.eulerAngles.y, 0);
		// A step left at the start is ignored, so only the step right moves the row, which is
		// partway to -3 after 0.2 s.
		Run("click Shop StepLeft", "click Shop StepRight", "wait 0.2");
		Assert.InRange(row.position.x, -2.9f, -0.1f);
		Run("wait 3", "click Shop StepRight", "wait 3", "click Shop StepRight", "wait 3");
		// Three steps right reach only -6; the third is ignored at the right end.
		Assert.Equal(-6, row.position.x, 3);
		Assert.True(Find("Sphere(Clone)").transform.eulerAngles.y > 0);
		// Two steps left return to 0; the third is ignored even after 20 s.
		Run("click Shop StepLeft", "wait 3", "click Shop StepLeft", "wait 20", "click Shop StepLeft", "wait 1");
		Assert.Equal(0, row.position.x, 3);
	}

	[Fact]
	public void Job19_SkyboxIsRandomThenChosenAndRotated() {
		Launch(("FirstPlay", 1));
		// Launch picks a skybox whose name starts with "Sky ".
		Assert.StartsWith("Sky ", RenderSettings.skybox.name);
		Run("click SkyboxDropdown ChangeSkybox 2");
		Assert.Equal("Sky Night", RenderSettings.skybox.name);
		Assert.Equal(0, RenderSettings.skybox.GetFloat("_Rotation"));
		Run("click SkyboxDropdown ToggleSkyboxRotation", "wait 1");
		// With rotation on, the skybox rotation follows Time.time.
		Assert.Equal(Time.time, RenderSettings.skybox.GetFloat("_Rotation"));
		Run("click SkyboxDropdown ToggleSkyboxRotation", "wait 1");
		// Turned off, the rotation holds while one more second passes, so it lags Time.time by 1,
		// to one decimal place.
		Assert.Equal(Time.time - 1, RenderSettings.skybox.GetFloat("_Rotation"), 1);
	}

	[Fact]
	public void Job20_MenuSceneryAndTrailSound() {
		Launch(("FirstPlay", 1));
		var cam = Find("Main Camera").transform;
		// MenuCube1 is sent far below and turned so the test can see it reset.
		Run("wait 1.1", "move MenuCube1 0 -2000 0");
		Find("MenuCube1").transform.rotation = Quaternion.Euler(0, 45, 0);
		Assert.Single(Object.FindObjectsOfType<Transform>(false), t => t.name.EndsWith("(Clone)") && t.position.y == 8);
		Run("wait 1");
		// A second later MenuCube1 is back at (-2, 1, 0) with no rotation.
		Assert.Equal("(-2.00, 1.00, 0.00) (0.00, 0.00, 0.00)", Find("MenuCube1").transform.position + " " + Find("MenuCube1").transform.eulerAngles);
		// The camera stays at the length of (0, 3, -10), about 10.44, while turned 21 degrees.
		Assert.Equal(new Vector3(0, 3, -10).magnitude, cam.position.magnitude, 3);
		Assert.Equal(21, cam.eulerAngles.y, 0);
		Run("click MenuController OnPlayClick", "wait 0.1");
		Assert.Equal("(90.00, 0.00, 0.00)", Find("Shadow").transform.eulerAngles.ToString());
		var trail = Get<AudioSource>("DragEffect");
		Assert.True(trail.isPlaying);
		var emission = Get<ParticleSystem>("DragEffect").emission;
		emission.enabled = false;
		Run("wait 0.5");
		// With emission off, the trail sound stops within 0.5 s, and it plays again within 0.1 s
		// once emission is back on.
		Assert.False(trail.isPlaying);
		Assert.True(trail.pitch > 0);
		emission.enabled = true;
		Run("wait 0.1");
		Assert.True(trail.isPlaying);
	}

	[Fact]
	public void Job21_SingletonSurvivesLoadsAndASecondCopyGoes() {
		Launch(("FirstPlay", 1));
		var first = Singleton.Instance;
		Run("click MenuController OnPlayClick", "wait 0.1", "click MenuController OnStopClick", "wait 0.1");
		Assert.Same(first, Singleton.Instance);
		// After Play and the menu load again, only one Singleton exists, inactive ones included,
		// and its music still plays.
		Assert.Single(Object.FindObjectsOfType<Singleton>(true));
		Assert.True(Get<AudioSource>("Singleton").isPlaying);
	}

	[Fact]
	public void RewardedAdSkippedOrFailedAddsNothing() {
		foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed }) {
			Launch(("FirstPlay", 1), ("Points", 120));
			// This is set after Launch and before the click, so the ad that this click shows
			// returns the result.
			Advertisement.result = result;
			Run("click MenuController OnShowRewardedAdClick", "wait 2");
			Assert.Equal(120, PlayerPrefs.GetInt("Points"));
			Assert.Equal("120", Text("PointsText"));
		}
	}

	[Fact]
	public void InfoAdAndRatePanelsExcludeEachOther() {
		Launch(("FirstPlay", 1));
		string[] panels = { "InstructionsText", "AdText", "RateText" };
		string[] clicks = { "OnInformationClick", "OnAskAdClick", "OnAskRateClick" };
		for (int open = 0; open < 3; open++) {
			// The 5.1 s wait lets any panel left open close first, as Job03 shows, before one
			// panel is opened and the other two are clicked.
			Run("wait 5.1", "click MenuController " + clicks[open]);
			foreach (string other in clicks.Where(c => c != clicks[open])) Run("click MenuController " + other);
			// Only the panel that was opened is active; clicking the others while it is open
			// doesn't show theirs.
			Assert.Equal(panels.Select((p, i) => i == open), panels.Select(p => Find(p).activeSelf));
		}
	}

	[Fact]
	public void UnlocksStartAtTheirThresholds() {
		// Each threshold, 200, 1000 and 2000, is checked one point below it and exactly at it.
		foreach (int points in new[] { 199, 200, 999, 1000, 1999, 2000 }) {
			Play(("Points", points));
			Assert.Equal(points >= 200, Find("Chicken").activeSelf);
			Assert.Equal(points >= 1000, Find("TimeSlider").activeSelf);
			Assert.Equal(points >= 2000, Get<UnlocksScript>("GameManager").obstacleMaterial.color.ToString() != Color.white.ToString());
		}
	}
}
