using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class CollisionTests : GameTest {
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
