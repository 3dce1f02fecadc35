/*
 * Scene-wide holder of prefabs, sprites and UI references that other scripts reach through the
 * static instance. Awake sets that instance and loads the save so dataSave exists before any
 * Start, and Start then opens the menu window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameDefine : MonoBehaviour {

	public static GameDefine instance;
	public GameObject hpUpEffect;
	public GameObject strengthUpEffect;

	public GameObject stagePopup;
	public Image iStageNum;
	public List<Sprite> sprStage;

	public Sprite sprP1Win;
	public Sprite sprP2Win;
	public Sprite sprAIWin;

	public Image fadeImage;
	public List<WindowInfo> listWindow;
	public Image iHpBarP2;
	public Sprite sprHpBarAI;
	public Sprite sprHpBarP2;
	public List<CharacterModule> listCharacterModule_1;
	public List<CharacterModule> listCharacterModule_2;
	public SpriteRenderer turnText;
	public Sprite sprTurnP1;
	public Sprite sprTurnP2;
	public Sprite sprTurnEnemy;

	public GameObject hitEffect;
	public GameObject axePrefap;
	public GameObject waterSplash;

	void Awake () {
		instance = this;
		GameManager.LoadDataSave ();
	}

	void Start () {
		WindowManager.OpenWindow (GameWindow.GW_MENU);
	}
}
