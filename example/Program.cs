// Does the Unity player's part for the game: loads the scenes that Scenes builds, runs frames,
// presses the buttons and keys and delivers the triggers, one command a line from standard input,
// and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// AudioSource components of the scene shown last. Show reads their clips too, because a load
	/// clears Engine.Objects before their played lists are printed.
	/// </summary>
	static List<AudioSource> sources = new List<AudioSource>();

	public static void Main () {
		// Engine.Load calls this to rebuild a scene, both for the scene command and when a
		// script's LoadLevel takes effect at the end of a frame.
		Engine.LoadScene = Scenes.Build;
		Load(0);
		Show();
		// Stops at the end of input, or once a script has called Application.Quit during a
		// command.
		for (string line; !Engine.QuitRequested && (line = Console.ReadLine()) != null;) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words.FirstOrDefault()) {
			case null:
				continue;
			case "scene":
				Load(int.Parse(words[1]));
				break;
			case "click":
				// Picks the first enabled script on an active object with a public method of that
				// name. Engine.Call then looks up the overload with no parameters, as a button's
				// OnClick would.
				MonoBehaviour script = Engine.Components<MonoBehaviour>().FirstOrDefault(s => s.enabled && s.gameObject.activeInHierarchy && s.GetType().GetMethod(words[1]) != null);
				if (script == null) {
					Console.WriteLine("no button calls " + words[1]);
					continue;
				}
				Engine.Call(script, words[1]);
				Frame();
				break;
			case "key":
				Frame(Enum.Parse<KeyCode>(words[1]));
				break;
			case "wait":
				// Thirty frames a second, rounded: wait 2.5 runs 75 frames, and wait 0.01 gives
				// 0.3, which rounds to no frame at all.
				for (int i = (int)Math.Round(float.Parse(words[1]) * 30); i > 0; i--) {
					Frame();
				}
				break;
			case "throttle":
				// Every enabled scrollbar gets the value. No frame runs here, so the scripts see
				// the change at the next frame.
				foreach (Scrollbar bar in Engine.Components<Scrollbar>().Where(b => b.enabled)) {
					bar.value = float.Parse(words[1]);
				}
				break;
			case "trigger":
				GameObject trigger = Find(words[1]), other = Find(words[2]);
				// The trigger object must be active, and the other must be active and carry a
				// Collider, which becomes the OnTriggerEnter argument.
				if (trigger == null || other?.GetComponent<Collider>() == null) {
					Console.WriteLine("no active " + (trigger == null ? words[1] : words[2]) + " with a collider");
					continue;
				}
				trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
				break;
			case "quit":
				// Returns before the check below, so an explicit quit prints nothing more.
				return;
			default:
				Console.WriteLine("commands: scene N, click METHOD, key Escape, wait SECONDS, throttle V, trigger A B, quit");
				continue;
			}
			Show();
		}
		if (Engine.QuitRequested) {
			Console.WriteLine("quit");
		}
	}

	static void Load (int index) {
		Engine.Load(index);
		// One frame, so the new scene's scripts have had Awake, Start and a first Update before
		// the first Show.
		Engine.Frame(1 / 30f);
	}

	/// <summary>One frame; when it loads a scene, one more, so the new scene has had Start and an Update.</summary>
	static void Frame (params KeyCode[] keysDown) {
		MonoBehaviour main = Scenes.Main;
		Engine.Frame(1 / 30f, keysDown);
		// Scenes.Build replaces Main on each load, so a changed reference means this frame loaded
		// a scene.
		if (Scenes.Main != main) {
			Engine.Frame(1 / 30f);
		}
	}

	static GameObject Find (string name) {
		return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	static void Show () {
		Console.WriteLine("== scene " + Application.loadedLevel + ", " + Scenes.Main.GetType().Name);
		List<string> shown = new List<string>();
		// The main script's public fields decide what is printed: GameObject arrays as
		// active/total counts, UI items with their state, and active GameObjects by name in the
		// shown line.
		foreach (FieldInfo field in Scenes.Main.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			object value = field.GetValue(Scenes.Main);
			if (value is GameObject[] array) {
				shown.Add(field.Name + " " + array.Count(o => o.activeSelf) + "/" + array.Length);
				continue;
			}
			// A single value is wrapped in a one-item array, so both cases share the loop.
			foreach (object item in value as Array ?? new[] { value }) {
				if (item is Text text) {
					Console.WriteLine(field.Name + ": " + text.text + (text.color.Equals(Color.red) ? " (red)" : ""));
				} else if (item is Image image) {
					Console.WriteLine(field.Name + ": " + image.sprite?.name);
				} else if (item is Scrollbar bar) {
					Console.WriteLine(field.Name + ": " + bar.value + (bar.enabled ? "" : " (disabled)"));
				} else if (item is GameObject gameObject && gameObject.activeSelf) {
					RectTransform rect = gameObject.GetComponent<RectTransform>();
					shown.Add(gameObject.name + (rect == null ? "" : " x" + rect.localScale.x));
				}
			}
		}
		Console.WriteLine("shown: " + string.Join(", ", shown));
		Console.WriteLine("skybox: " + RenderSettings.skybox?.name);
		// The sources of the scene shown last as well, for a clip played just before a load.
		foreach (AudioSource source in sources.Union(Engine.Components<AudioSource>())) {
			source.played.ForEach(clip => Console.WriteLine("played: " + clip.name));
			source.played.Clear();
		}
		sources = Engine.Components<AudioSource>().ToList();
		// Printed once and then cleared, so the next Show reports only a newly opened URL.
		if (Engine.OpenedURL != null) {
			Console.WriteLine("opened: " + Engine.OpenedURL);
			Engine.OpenedURL = null;
		}
	}
}
