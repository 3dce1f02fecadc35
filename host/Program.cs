// The host's part: `dotnet run --project host` builds and loads the scene, then reads one command a
// line (click NAME, hold SECONDS, wait SECONDS, back) and prints a status line after each, until
// input ends or the game quits.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main ()
	{
		Scene.Build ();
		Engine.Load ();
		Console.WriteLine (Status ());
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine ()) != null) {
			Do (line);
			Console.WriteLine (Status ());
		}
	}

	public static void Do (string command)
	{
		string[] words = command.Trim ().Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words [0] : "";
		float seconds = 0;
		bool timed = words.Length > 1 && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
		if (verb == "click" && words.Length > 1) {
			if (Scene.buttons.TryGetValue (words [1], out var button) && button.gameObject.activeInHierarchy)
				button.onClick.Invoke ();
			else
				Console.WriteLine ("No button " + words [1] + " on screen.");
		} else if (verb == "hold" && timed) {
			// The touch begins, is held, and ends on the last frame.
			Input.held = true;
			Frames (seconds - Time.deltaTime);
			Input.held = false;
			Frames (Time.deltaTime);
		} else if (verb == "wait" && timed) {
			Frames (seconds);
		} else if (verb == "back" && words.Length == 1) {
			Input.escape = true;
			Engine.Step ();
		} else {
			Console.WriteLine ("Unknown command: " + command + " (try click NAME, hold SECONDS, wait SECONDS, back)");
		}
	}

	static void Frames (float seconds)
	{
		for (int i = (int)Math.Round (seconds * 60); i > 0 && !Application.hasQuit; i--)
			Engine.Step ();
	}

	public static string Status ()
	{
		var data = GameManager.dataSave;
		string status = "[" + WindowManager.GetOpeningWindowName () + "] " + GameManager.state + ", " + GameManager.mode + ", round " + GameManager.round
			+ ", coins " + data.coin + ", drinks hp " + data.itemHpCount + " strength " + data.itemStrengthCount;
		var play = GameplayControl.instance;
		if (WindowManager.GetOpeningWindow () == GameWindow.GW_PLAY)
			status += string.Format (CultureInfo.InvariantCulture, "; turn {0}, canThrow {1}, wind {2:0.00}, hp {3} : {4}",
				play.turn, play.canThrow, play.wind, play.p1.hp, play.p2.hp);
		foreach (string shown in new[] { "SettingPopup", "ShopPopup", "Axe(Clone)", "HitEffect", "WaterSplash(Clone)", "ResultPopup" })
			if (GameObject.Find (shown) != null)
				status += "; " + shown + (shown == "ResultPopup" ? " " + UIControl.instance.winLosePopup.iTitle.sprite.name : "");
		return status;
	}
}
