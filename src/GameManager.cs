/*
 * Holds game-wide static state (mode, round, game state and save data) and stores the save as a
 * JSON string under the "data" PlayerPrefs key. Escape sends the Android app to the background, or
 * quits on other platforms.
 */
using System.Collections.Generic;

using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameMode mode;
	public static int round = 1;
	public static GameState state;
	public static DataSaveModule dataSave;

	public void Start()
	{
		AdsControl.Instance.ShowBanner ();
	}

	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (Application.platform == RuntimePlatform.Android) {
				AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
				activity.Call<bool> ("moveTaskToBack", true);
			} else
				Application.Quit ();
		}
	}

	public static void LoadDataSave ()
	{
		string dataSt = PlayerPrefs.GetString ("data");
		// An empty string means there is no save yet, so defaults are built with four unlock
		// flags, only the first true, and written back at once.
		if (dataSt != string.Empty)
			dataSave = JsonUtility.FromJson<DataSaveModule> (dataSt);
		else {
			dataSave = new DataSaveModule ();
			dataSave.coin = 0;
			dataSave.isMusicOn = true;
			dataSave.isSoundOn = true;
			dataSave.itemHpCount = 0;
			dataSave.itemStrengthCount = 0;
			dataSave.listIsUnlockedCharacter = new List<bool>();
			dataSave.listIsUnlockedCharacter.Add (true);
			for (int i = 0; i < 3; i++) {
				dataSave.listIsUnlockedCharacter.Add (false);
			}
			SaveData ();
		}
	}

	public static void SaveData ()
	{
		string dataSt = JsonUtility.ToJson (dataSave);
		PlayerPrefs.SetString ("data", dataSt);
		PlayerPrefs.Save ();
	}
}
