using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens the scenes of example/Scenes.cs on a fresh save, as the example's host does.</summary>
public abstract class GameTest {
	protected GameTest () {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		RenderSettings.skybox = null;
		Engine.QuitRequested = false;
		Engine.OpenedURL = null;
		Engine.LoadScene = Scenes.Build;
		CustomController.isDestination = CustomController.isFail = CustomController.isComplete = false;
		CustomController.PickPassengers = 0;
	}

	protected static T Open<T> (int scene) where T : MonoBehaviour {
		Engine.Load(scene);
		Engine.Frame(1 / 30f);
		return (T)Scenes.Main;
	}

	protected static void Frames (int count, params KeyCode[] keysDown) {
		for (int i = 0; i < count; i++) {
			Engine.Frame(1 / 30f, keysDown);
		}
	}

	protected static GameObject Find (string name) {
		return Engine.Objects.First(o => o.name == name);
	}

	/// <summary>The collider of <paramref name="other"/> enters the trigger of <paramref name="trigger"/>.</summary>
	protected static void Enter (string trigger, string other) {
		Find(trigger).SendMessage("OnTriggerEnter", Find(other).GetComponent<Collider>());
	}
}
