// Plays the game from standard input, one line at a time, and prints what the screen shows after each line.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Level.Load();
		string line;
		while ((line = System.Console.ReadLine()) != null)
		{
			Command(line.Trim());
			System.Console.WriteLine(Screen());
		}
	}

	// "N KEY..." holds the keys for N frames; play, hard, "name TEXT" and restart press the menu's and end screen's buttons,
	// which can be pressed only while their screen is up.
	public static void Command(string line)
	{
		string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string screen = words[0] == "play" || words[0] == "hard" ? "Menu" : "End-Screen";
		if (!char.IsDigit(words[0][0]) && !Named(screen).activeSelf)
			return;
		SceneState state = GameObject.Find("Scene-State").GetComponent<SceneState>();
		LevelScript level = GameObject.Find("MainLevel").GetComponent<LevelScript>();
		switch (words[0])
		{
		case "play":
			state.SetInmenu(false);
			break;
		case "hard":
			level.HardMode();
			state.SetInmenu(false);
			break;
		case "name":
			GameObject.Find("Name-Input-Field").GetComponent<Text>().text = line.Substring(4).Trim();
			GameObject.Find("Score-Screen").GetComponent<Score_Keeper>().ChangeName();
			break;
		case "restart":
			level.Restart();
			break;
		default:
			KeyCode[] keys = words.Skip(1).Select(System.Enum.Parse<KeyCode>).ToArray();
			for (int i = int.Parse(words[0]); i > 0; i--)
				Engine.Step(keys);
			break;
		}
	}

	public static string Screen()
	{
		GameObject player = Named("Player");
		Slider wave = Named("Wave-Slider").GetComponent<Slider>();
		string screen = Named("End-Screen").activeSelf ? "end" : Named("Game-GUI").activeSelf ? "game" : Named("Menu").activeSelf ? "menu" : "prompt";
		string text = string.Format("{0,7:F2}s {1,-6} player {2} health {3} | {4} | wave {5:F1}/{6} | enemies {7} bullets {8} | {9}",
			Time.time, screen, player.transform.position, player.GetComponent<Character_Health>().health,
			Named("Score-Screen").GetComponent<Text>().text, wave.value, wave.maxValue, GameObject.FindGameObjectsWithTag("Enemy").Length,
			Engine.Objects.Count(o => o.activeSelf && (o.GetComponent<Base_Bullet>() || o.GetComponent<Base_Character_Bullet>())),
			Named("Damage-Indicator").GetComponent<TextMesh>().text);
		return screen == "end" ? text + " | High-Score: " + Named("High-Score").GetComponent<Text>().text.Replace("\n", "; ") : text;
	}

	// Finds an object by name, shown or hidden.
	public static GameObject Named(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}
}
