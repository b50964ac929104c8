/*
 * Checks the gameplay scene (build scene 3) and the level picker (scene 2) by opening them through
 * GameTest and stepping Engine frames of 1/30 s, so 30 frames stand for one second. GameTest's
 * constructor resets saved values, time scale, skybox and CustomController's static flags before
 * each test. Enter hands a named object's Collider to another object's OnTriggerEnter scripts. The
 * collision and follower classes cover the train's helper scripts, and GameplayTests runs whole
 * sequences of boarding, driving, stopping and the store.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class CollisionTests : GameTest {
	/// <summary>
	/// The BackSide row swaps the colliders: for the back of the train, a FailColliders entry
	/// counts as the station ahead and a DestinationColliders entry as a skipped one.
	/// </summary>
	[Theory]
	[InlineData("Train", "DestinationColliders0", "FailColliders0")]
	[InlineData("BackSide", "FailColliders0", "DestinationColliders0")]
	public void The_station_ahead_and_the_skipped_station_in_each_role (string trigger, string station, string fail) {
		Open<CustomController>(3);
		CollisionController images = Find("Train").GetComponent<CollisionController>();
		Enter(trigger, station);
		Assert.True(CustomController.isDestination);
		Assert.False(CustomController.isFail);
		Assert.True(images.StationAhead.GetComponent<Animation>().isPlaying);
		Assert.False(images.stationSkiped.GetComponent<Animation>().isPlaying);
		Enter(trigger, fail);
		Assert.False(CustomController.isDestination);
		Assert.True(CustomController.isFail);
		Assert.True(images.stationSkiped.GetComponent<Animation>().isPlaying);
	}

	[Theory]
	[InlineData("Train")]
	[InlineData("BackSide")]
	public void Each_sky_trigger_sets_its_skybox (string trigger) {
		Open<CustomController>(3);
		Material[] skyBoxes = Find("Train").GetComponent<CollisionController>().SkyBoxes;
		// Entered out of order, 2 then 0 then 1, so each step must change the skybox and the
		// chosen index must follow the trigger's name.
		Enter(trigger, "SkyBoxTrigger2");
		Assert.Same(skyBoxes[2], RenderSettings.skybox);
		Enter(trigger, "SkyBoxTrigger");
		Assert.Same(skyBoxes[0], RenderSettings.skybox);
		Enter(trigger, "SkyBoxTrigger1");
		Assert.Same(skyBoxes[1], RenderSettings.skybox);
	}
}

public class FollowerTests : GameTest {
	[Fact]
	public void Passengers_and_the_mini_camera_follow_their_moving_targets () {
		CustomController game = Open<CustomController>(3);
		// Both targets move before a single frame, and that one Update has to carry the new
		// positions to the agent and the camera.
		game.ChaseTarget[0].transform.position = new Vector3(3, 0, 40);
		game.Train.position = new Vector3(0, 1, 250);
		Frames(1);
		Assert.Equal(new Vector3(3, 0, 40), Find("Passenger2").GetComponent<NavMeshAgent>().destination);
		Assert.Equal(new Vector3(0, 1, 250), Find("MiniCamera").transform.position);
	}

	[Fact]
	public void LevelManager_Instance_is_one_object () {
		Assert.Same(LevelManager.Instance, LevelManager.Instance);
	}
}

public class GameplayTests : GameTest {
	/// <summary>
	/// All three passengers board and one frame passes. Any test that boards fails here unless that
	/// unlocks the throttle.
	/// </summary>
	static void Board () {
		for (int i = 0; i < 3; i++) {
			Enter("Train", "Passenger" + i);
		}
		Frames(1);
		Assert.True(((CustomController)Scenes.Main).racebar.enabled);
	}

	/// <summary>The train reaches the station of <paramref name="index"/> at a standstill and waits out the stop.</summary>
	static void Stop (int index) {
		Enter("Train", "DestinationColliders" + index);
		Frames(240);
	}

	[Fact]
	public void Saved_upgrades_set_the_sprites_speed_capacity_and_coaches () {
		// Engine 1, Coach 2 and Route 7. Route level 7 still shows sprite 3. Coach level 2 seats
		// 160, where level 0 seats 40, and shows wheels and passenger slots through index 7 but
		// not 8. Engine level 1 shows 30 where level 0 reaches 90.
		PlayerPrefs.SetInt("Engine", 1);
		PlayerPrefs.SetInt("Coach", 2);
		PlayerPrefs.SetInt("Route", 7);
		CustomController game = Open<CustomController>(3);
		Assert.Equal("EngineSpeedSprite1 CoachsSprite2 RouteSprite3", game.EngineSpeedImages.sprite.name + " " + game.CoachsImages.sprite.name + " " + game.RouteImages.sprite.name);
		Assert.Equal("0 / 160", game.passengersText.text);
		Assert.True(game.ForntWheel[7].activeSelf && game.PickPassenger[7].activeSelf && game.DropPassengers[7].activeSelf);
		Assert.False(game.ForntWheel[8].activeSelf);
		Board();
		game.racebar.value = 1;
		Frames(600);
		Assert.Equal("30", game.SpeedText.text);
	}

	[Fact]
	public void Boarding_unlocks_the_throttle_with_one_horn () {
		CustomController game = Open<CustomController>(3);
		Enter("Train", "Passenger0");
		Frames(1);
		Assert.Equal("1 / 40", game.passengersText.text);
		Assert.False(game.racebar.enabled);
		Enter("Train", "Passenger1");
		Enter("Train", "Passenger2");
		Frames(2);
		Assert.Equal("3 / 40", game.passengersText.text);
		Assert.True(game.racebar.enabled);
		Assert.Equal(new[] { game.horn }, game.audio.played);
	}

	[Fact]
	public void The_throttle_drives_the_train_and_StopTrain_brakes_it () {
		CustomController game = Open<CustomController>(3);
		Board();
		game.racebar.value = 1;
		// 600 frames are 20 seconds at full throttle, after which the label reads 90 and the train
		// has passed z = 100.
		Frames(600);
		Assert.Equal("90", game.SpeedText.text);
		Assert.True(game.Train.position.z > 100);
		game.StopTrain();
		Assert.Contains(game.brackClip, game.audio.played);
		// 150 frames, 5 seconds after StopTrain, bring the speed label and the throttle to 0.
		Frames(150);
		Assert.Equal("0", game.SpeedText.text);
		Assert.Equal(0, game.racebar.value);
	}

	[Fact]
	public void A_station_stop_opens_the_store_and_locks_the_throttle_until_7_s () {
		CustomController game = Open<CustomController>(3);
		Board();
		Enter("Train", "DestinationColliders0");
		// Counting from the trigger, 120 frames are 4 s, 130 about 4.3 s, 210 are 7 s and 220
		// about 7.3 s. So the store opens between 4 and 4.3 s, and the throttle unlocks between 7
		// and 7.3 s.
		Frames(120);
		Assert.False(game.FailColliders[0].activeSelf);
		Assert.True(game.FailColliders[1].activeSelf);
		Assert.False(game.Store.activeSelf);
		Frames(10);
		Assert.True(game.Store.activeSelf);
		Frames(80);
		Assert.False(game.racebar.enabled);
		Frames(10);
		Assert.True(game.racebar.enabled);
	}

	[Fact]
	public void The_distance_label_counts_250_units_a_km () {
		CustomController game = Open<CustomController>(3);
		// The expected values fit 250 units a km to station 0, which Scenes puts at z = 1000: 1000
		// / 250 = 4 KM from the start. From z = -234 the distance is 1234 / 250 = 4.936, which the
		// expected text shows cut, not rounded, to 4.93.
		Assert.Equal("4 KM", game.DistanceText.text);
		game.Train.position = new Vector3(0, 0, -234);
		Frames(1);
		Assert.Equal("4.93 KM", game.DistanceText.text);
	}

	[Fact]
	public void Passing_a_fail_collider_loses_and_stops_time () {
		CustomController game = Open<CustomController>(3);
		Enter("Train", "FailColliders0");
		Frames(1);
		Assert.True(game.loseDialog.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Upgrades_cost_1000_and_stop_at_level_3 () {
		// 2500 coins and engine level 2. The engine upgrade to 3 costs 1000, leaving 1500. A
		// second engine upgrade at level 3 costs nothing. Coach 0 to 1 costs 1000, leaving 500.
		// The route upgrade then fails for lack of coins, which gives 500 3 1 0.
		PlayerPrefs.SetInt("YourTotalScore", 2500);
		PlayerPrefs.SetInt("Engine", 2);
		CustomController game = Open<CustomController>(3);
		game.UpGradeEngine();
		Assert.Equal("EngineSpeedSprite3", game.EngineSpeedImages.sprite.name);
		Assert.True(game.EngineUpgraded.activeSelf);
		game.UpGradeEngine();
		Assert.Equal(1500, PlayerPrefs.GetInt("YourTotalScore"));
		game.UpGradeCoach();
		Assert.True(game.CoachUpgraded.activeSelf && !game.EngineUpgraded.activeSelf);
		game.UpGradeRoute();
		Assert.Equal("500 3 1 0", PlayerPrefs.GetInt("YourTotalScore") + " " + PlayerPrefs.GetInt("Engine") + " " + PlayerPrefs.GetInt("Coach") + " " + PlayerPrefs.GetInt("Route"));
		game.CrossStoreDialogs();
		Assert.False(game.EngineUpgraded.activeSelf || game.CoachUpgraded.activeSelf || game.RouteUpgraded.activeSelf);
	}

	[Fact]
	public void Closing_the_store_after_the_final_stop_wins_and_pays_once () {
		CustomController game = Open<CustomController>(3);
		Board();
		Stop(0);
		game.CloseStore();
		Frames(30);
		Assert.False(game.winDialog.activeSelf);
		Stop(1);
		game.CloseStore();
		Frames(30);
		// A second CloseStore after the final stop, to check that the reward of 500 coins and one
		// opened level is paid only once.
		game.CloseStore();
		Frames(30);
		Assert.True(game.winDialog.activeSelf);
		Assert.Equal(500, PlayerPrefs.GetInt("YourTotalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("OpenLevels"));
	}

	[Fact]
	public void Pause_Resume_and_the_camera_and_headlight_toggles () {
		CustomController game = Open<CustomController>(3);
		game.paused();
		Assert.True(game.pauseDialog.activeSelf);
		Assert.Equal(0, Time.timeScale);
		game.Resume();
		Assert.False(game.pauseDialog.activeSelf);
		Assert.Equal(1, Time.timeScale);
		game.BackCameraView();
		Assert.True(game.BackCamera.activeSelf && !game.MainCamera.activeSelf);
		game.BackCameraView();
		Assert.True(!game.BackCamera.activeSelf && game.MainCamera.activeSelf);
		game.HeadLight();
		Assert.True(game.HeadLights.activeSelf);
		game.HeadLight();
		Assert.False(game.HeadLights.activeSelf);
	}

	[Theory]
	[InlineData("Restart", 3)]
	[InlineData("Exit", 0)]
	public void Restart_and_Exit_clear_the_flags_and_load_their_scene (string button, int level) {
		CustomController game = Open<CustomController>(3);
		Board();
		// The flags and the time scale are set first, so the assertions after the load show that
		// the button reset them.
		CustomController.isDestination = CustomController.isFail = true;
		Time.timeScale = 0;
		Engine.Call(game, button);
		Assert.Equal(button == "Restart", game.loading.activeSelf);
		Frames(1);
		Assert.NotSame(game, Scenes.Main);
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(0, CustomController.PickPassengers);
		Assert.False(CustomController.isDestination || CustomController.isFail);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// 486 s less one frame's 1/30 s is 485.97 s, or 8 min 5.97 s, expected as 08 : 05. 8 s gives
	/// 7.97 s, expected as 00 : 07 and in red.
	/// </summary>
	[Theory]
	[InlineData(486, "08 : 05", false)]
	[InlineData(8, "00 : 07", true)]
	public void The_timer_label (int seconds, string shown, bool red) {
		// Loads without a frame, so TotalSeconds is set before the scene's first Awake, Start and
		// Update.
		Engine.Load(3);
		CustomController game = (CustomController)Scenes.Main;
		game.TotalSeconds = seconds;
		Frames(1);
		Assert.Equal(shown, game.timeText.text);
		Assert.Equal(red, game.timeText.color.Equals(Color.red));
	}

	[Fact]
	public void GamePlay_hands_the_open_level_on_and_starts_it () {
		// OpenLevels 4 selects levels[4] and level number 4. The gameplay scene follows one frame
		// later, when LoadLevel takes effect.
		PlayerPrefs.SetInt("OpenLevels", 4);
		LevelController levels = Open<LevelController>(2);
		levels.GamePlay();
		Assert.Same(levels.levels[4], LevelManager.Instance.currentLevel);
		Assert.Equal(4, LevelManager.Instance.LevelNumber);
		Frames(1);
		Assert.Equal(3, Application.loadedLevel);
	}
}
