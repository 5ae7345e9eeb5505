// The start: it does the engine's part. It builds each screen's objects as its scene holds them
// (art is blank), then reads a player's commands from standard input, one a line, runs them and
// prints what the screen shows. The commands are in README.md.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

	public static void Main(){
		Engine.BuildScreen = Build;
		Engine.quit = false;
		Application.LoadLevel(0);
		Console.WriteLine(Screen());
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			Console.WriteLine(Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
		}
	}

	static string Do(string[] words){
		try {
			if(words[0] == "click"){
				MonoBehaviour script = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MonoBehaviour>())
					.FirstOrDefault(s => s != null && s.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
				if(script == null) return "no button here calls " + words[1];
				script.Call(words[1], words.Length > 2 ? int.Parse(words[2]) : null);
			} else if(words[0] == "wait"){
				for(double t = double.Parse(words[1], CultureInfo.InvariantCulture); t > 0.05; t -= 0.1){
					Engine.Frame(0.1f);
				}
			} else if(words[0] == "key"){
				Engine.held.Add(Enum.Parse<KeyCode>(words[1]));
				Engine.Frame(0.1f);
				Engine.held.Clear();
			} else if(words[0] == "touch"){
				return Touch(words[1]) ?? Screen();
			} else {
				return "unknown command: " + words[0];
			}
		} catch(Exception e){
			return "can't do that: " + (e.InnerException ?? e).Message;
		}
		return Screen();
	}

	// The player's car meets the first active object with that tag: a trigger gets
	// OnTriggerEnter on the player; anything else gets OnCollisionEnter, then the player does.
	static string Touch(string tag){
		GameObject player = GameObject.Find("Player");
		GameObject other = Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy && o.GetComponent<Collider>()?.enabled == true);
		if(player == null || other == null) return "nothing tagged " + tag + " to touch";
		if(other.GetComponent<Collider>().isTrigger){
			player.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
		} else {
			other.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
			player.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
		}
		return null;
	}

	// The screen's number, the active objects under the Canvas (a Text with its text), and the
	// stored progress and mission.
	static string Screen(){
		var shown = GameObject.Find("Canvas").GetComponentsInChildren<Transform>().Skip(1)
			.Select(t => t.gameObject.name + (t.GetComponent<Text>() == null ? "" : " \"" + t.GetComponent<Text>().text + "\""));
		return "screen " + Engine.screen + " | " + string.Join(", ", shown)
			+ " | level " + PlayerPrefs.GetInt("level") + ", SelectedLevel " + PlayerPrefs.GetInt("SelectedLevel");
	}

	// Screen n's objects, as its scene holds them: 0 the main menu, 1 the level selection,
	// 2 the gameplay.
	static void Build(int screen){
		Make("Main Camera", null, true).AddComponent<ScreenShot>();
		Transform canvas = Make("Canvas", null, true).transform;
		if(screen == 0){
			Speaker("MainMenu").AddComponent<MainMenu>();
		} else if(screen == 1){
			LevelSelectionScript selection = Speaker("LevelSelection").AddComponent<LevelSelectionScript>();
			selection.lockedImages = Enumerable.Range(1, 10).Select(i => Panel("Lock" + i, canvas)).ToArray();
			selection.LoadingImage = Panel("LoadingImage", canvas);
		} else if(screen == 2){
			GamePlay game = Make("GamePlay", null, true).AddComponent<GamePlay>();
			game.player = Make("Player", null, true);
			game.player.tag = "Player";
			game.player.AddComponent<PlayerScript>();
			game.levels = Enumerable.Range(1, 10).Select(Level).ToArray();
			game.LevelCompleteDailogue = Panel("LevelCompleteDailogue", canvas);
			game.LevelFailDailogue = Panel("LevelFailDailogue", canvas);
			game.PauseDailogue = Panel("PauseDailogue", canvas);
			game.ObjectiveDailogue = Panel("ObjectiveDailogue", canvas);
			game.LoadingImage = Panel("LoadingImage", canvas);
			game.TimeText = Make("TimeText", canvas, true).AddComponent<Text>();
			game.ObjectiveText = Make("ObjectiveText", canvas, true).AddComponent<Text>();
		}
	}

	// Mission i's objects, under an inactive "Level<i>".
	static GameObject Level(int i){
		GameObject level = Make("Level" + i, null, false);
		if(i == 1){
			Part("MeetingPlace", "Gang", level, true).GetComponent<Collider>().isTrigger = true;
		} else if(i == 2 || i == 4 || i == 6 || i == 9){
			Part("Prisoner", "Prisoner", level, false).AddComponent<Animator>();
			Part("PrisonerWay", "ActivatePrisoner", level, true).GetComponent<Collider>().isTrigger = true;
		} else {
			Part("GangsterCar1", "GangsterCar", level, true).AddComponent<EnemyScript>();
			if(i == 7 || i == 10) Part("GangsterCar2", "GangsterCar", level, true).AddComponent<EnemyScript>();
		}
		return level;
	}

	static GameObject Part(string name, string tag, GameObject level, bool active){
		GameObject part = Make(name, level.transform, active);
		part.tag = tag;
		part.AddComponent<BoxCollider>();
		return part;
	}

	static GameObject Speaker(string name){
		GameObject o = Make(name, null, true);
		o.AddComponent<AudioSource>().clip = new AudioClip();
		return o;
	}

	static GameObject Panel(string name, Transform canvas){
		GameObject o = Make(name, canvas, false);
		o.AddComponent<Image>();
		return o;
	}

	static GameObject Make(string name, Transform parent, bool active){
		GameObject o = new GameObject(name);
		if(parent != null) o.transform.parent = parent;
		o.SetActive(active);
		return o;
	}
}
