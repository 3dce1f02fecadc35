// The host's part: builds the game's scene as Unity's scene file would hold it (Unity is not here),
// with every object, field and button wiring that the scripts reach, and blank placeholder art and
// sound named after what they show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Program.Main calls Build before Engine.Load, so every object here is made before the scene is
/// loaded, and Load then activates each top-level object whose own flag is on; the Menu and Play
/// windows, built inactive, wait until the game turns one on.
/// </summary>
public static class Scene {
	/// <summary>
	/// Every button by name.
	/// </summary>
	public static Dictionary<string, Button> buttons = new Dictionary<string, Button> ();

	/// <summary>
	/// A null parent makes a top-level object; x and y are local to the parent. The active flag is
	/// set last, after the object is placed in the hierarchy.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x = 0, float y = 0, bool active = true)
	{
		var g = new GameObject (name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3 (x, y);
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// Each component gets its own named child object, so Images and Texts can be told apart by
	/// name in the hierarchy and found with GameObject.Find.
	/// </summary>
	static T Add<T> (string name, GameObject parent, float x = 0, float y = 0) where T : Component, new()
	{
		return Make (name, parent, x, y).AddComponent<T> ();
	}

	static Button Wire (GameObject g, Action click)
	{
		// Buttons are keyed by object name, which is how the host's "click NAME" reaches them; a
		// second button with the same name would replace the first in the dictionary.
		var b = buttons [g.name] = g.AddComponent<Button> ();
		b.onClick.AddListener (click);
		return b;
	}

	static Button Btn (string name, GameObject parent, Action click, float x = 0, float y = 0)
	{
		return Wire (Make (name, parent, x, y), click);
	}

	static Sprite Art (string name)
	{
		// Every placeholder sprite keeps the default 1 by 1 size; only the sea tiles pass a size.
		return new Sprite (name);
	}

	static CharacterModule Module (string name, int hp, float aiExactPercentage)
	{
		// Each module's four sprites are named prefix plus pose, e.g. "Pirate2Throw".
		return new CharacterModule { HP = hp, AIExactPercentage = aiExactPercentage, sprIdle = Art (name + "Idle"),
			sprPrepare = Art (name + "Prepare"), sprThrow = Art (name + "Throw"), sprHit = Art (name + "Hit") };
	}

	// Each ship is 2 wide and 3 high: a throw at the exact power lands on the other one.
	static Character Ship (string name, GameObject parent, float x, CharacterType type)
	{
		var g = Make (name, parent, x, -2);
		g.tag = "Player";
		g.AddComponent<BoxCollider2D> ().size = new Vector2 (2, 3);
		var c = g.AddComponent<Character> ();
		c.type = type;
		c.characterModule = new CharacterModule ();
		c.render = g.AddComponent<SpriteRenderer> ();
		// The wave clip has no endEvent, so it never sends a message.
		c.shipWaveAni = Add<Animator> (name + "Wave", g, 0, -1.5f);
		return c;
	}

	// The clip hides its object when it ends.
	static GameObject Effect (string name, GameObject parent)
	{
		var g = Make (name, parent, active: false);
		var clip = g.AddComponent<Animator> ();
		// At 1/60 s a frame, 0.5 s is 30 frames; the Animator resets its count in OnEnable, so
		// each time the effect is turned on it plays its full 30 frames again.
		clip.clipLength = 0.5f;
		// The Animator sends this name to every behaviour on the object, so the method must exist
		// on OnEndAnimation.
		clip.endEvent = "Disable";
		g.AddComponent<OnEndAnimation> ();
		return g;
	}

	public static void Build ()
	{
		// Clearing first keeps a second Build from leaving buttons of an earlier scene in the
		// dictionary.
		buttons.Clear ();
		var game = Make ("Game", null);
		var define = game.AddComponent<GameDefine> ();
		game.AddComponent<GameManager> ();
		var audio = game.AddComponent<AudioManager> ();
		audio.AS_MUSIC = game.AddComponent<AudioSource> ();
		audio.AS_SOUND = game.AddComponent<AudioSource> ();
		audio.listAudioClip = new List<AudioClip> ();
		// Enum.GetValues returns the values in order, and AudioManager indexes this list by
		// (int)type, so the list order matches the enum.
		foreach (AudioClipType type in Enum.GetValues<AudioClipType> ())
			audio.listAudioClip.Add (new AudioClip (type.ToString ()));
		game.AddComponent<AdsControl> ();
		var ui = game.AddComponent<UIControl> ();

		Make ("Main Camera", null).AddComponent<Camera> ().transform.position = new Vector3 (0, 0, -10);
		define.fadeImage = Add<Image> ("Fade", null);
		define.fadeImage.color = Color.black;

		// Both windows start inactive; listWindow at the end ties them to their GameWindow values.
		var menuWindow = Make ("Menu", null, active: false);
		var menu = menuWindow.AddComponent<MenuControl> ();
		Btn ("Background", menuWindow, menu.BackgoundClick);
		menu.bPlay = Btn ("Play", menuWindow, menu.bPlayClick, 0, -300);
		menu.bSingle = Btn ("Single", menuWindow, menu.bSingleClick, 0, -300);
		menu.bBattle = Btn ("Battle", menuWindow, menu.bBattleClick, 0, -300);
		Btn ("Setting", menuWindow, menu.ShowSettingPopup, -400, 800);
		Btn ("Shop", menuWindow, menu.ShowShopPopup, 400, 800);

		// Program.Status looks up "SettingPopup", "ShopPopup", "HitEffect" and "ResultPopup" by
		// these exact names, so renaming one drops it from the status line.
		menu.settingPopup = Make ("SettingPopup", menuWindow, active: false);
		var setting = menu.settingPopup.AddComponent<SettingControl> ();
		setting.bSound = Btn ("Sound", menu.settingPopup, setting.ChangeSoundStatus, -100);
		setting.bMusic = Btn ("Music", menu.settingPopup, setting.ChangeMusicStatus, 100);
		setting.iLockSound = Add<Image> ("SoundLock", setting.bSound.gameObject);
		setting.iLockMusic = Add<Image> ("MusicLock", setting.bMusic.gameObject);

		menu.shopPopup = Make ("ShopPopup", menuWindow, active: false);
		var shop = menu.shopPopup.AddComponent<ShopControl> ();
		shop.tShopName = Add<Text> ("ShopName", menu.shopPopup, 0, 400);
		shop.tHeart = Add<Text> ("HeartCount", menu.shopPopup, -200, 300);
		shop.tStrength = Add<Text> ("StrengthCount", menu.shopPopup, 200, 300);
		Btn ("ShopNext", menu.shopPopup, shop.NextShop, 400);
		Btn ("ShopBack", menu.shopPopup, shop.BackShop, -400);
		Btn ("ShopClose", menu.shopPopup, shop.Close, 400, 400);
		// The character page starts shown and the drinks page hidden.
		shop.shopCharacter = Make ("CharacterPage", menu.shopPopup);
		shop.shopDrinks = Make ("DrinksPage", menu.shopPopup, active: false);
		shop.iSelected = Add<Image> ("Selected", shop.shopCharacter);
		shop.listItemCharacter = new List<ItemCharacter> ();
		for (int i = 0; i < 4; i++) {
			var item = Make ("Char" + i, shop.shopCharacter, -300 + 200 * i).AddComponent<ItemCharacter> ();
			item.id = i;
			// The prices come to 0, 100, 200 and 300, so Char0 costs nothing.
			item.price = 100 * i;
			item.iCharIcon = Add<Image> ("Char" + i + "Icon", item.gameObject);
			item.iLock = Add<Image> ("Char" + i + "Lock", item.gameObject);
			item.tCoinNeed = Add<Text> ("Char" + i + "Price", item.gameObject, 0, -100);
			// The item's own object becomes the button, so "click Char2" buys or picks the third
			// character.
			Wire (item.gameObject, item.Buy);
			shop.listItemCharacter.Add (item);
		}
		foreach (var type in Enum.GetValues<ItemDrinks.ItemDrinksType> ()) {
			string name = type == ItemDrinks.ItemDrinksType.HP ? "DrinkHp" : "DrinkStrength";
			var drink = Make (name, shop.shopDrinks, type == ItemDrinks.ItemDrinksType.HP ? -200 : 200).AddComponent<ItemDrinks> ();
			drink.type = type;
			// HP drinks cost 20 and sit at x -200; the other type costs 30 and sits at x 200.
			drink.price = type == ItemDrinks.ItemDrinksType.HP ? 20 : 30;
			drink.tPrice = Add<Text> (name + "Price", drink.gameObject, 0, -100);
			Wire (drink.gameObject, drink.Buy);
		}

		var playWindow = Make ("Play", null, active: false);
		var play = playWindow.AddComponent<GameplayControl> ();
		var sea = Make ("LoopBackground", playWindow).AddComponent<LoopBackgroundControl> ();
		sea.listBgImage = new List<GameObject> ();
		for (int i = -1; i <= 1; i++) {
			// The three tiles sit at x -5.625, 0 and 5.625, and each sprite is 5.625 wide, so they
			// meet edge to edge with no gap.
			var image = Add<SpriteRenderer> ("Sea" + (i + 1), sea.gameObject, 5.625f * i);
			image.sprite = new Sprite ("Sea", 5.625f, 10);
			sea.listBgImage.Add (image.gameObject);
		}
		// The ships stand 9.2 apart at y -2; a ship's lower edge at -3.5 stays clear of the
		// water's upper edge at -4.
		play.p1 = Ship ("P1", playWindow, -4.6f, CharacterType.PLAYER1);
		play.p2 = Ship ("P2", playWindow, 4.6f, CharacterType.ENEMY);
		var water = Make ("Water", playWindow, 0, -4.5f);
		water.tag = "Floor";
		// The water covers x from -20 to 20, so an axe that falls anywhere in that span meets it.
		water.AddComponent<BoxCollider2D> ().size = new Vector2 (40, 1);

		var hud = Make ("HUD", playWindow);
		ui.iHpBar1 = Add<Image> ("HpBar1", hud, -300, 900);
		// One Image serves both UIControl and GameDefine.
		ui.iHpBar2 = define.iHpBarP2 = Add<Image> ("HpBar2", hud, 300, 900);
		ui.iWindLeft = Add<Image> ("WindLeft", hud, -100, 800);
		ui.iWindRight = Add<Image> ("WindRight", hud, 100, 800);
		ui.tCoin = Add<Text> ("Coin", hud, 0, 900);
		// Btn returns the button, so the count text becomes a child of the button's object.
		ui.tItemHpValue = Add<Text> ("ItemHpCount", Btn ("ItemHp", hud, play.UseItemHp, -400, -800).gameObject);
		ui.tItemStrengthValue = Add<Text> ("ItemStrengthCount", Btn ("ItemStrength", hud, play.UseItemStrength, -200, -800).gameObject);
		ui.powerBar = Make ("PowerBar", playWindow, active: false);
		ui.iPower = Add<Image> ("Power", ui.powerBar);

		define.stagePopup = Make ("StagePopup", playWindow, 0, 10, false);
		define.iStageNum = Add<Image> ("StageNum", define.stagePopup);
		define.sprStage = new List<Sprite> ();
		// Nine sprites, Stage1 to Stage9, at indexes 0 to 8.
		for (int i = 1; i <= 9; i++)
			define.sprStage.Add (Art ("Stage" + i));
		define.turnText = Add<SpriteRenderer> ("TurnText", playWindow, 15, 3);
		define.sprTurnP1 = Art ("TurnP1");
		define.sprTurnP2 = Art ("TurnP2");
		define.sprTurnEnemy = Art ("TurnEnemy");

		// While this popup is live, Status appends its title sprite's name, e.g. "P1Win".
		ui.winLosePopup = Make ("ResultPopup", playWindow, active: false).AddComponent<WinLosePopupControl> ();
		var result = ui.winLosePopup;
		result.iTitle = Add<Image> ("Title", result.gameObject, 0, 300);
		var coinPanel = Make ("ResultCoinPanel", result.gameObject);
		result.tCoin = Add<Text> ("ResultCoin", coinPanel);
		result.tCoinAdd = Add<Text> ("ResultCoinAdd", coinPanel, 200);
		result.bNext = Btn ("ResultNext", result.gameObject, result.bNextClick, 200, -300);
		result.bMenu = Btn ("ResultMenu", result.gameObject, result.bMenuClick, -200, -300);
		define.sprP1Win = Art ("P1Win");
		define.sprP2Win = Art ("P2Win");
		define.sprAIWin = Art ("AIWin");
		define.sprHpBarAI = Art ("HpBarAI");
		define.sprHpBarP2 = Art ("HpBarP2");

		define.hitEffect = Effect ("HitEffect", playWindow);
		define.hpUpEffect = Effect ("HpUpEffect", playWindow);
		define.strengthUpEffect = Effect ("StrengthUpEffect", playWindow);

		// A prefab stays out of the scene's object list, and Instantiate names each copy
		// "Axe(Clone)", the name Status looks for.
		define.axePrefap = Engine.Prefab ("Axe");
		define.axePrefap.AddComponent<Axe> ();
		// Each frame, Engine's physics step adds -9.81 × 3 / 60 ≈ -0.49 to the axe's vertical
		// velocity.
		define.axePrefap.AddComponent<Rigidbody2D> ().gravityScale = 3;
		define.axePrefap.AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.5f);
		define.axePrefap.AddComponent<SpriteRenderer> ().sprite = Art ("Axe");
		define.waterSplash = Engine.Prefab ("WaterSplash");
		define.waterSplash.AddComponent<SpriteRenderer> ().sprite = Art ("WaterSplash");

		define.listWindow = new List<WindowInfo> {
			new WindowInfo { name = "Menu", gameWindow = GameWindow.GW_MENU, windowObject = menuWindow },
			new WindowInfo { name = "Play", gameWindow = GameWindow.GW_PLAY, windowObject = playWindow }
		};
		// The computer's level raises its hp and its aim.
		define.listCharacterModule_1 = new List<CharacterModule> ();
		// Pirate i gets 2 + i hp and 40 + 15i aim: 2/40, 3/55, 4/70 and 5/85, while every hero has
		// 20 hp and 50.
		define.listCharacterModule_2 = new List<CharacterModule> ();
		for (int i = 0; i < 4; i++) {
			define.listCharacterModule_1.Add (Module ("Hero" + i, 20, 50));
			define.listCharacterModule_2.Add (Module ("Pirate" + i, 2 + i, 40 + 15 * i));
		}
	}
}
