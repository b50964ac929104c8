// Builds build scene N for Engine.LoadScene, as the editor's scene files would: 0 main menu, 1 vehicle
// selection, 2 level selection, 3 gameplay.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using FluffyUnderware.Curvy.Controllers;

public static class Scenes {
	/// <summary>The loaded scene's main script.</summary>
	public static MonoBehaviour Main;

	public static void Build (int index) {
		switch (index) {
		case 0:
			Main = Fill(Script<MainMenu>("MainMenu"));
			break;
		case 1:
			VehicleSelection vehicles = Script<VehicleSelection>("VehicleSelection");
			vehicles.van = new GameObject("van", typeof(RectTransform));
			vehicles.truck = new GameObject("truck", typeof(RectTransform));
			vehicles.pickuptruck = new GameObject("pickuptruck", typeof(RectTransform));
			vehicles.LockTruck = new GameObject("LockTruck");
			vehicles.LockPickUpTruck = new GameObject("LockPickUpTruck");
			Main = Fill(vehicles);
			break;
		case 2:
			Main = Fill(Script<LevelController>("LevelController"));
			break;
		case 3:
			Main = Gameplay();
			break;
		}
	}

	static CustomController Gameplay () {
		CustomController game = Script<CustomController>("GameController");
		GameObject train = new GameObject("Train", typeof(SplineController), typeof(Collider), typeof(CollisionController)) { tag = "Coachs" };
		game.Train = train.transform;
		Fill(game).MainCamera.SetActive(true);
		new GameObject("Trains") { tag = "Trains" };

		CollisionController front = Fill(train.GetComponent<CollisionController>());
		front.StationAhead.gameObject.AddComponent<Animation>();
		front.stationSkiped.gameObject.AddComponent<Animation>();
		BackSideCollisionController back = new GameObject("BackSide", typeof(BackSideCollisionController)).GetComponent<BackSideCollisionController>();
		back.StationAhead = front.StationAhead;
		back.stationSkiped = front.stationSkiped;
		back.SkyBoxes = front.SkyBoxes;
		foreach (string name in new[] { "SkyBoxTrigger", "SkyBoxTrigger1", "SkyBoxTrigger2" }) {
			new GameObject(name, typeof(Collider));
		}

		// Each wagon seats its passengers under GetChild(2).GetChild(4 and 5); child 0 of each holds a figure.
		for (int i = 0; i < 2; i++) {
			Transform[] seats = Children(Children(new GameObject("Wagon" + i) { tag = "Weagon" }.transform, 3)[2], 6);
			Children(Children(seats[4], 2)[0], 1);
			Children(Children(seats[5], 2)[0], 1);
		}
		for (int i = 0; i < 3; i++) {
			GameObject passenger = new GameObject("Passenger" + i, typeof(Collider), typeof(NavMeshAgent), typeof(TrainNavMeshAgent)) { tag = "Passengers" };
			passenger.GetComponent<TrainNavMeshAgent>().target1 = game.ChaseTarget[0].transform;
		}
		for (int i = 0; i < game.Stations.Length; i++) {
			game.Stations[i].position = new Vector3(0, 0, 1000 * (i + 1));
			Collide(game.DestinationColliders[i], "DestinationTarget");
			Collide(game.FailColliders[i], "FailCollider");
		}
		new GameObject("MiniCamera", typeof(miniCamera)).GetComponent<miniCamera>().target = train.transform;
		return game;
	}

	/// <summary>The script on its own object, with the AudioSource it plays its clips on.</summary>
	static T Script<T> (string name) where T : MonoBehaviour {
		T script = new GameObject(name, typeof(T), typeof(AudioSource)).GetComponent<T>();
		typeof(T).GetField("audio")?.SetValue(script, script.GetComponent<AudioSource>());
		return script;
	}

	static Transform[] Children (Transform parent, int count) {
		Transform[] children = new Transform[count];
		for (int i = 0; i < count; i++) {
			children[i] = new GameObject(parent.name + "." + i).transform;
			children[i].SetParent(parent);
		}
		return children;
	}

	static void Collide (GameObject gameObject, string tag) {
		gameObject.tag = tag;
		gameObject.AddComponent<Collider>();
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Gives each public field that the scene left unset a fresh object named after it: a closed
	/// dialog for a GameObject, a component on its own object, a named asset, arrays of 20.
	/// </summary>
	static T Fill<T> (T script) where T : MonoBehaviour {
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (field.GetValue(script) == null) {
				field.SetValue(script, Make(field.FieldType, field.Name));
			}
		}
		return script;
	}

	static object Make (Type type, string name) {
		if (type.IsArray) {
			Array array = Array.CreateInstance(type.GetElementType(), 20);
			for (int i = 0; i < array.Length; i++) {
				array.SetValue(Make(type.GetElementType(), name + i), i);
			}
			return array;
		}
		if (type == typeof(GameObject)) {
			GameObject closed = new GameObject(name);
			closed.SetActive(false);
			return closed;
		}
		if (typeof(Component).IsAssignableFrom(type)) {
			return new GameObject(name, type).GetComponent(type);
		}
		// As Unity's serializer makes a serializable class, private constructor or not.
		object made = Activator.CreateInstance(type, true);
		if (made is UnityEngine.Object asset) {
			asset.name = name;
		}
		return made;
	}
}
