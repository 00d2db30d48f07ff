/*
 * Each test plays the game by feeding text commands to Program.Command, the way the console
 * program does, and then checks what those commands leave behind. The checks read objects in
 * Engine.objects, the static Constants flags, PlayerPrefs, Time.timeScale and the error stream
 * captured in log. The static constructor registers the scenes once. Every test then calls Start,
 * which resets the shared state and sends the first command, and uses Run for the later commands.
 * Because that state is static and shared, the assembly attribute turns off xUnit's parallel test
 * runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test drives the game as the console program does: it loads a scene through its builders,
/// types the player's commands and asserts on what they leave behind.
/// </summary>
public class GameTests {

	/// <summary>
	/// Replaced on every Start, so it holds only what was written to the error stream since then;
	/// tests look in it for the banner and interstitial ad lines.
	/// </summary>
	static StringWriter log;

	/// <summary>
	/// Runs once for the class, before the first Start loads any scene.
	/// </summary>
	static GameTests() { Scenes.Register(); }

	/// <summary>A fresh session: no prefs, no flags left by another test, normal speed; then the first command.</summary>
	static string Start(string command) {
		// The new writer becomes the error stream before anything loads, so messages written
		// during the menu load and the first command are captured too.
		log = new StringWriter();
		Console.SetError(log);
		// Prefs are emptied before the menu scene loads, so that load and everything after it
		// begin from no saved settings.
		PlayerPrefs.values.Clear();
		Program.Command("scene MainMenuScene");
		// These flags are cleared after the menu load, so neither an earlier test nor that load
		// can leave them set for the first command.
		Constants.isLevel5 = Constants.isLevel6 = Constants.SuicideCheck = Constants.isGameSlow = false;
		Application.quitRequested = false;
		// Earlier tests end with the time scale at 0 or 0.3, so it goes back to 1 here.
		Time.timeScale = 1;
		return Program.Command(command);
	}

	static string Run(params string[] commands) {
		string answer = null;
		// Only the last command's answer is returned, and null when no command is given. So a
		// check like the one on the Home button tap sees only the answer to that final tap.
		foreach (string command in commands) answer = Program.Command(command);
		return answer;
	}

	/// <summary>
	/// First throws when no object has the name, which is why removed objects are checked with
	/// DoesNotContain instead. Get returns null when the object lacks the component, and Clones
	/// counts names carrying the "(Clone)" suffix that Instantiate adds.
	/// </summary>
	static GameObject Obj(string name) { return Engine.objects.First(g => g.name == name); }
	static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
	static int Clones(string name) { return Engine.objects.Count(g => g.name == name + "(Clone)"); }

	/// <summary>Kills both level-1 enemies: a body shot, then, once the buttons and the look are back, a head shot.</summary>
	static void CompleteLevel1() {
		Start("level 1");
		// The first aim and shot match the body shot in the test that sees PlayButtons return
		// after about 2.5 s, and the 5 s wait is well past that before the second shot.
		Run("wait 1.1", "look 0 -1", "fire", "wait 5", "look 1 1", "fire", "wait 1");
	}

	[Fact]
	public void MainMenu_starts_music_toggles_settings_prompts_exit_opens_links_and_plays() {
		Start("scene MainMenuScene");
		Assert.True(Get<AudioSource>("MainMenu").isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.GAME_MUSIC));
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));

		// Tapping an On button switches that setting off; the Off buttons show and both prefs read
		// 0.
		Run("tap SoundOnButton", "tap MusicOnButton");
		Assert.True(Obj("SoundOffButton").activeSelf && Obj("MusicOffButton").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.GAME_SOUNDS));
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.GAME_MUSIC));
		Assert.False(Get<AudioSource>("MainMenu").isPlaying);
		Run("tap MusicOffButton");
		Assert.True(Get<AudioSource>("MainMenu").isPlaying);

		Run("key Escape");
		Assert.True(Obj("ExitBackGround").activeSelf);
		Run("tap no");
		Assert.False(Obj("ExitBackGround").activeSelf);
		Assert.Contains("opened https://play.google.com/store/apps/details?id=com.example.sniper", Run("tap RateButton"));
		Assert.Contains("opened https://play.google.com/store/apps/developer", Run("tap MoreApps"));

		Run("tap PlayButton");
		Assert.True(Obj("loadingIMg").activeSelf);
		// Loading is not finished 0.5 s after the tap, but the level selection scene is showing by
		// 1.2 s.
		Assert.Contains("[MainMenuScene]", Run("wait 0.5"));
		Assert.Contains("[LevelSelectionNew]", Run("wait 0.7"));

		Run("scene MainMenuScene", "key Escape");
		Assert.Contains("quit", Run("tap yes"));
	}

	[Fact]
	public void Level_start_sets_target_time_group_props_position_and_banner() {
		Start("level 6");
		Assert.Equal(1, Constants.TargetNoOfLevelEnemies);
		// This range fits the timeout test, where 14.8 s is still in play and 15.1 s is game over.
		Assert.InRange(Constants.targetTime, 14.9f, 15f);
		Assert.True(Obj("LevelGroup6").activeSelf);
		Assert.False(Obj("LevelGroup1").activeSelf);
		Assert.False(Obj("Car3Level9").activeSelf || Obj("Car5Level4").activeSelf);
		Assert.Equal(Obj("Position6").transform.position.x, Obj("Player").transform.position.x);
		Assert.Equal("0/1", Get<TextMesh>("KillsText").text);
		Assert.Contains("Ad: banner top left", log.ToString());
	}

	[Fact]
	public void Firing_alarms_enemies_stuns_look_limits_shots_and_reloads() {
		Start("level 1");
		Run("wait 1.1", "look 0.5 0", "fire");
		Assert.Equal("Shoot", Get<Animation>("SniperGun").playing);
		Assert.True(Get<CivilFighterEnemyScript>("Enemy1_2").isStartFiring);
		Assert.Equal(1, Clones("BulletHole"));
		// A second shot fired at once adds no bullet hole, so the count stays at 1.
		Run("fire");
		Assert.Equal(1, Clones("BulletHole"));
		// The same turn gives a yaw of 15 in a fresh level, so here, just after firing, the look
		// turns half as far.
		Assert.Contains("(0.00, 7.50, 0.00)", Run("look 1 0"));
		Run("wait 1.1");
		Assert.Equal("Bolt", Get<Animation>("SniperGun").playing);
		// Both sounds go through the SoundManager's one-shots, the shot first and the reload
		// second.
		Assert.Equal(new[] { "SniperGun", "Reload" }, Get<AudioSource>("SoundManager").oneShots);
	}

	[Fact]
	public void Head_shot_on_civil_fighter_kills_it_slows_time_and_sends_the_bullet() {
		Start("level 1");
		// No look command is sent, so the default aim counts as a head shot.
		Run("wait 1.1", "fire", "wait 0.1");
		Assert.Equal(1, Constants.NoOfEnemiesDestroyed);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.False(Obj("PlayButtons").activeSelf);
		Assert.True(Obj("Bullet(Clone)").transform.position.z > Obj("Spawner").transform.position.z);
	}

	[Fact]
	public void Body_shot_on_civil_fighter_plays_death_and_brings_buttons_back_after_2_5_s() {
		Start("level 1");
		Run("wait 1.1", "look 0 -1", "fire");
		Assert.Equal("Death", Get<Animation>("Enemy1_1").playing);
		Assert.False(Obj("PlayButtons").activeSelf);
		// The buttons are still hidden at 2.4 s and shown at 2.6 s, which brackets the 2.5 s in
		// the test name.
		Run("wait 2.4");
		Assert.False(Obj("PlayButtons").activeSelf);
		Run("wait 0.2");
		Assert.True(Obj("PlayButtons").activeSelf);
	}

	[Fact]
	public void Test_target_becomes_a_ragdoll() {
		Start("level 1");
		Run("wait 1.1", "look -2 0", "fire", "wait 0.1");
		Assert.Equal(1, Clones("Ragdoll"));
		// The target is checked with DoesNotContain because Obj would throw once it is gone.
		Assert.DoesNotContain(Engine.objects, g => g.name == "TestTarget");
	}

	[Fact]
	public void Level_3_and_8_targets_run_when_you_fire() {
		Start("level 3");
		Run("wait 1.1", "look 0 1", "fire", "wait 1");
		Assert.Equal(3, Get<hoMove>("Civilian_MaleTarget").speed);
		Assert.Equal("Run", Get<Animation>("Civilian_MaleTarget").playing);
		// After 1 s of running the target is past z 12.
		Assert.True(Obj("Civilian_MaleTarget").transform.position.z > 12);
		Run("level 8", "fire");
		// GameObject.Find matches only active objects, unlike Obj, so an inactive object of the
		// same name could not be picked here.
		Assert.Equal(1, GameObject.Find("EnemySoldier").GetComponent<hoMove>().speed);
	}

	[Fact]
	public void Level_6_miss_kills_the_salesman_and_ends_the_game() {
		Start("level 6");
		// A miss leads to the soldier's rifle shot and a ragdoll within 1.1 s, but the game-over
		// layer only shows 0.6 s later.
		Run("wait 1.1", "look 0.5 0", "fire", "wait 1.1");
		Assert.Equal("Shot_Rifle", Get<Animation>("EnemySoldier").playing);
		Assert.Equal(1, Clones("Ragdoll"));
		Assert.False(Constants.isGameOver);
		Run("wait 0.6");
		Assert.True(Obj("GameOverLayer").activeSelf);
	}

	[Fact]
	public void Level_8_body_shot_ends_the_game() {
		Start("level 8");
		Run("wait 1.1", "look 0 -1", "fire", "wait 0.1");
		Assert.True(Constants.EndPointCheck);
		Assert.True(Obj("GameOverLayer").activeSelf);
		// A game over stops time completely, unlike the 0.3 slow motion of a kill.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Tower_head_shot_kills_shows_a_kill_camera_and_slows_time_for_one_scaled_second() {
		Start("scene Level5");
		Run("wait 1.1", "fire");
		EnemySoldierTowers tower = Get<EnemySoldierTowers>("Tower7");
		Assert.True(tower.isDestroyed && tower.SoldierHealth <= 0);
		Assert.Equal("Death", Get<Animation>("Tower7").playing);
		Assert.Single(Engine.objects, g => g.name.StartsWith("Tower7Camera") && g.activeSelf);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.False(Obj("ZoomView").activeSelf);
		// If wait counts unscaled seconds, 3.4 s at scale 0.3 is 1.02 scaled seconds, just past
		// the one scaled second of slow motion.
		Run("wait 3.4");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Obj("ZoomView").activeSelf);
		Assert.DoesNotContain(Engine.objects, g => g.name == "Tower7");
	}

	[Fact]
	public void Second_hit_on_a_dead_tower_soldier_does_not_count_twice() {
		Start("scene Level5");
		// The second shot comes after the kill, once the look returns.
		Run("wait 1.1", "look 0 -1", "fire", "wait 1.1", "fire");
		// The second hit still lowers the health, here to -100, but the kill count stays at 1.
		Assert.Equal(-100, Get<EnemySoldierTowers>("Tower7").SoldierHealth);
		Assert.Equal(1, Get<GameControllerLevel5>("GameController").NoOfEnemiesDestroyed);
	}

	[Fact]
	public void Reaching_the_kill_target_completes_the_level() {
		CompleteLevel1();
		Assert.Equal(2, Constants.NoOfEnemiesDestroyed);
		Assert.Equal(2, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
		Assert.False(Obj("PlayButtons").activeSelf || Obj("HealthBar").activeSelf);
		Assert.True(Obj("LevelCompleteLayer").activeSelf);
	}

	[Fact]
	public void Completion_needs_every_kill_and_health_above_0_and_health_at_0_ends_the_game() {
		Start("level 1");
		// Setting Constants directly skips the shooting; each 0.1 s wait runs the game frames that
		// read the new values.
		Constants.NoOfEnemiesDestroyed = 1;
		Run("wait 0.1");
		Assert.False(Constants.IsLevelCompleted);
		Constants.NoOfEnemiesDestroyed = 2;
		Constants.PlayerHealth = 0;
		Run("wait 0.1");
		Assert.False(Constants.IsLevelCompleted);
		Assert.True(Obj("GameOverLayer").activeSelf);
		// Two kills in one frame from one below the target.
		Start("level 1");
		// The level-1 target is two kills, so three passes it; completion does not need the count
		// to equal the target exactly.
		Constants.NoOfEnemiesDestroyed = 3;
		Run("wait 0.1");
		Assert.True(Constants.IsLevelCompleted);
	}

	[Fact]
	public void Time_running_out_ends_the_game_and_stops_time() {
		Start("level 6");
		Run("wait 14.8");
		Assert.False(Constants.isGameOver);
		Run("wait 0.3");
		Assert.True(Obj("GameOverLayer").activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Blood_flashes_at_low_health_and_health_below_0_ends_the_game() {
		Start("level 7");
		// The miss draws fire from the enemy, and 2.1 s later the health is 30.
		Run("wait 1.1", "look 0.5 0", "fire", "wait 2.1");
		Assert.Equal(30, Constants.PlayerHealth);
		Run("wait 0.3");
		Assert.True(Obj("onScreenBlood").activeSelf);
		Assert.Equal(1, Get<Renderer>("onScreenBlood").material.color.a);
		// The blood layer shows at full alpha and fades to 0 within 1.4 s.
		Run("wait 1.4");
		Assert.Equal(0, Get<Renderer>("onScreenBlood").material.color.a);
		Assert.False(Constants.isGameOver);
		Run("wait 0.3");
		Assert.True(Obj("GameOverLayer").activeSelf);
		// Shot down while the gun keeps the buttons hidden after a head shot.
		Start("level 7");
		Run("wait 1.1", "fire", "wait 14");
		Assert.True(Obj("GameOverLayer").activeSelf);
	}

	[Fact]
	public void Zoom_button_toggles_scope() {
		Start("level 1");
		Run("tap ZoomButton", "wait 2");
		// The field of view eases from 60 to 10 over the 2 s wait, and back again after the second
		// tap.
		Assert.InRange(Get<Camera>("PlayerCamera").fieldOfView, 10, 10.1f);
		Assert.False(Get<MeshRenderer>("SniperGun").enabled);
		Assert.True(Obj("CrossHairLarge").activeSelf && !Obj("CrossHairSmall").activeSelf);
		// While zoomed the look has noise and a lower horizontal sensitivity. Unzoomed, the noise
		// is off and the vertical sensitivity is 20.
		Assert.True(Get<MouseLooking>("Player").Noise);
		Assert.Equal(2.5f, Get<MouseLooking>("Player").sensitivityX);
		Run("tap ZoomButton", "wait 2");
		Assert.InRange(Get<Camera>("PlayerCamera").fieldOfView, 59.9f, 60);
		Assert.True(Get<MeshRenderer>("SniperGun").enabled);
		Assert.False(Get<MouseLooking>("Player").Noise);
		Assert.Equal(20, Get<MouseLooking>("Player").sensitivityY);
	}

	[Fact]
	public void Pause_resume_retry_and_home() {
		Start("level 1");
		Run("tap PauseButton");
		Assert.True(Obj("GamePausedLayer").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Run("tap ResumeButton");
		Assert.False(Obj("GamePausedLayer").activeSelf);
		Assert.Equal(1, Time.timeScale);
		GameObject controller = Obj("GameController");
		Run("tap PauseButton", "tap RetryButton");
		// Retry reloads the level, so the controller object found before the tap is no longer the
		// one found after it.
		Assert.NotSame(controller, Obj("GameController"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("[MainMenuScene]", Run("tap PauseButton", "tap HomeButton"));
		// No interstitial ad is logged for pausing, resuming, retrying from the pause layer or
		// going home.
		Assert.DoesNotContain("interstitial", log.ToString());
	}

	[Fact]
	public void Retry_after_game_over_shows_an_interstitial() {
		Start("level 6");
		// 15.1 s is past the level-6 time limit, so the game-over layer and its retry button are
		// showing.
		Run("wait 15.1");
		// The answer names Level1 although level 6 was being played.
		Assert.Contains("[Level1]", Run("tap GameOverRetryButton", "wait 0.1"));
		Assert.Contains("Ad: interstitial", log.ToString());
		Assert.False(Constants.isGameOver);
	}

	[Fact]
	public void Level_complete_next_shows_an_interstitial_and_loads_level_selection() {
		CompleteLevel1();
		Assert.Contains("[LevelSelectionNew]", Run("tap LevelCompleteNextButton"));
		Assert.Contains("Ad: interstitial", log.ToString());
	}

	[Fact]
	public void Health_bar_shrinks_per_hit_refills_at_full_health_and_hides_after_game_over() {
		Start("scene Level5");
		Run("wait 1.1", "look 0.5 0", "fire", "wait 2.1");
		// Each enemy hit takes a tenth off the bar: 1 becomes 0.9, then 0.8 after the next hit
		// about 2 s later.
		Assert.Equal(0.9f, Obj("HealthBar").transform.localScale.x, 3);
		Run("wait 2");
		Assert.Equal(0.8f, Obj("HealthBar").transform.localScale.x, 3);
		Constants.PlayerHealth = Constants.playerTotalHealth;
		Run("wait 0.1");
		Assert.Equal(1, Obj("HealthBar").transform.localScale.x);
		// From 10 the next hit brings the health to 0, which ends the game.
		Constants.PlayerHealth = 10;
		Run("wait 2");
		Assert.Equal(0, Constants.PlayerHealth);
		Assert.True(Obj("GameOverLayer").activeSelf);
		// The bar stays visible right after game over, and is hidden only after the pause and
		// resume and another 2.2 s.
		Assert.True(Obj("HealthBar").activeSelf);
		Run("tap PauseButton", "tap ResumeButton", "wait 2.2");
		Assert.False(Obj("HealthBar").activeSelf);
	}

	[Fact]
	public void Sound_manager_follows_the_prefs_set_in_the_menu() {
		Start("scene MainMenuScene");
		// With both settings switched off in the menu, the level's SoundManager plays no music and
		// records no one-shots even after a shot.
		Run("tap SoundOnButton", "tap MusicOnButton", "level 1", "wait 1.1", "fire", "wait 1.1");
		Assert.False(Get<AudioSource>("SoundManager").isPlaying);
		Assert.Empty(Get<AudioSource>("SoundManager").oneShots);
		// Going through the menu again before the level leaves the SoundManager playing.
		Run("scene MainMenuScene", "level 1");
		Assert.True(Get<AudioSource>("SoundManager").isPlaying);
	}

	[Fact]
	public void Level_5_controller_counts_kill_events_unlocks_slides_the_layer_and_stops_time() {
		Start("scene Level5");
		// Starting from 5 unlocked levels, completing level 5 should raise the count to 6.
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, 5);
		for (int i = 0; i < 24; i++) EventBroadcaster.EnemySoldierDestroyed();
		Run("wait 0.5");
		// 24 kill events give 24 of the 25 kills the level needs.
		Assert.Equal("24/25", Get<TextMesh>("KillsText").text);
		Assert.False(Constants.IsLevelCompleted);
		// Two kills in one frame pass the target.
		EventBroadcaster.EnemySoldierDestroyed();
		EventBroadcaster.EnemySoldierDestroyed();
		Run("wait 0.5");
		Assert.Equal(6, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
		// Right after completion time still runs at 1; 2 s later the completion layer has slid to
		// y 1000 and time is stopped.
		Assert.Equal(1, Time.timeScale);
		Run("wait 2");
		Assert.Equal(1000, Obj("LevelCompleteLayer").transform.position.y, 3);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("[MainMenuScene]", Run("tap LevelCompleteHomeButton"));
	}

	[Fact]
	public void Mouse_look_turns_the_player_within_the_Y_limits_and_the_ray_follows() {
		Start("level 1");
		// One unit of horizontal look turns the player 15 degrees in yaw.
		Assert.Contains("(0.00, 15.00, 0.00)", Run("look 1 0"));
		// 300 is -60 in the stub's 0 to 360 euler range, the pitch reached after a large upward
		// look.
		Assert.Contains("(300.00, 15.00, 0.00)", Run("look 0 5"));
		// Looking back down and firing kills Enemy1_2, so the shot ray follows the turned view.
		Run("look 0 -5", "wait 1.1", "fire");
		Assert.Equal("Death", Get<Animation>("Enemy1_2").playing);
	}

	[Fact]
	public void Tween_samples_move_turn_and_draw_their_info() {
		Start("scene iTweenSamples");
		Run("wait 1.1");
		// After 1.1 s the move sample has barely left -3; by 2.1 s it has almost reached -2.
		Assert.InRange(Obj("MoveSample").transform.position.x, -3, -2.95f);
		Assert.InRange(Obj("RotateSample").transform.localEulerAngles.x, 1, 89);
		Run("wait 1");
		Assert.InRange(Obj("MoveSample").transform.position.x, -2.05f, -2);
		// Clicking a GUI text answers with the labels drawn that frame and with the link it
		// opened.
		string answer = Run("click http://itween.pixelplacement.com");
		Assert.Contains("gui: iTween can spin", answer);
		Assert.Contains("opened http://itween.pixelplacement.com", answer);
	}

	[Fact]
	public void Timer_subtracts_paused_time_and_toggles_once_per_period() {
		// The timer is built directly on a new object, and timeSinceLevelLoad is set by hand in
		// place of letting frames pass.
		Timer timer = new GameObject("Stopwatch").AddComponent<Timer>();
		Time.timeSinceLevelLoad = 5;
		timer.StartTimer();
		Time.timeSinceLevelLoad = 10;
		timer.pause();
		Time.timeSinceLevelLoad = 13;
		timer.resume();
		Time.timeSinceLevelLoad = 20;
		// Started at 5 and paused from 10 to 13, so at 20 the elapsed time is 20 - 5 - 3 = 12.
		Assert.Equal(12, timer.GetElapsedTime());

		timer.Stop();
		timer.SetTimeDuration(2);
		// Restarted at 20 with a 2 s period, the timer toggles at 22 and next at 24.
		timer.StartTimer();
		Time.timeSinceLevelLoad = 21.9f;
		Assert.False(timer.Toggle());
		Time.timeSinceLevelLoad = 22;
		Assert.True(timer.Toggle());
		// A second call at the same moment is false, so each period toggles only once.
		Assert.False(timer.Toggle());
		Time.timeSinceLevelLoad = 24;
		Assert.True(timer.Toggle());
	}
}
