/*
 * Checks the main menu, the vehicle picker and the level picker's Escape. Each test opens a build
 * scene through GameTest and calls the button methods directly or by name through Engine.Call.
 * Saved coins, bought vehicles and settings go in through PlayerPrefs before the scene opens. A
 * scene change shows only after one frame, since LoadLevel takes effect at the frame's end.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest {
	[Fact]
	public void Play_plays_the_click_and_opens_the_vehicle_picker () {
		MainMenu menu = Open<MainMenu>(0);
		menu.Play();
		// The click is the only clip played, and the vehicle picker appears only after the next
		// frame.
		Assert.Equal(new[] { menu.OnButtonClick }, menu.audio.played);
		Frames(1);
		Assert.IsType<VehicleSelection>(Scenes.Main);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void More_games_opens_the_developer_page () {
		Open<MainMenu>(0).MoreGames();
		Assert.Contains("/developer?", Engine.OpenedURL);
	}

	[Fact]
	public void Exit_and_Escape_quit () {
		Open<MainMenu>(0).Exit();
		Assert.True(Engine.QuitRequested);
		// Cleared, so the Escape frame must set the flag again on its own.
		Engine.QuitRequested = false;
		Frames(1, KeyCode.Escape);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Opening_the_menu_sets_normal_speed () {
		// Time scale is set to zero first, so the assertion shows that opening the menu restores
		// it.
		Time.timeScale = 0;
		Open<MainMenu>(0);
		Assert.Equal(1, Time.timeScale);
	}
}

public class VehicleSelectionTests : GameTest {
	/// <summary>
	/// Saved 0 and 1 pick the van and the truck. 7, outside those, shows the pickup truck as the
	/// test expects. The two others shrink to 0.8.
	/// </summary>
	[Theory]
	[InlineData(0, "van")]
	[InlineData(1, "truck")]
	[InlineData(7, "pickuptruck")]
	public void The_saved_vehicle_shows_at_full_scale (int saved, string shown) {
		PlayerPrefs.SetInt("vehicle", saved);
		Open<VehicleSelection>(1);
		foreach (string name in new[] { "van", "truck", "pickuptruck" }) {
			Assert.Equal(name == shown ? 1 : 0.8f, Find(name).GetComponent<RectTransform>().localScale.x);
		}
	}

	[Fact]
	public void Bought_vehicles_lose_their_lock_and_the_coins_show () {
		PlayerPrefs.SetInt("PickUpTruck", 1);
		PlayerPrefs.SetInt("YourTotalScore", 1234);
		VehicleSelection picker = Open<VehicleSelection>(1);
		Assert.False(picker.LockPickUpTruck.activeSelf);
		Assert.True(picker.LockTruck.activeSelf);
		Assert.Equal("1234", picker.coins.text);
	}

	[Fact]
	public void Picking_the_van_or_a_bought_vehicle_saves_it () {
		PlayerPrefs.SetInt("Truck", 1);
		VehicleSelection picker = Open<VehicleSelection>(1);
		picker.Truck();
		Assert.Equal(1, PlayerPrefs.GetInt("vehicle"));
		Assert.Equal(1, picker.truck.GetComponent<RectTransform>().localScale.x);
		Assert.False(picker.EnoughCoinsUnLockBg.activeSelf || picker.DoNotEnoughCoinsUnLockBg.activeSelf);
		picker.Van();
		Assert.Equal(0, PlayerPrefs.GetInt("vehicle"));
		Assert.Equal(0.8f, picker.truck.GetComponent<RectTransform>().localScale.x);
	}

	[Fact]
	public void A_locked_vehicle_or_its_lock_opens_the_dialog_that_fits_the_coins () {
		// 4000 coins are enough for the pickup truck but not for the truck. With 7000 in the next
		// test, the truck costs 5000 and leaves 2000, and with 1000 the pickup truck is out of
		// reach.
		PlayerPrefs.SetInt("YourTotalScore", 4000);
		VehicleSelection picker = Open<VehicleSelection>(1);
		picker.PickUpTruck();
		Assert.True(picker.EnoughCoinsUnLockBg.activeSelf);
		picker.ClickOnTruckLock();
		Assert.True(picker.DoNotEnoughCoinsUnLockBg.activeSelf);
		picker.Cross();
		picker.Truck();
		Assert.True(picker.DoNotEnoughCoinsUnLockBg.activeSelf);
		picker.ClickOnPickUpLock();
		Assert.True(picker.EnoughCoinsUnLockBg.activeSelf);
		// Opening these dialogs saves no vehicle.
		Assert.Equal(0, PlayerPrefs.GetInt("vehicle"));
	}

	[Fact]
	public void UnLock_pays_marks_bought_and_selects () {
		PlayerPrefs.SetInt("YourTotalScore", 7000);
		VehicleSelection picker = Open<VehicleSelection>(1);
		picker.Truck();
		picker.UnLock();
		Assert.Equal(2000, PlayerPrefs.GetInt("YourTotalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Truck"));
		Assert.Equal(1, PlayerPrefs.GetInt("vehicle"));
		Assert.False(picker.LockTruck.activeSelf);
		Assert.False(picker.EnoughCoinsUnLockBg.activeSelf);
		Assert.Equal(1, picker.truck.GetComponent<RectTransform>().localScale.x);
	}

	[Fact]
	public void UnLock_without_the_coins_closes_both_dialogs_and_saves_nothing () {
		PlayerPrefs.SetInt("YourTotalScore", 1000);
		VehicleSelection picker = Open<VehicleSelection>(1);
		picker.PickUpTruck();
		picker.UnLock();
		Assert.False(picker.EnoughCoinsUnLockBg.activeSelf || picker.DoNotEnoughCoinsUnLockBg.activeSelf);
		Assert.Equal(1000, PlayerPrefs.GetInt("YourTotalScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("PickUpTruck") + PlayerPrefs.GetInt("Truck") + PlayerPrefs.GetInt("vehicle"));
	}

	[Theory]
	[InlineData("Steering", 2)]
	[InlineData("Accelerometer", 1)]
	[InlineData("LeftRight", 0)]
	public void A_control_mode_is_saved_and_closes_the_settings (string mode, int saved) {
		// Starts at 5, so each mode's saved 2, 1 or 0 differs from it.
		PlayerPrefs.SetInt("setting", 5);
		VehicleSelection picker = Open<VehicleSelection>(1);
		picker.Setting();
		Assert.True(picker.setting.activeSelf);
		Engine.Call(picker, mode);
		Assert.Equal(saved, PlayerPrefs.GetInt("setting"));
		Assert.False(picker.setting.activeSelf);
	}

	[Theory]
	[InlineData("Next", 2)]
	[InlineData("Back", 0)]
	[InlineData(null, 0)]
	public void Next_Back_and_Escape_leave (string method, int scene) {
		VehicleSelection picker = Open<VehicleSelection>(1);
		// A null method stands for Escape, which leaves for scene 0 just like Back.
		if (method == null) {
			Frames(1, KeyCode.Escape);
		} else {
			Engine.Call(picker, method);
			Frames(1);
		}
		Assert.Equal(scene, Application.loadedLevel);
	}
}

public class LevelSelectionTests : GameTest {
	[Fact]
	public void A_saved_level_20_becomes_one_of_9_to_18 () {
		// 20 is past the range the picker keeps. It rewrites the saved level, and the test accepts
		// any value from 9 to 18.
		PlayerPrefs.SetInt("OpenLevels", 20);
		Open<LevelController>(2);
		Assert.InRange(PlayerPrefs.GetInt("OpenLevels"), 9, 18);
	}

	[Fact]
	public void Escape_goes_back_to_the_vehicle_picker () {
		Open<LevelController>(2);
		// Escape from the level picker returns to scene 1, the vehicle picker.
		Frames(1, KeyCode.Escape);
		Assert.Equal(1, Application.loadedLevel);
	}
}
