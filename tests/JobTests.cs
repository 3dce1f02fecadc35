/*
 * Runs each game job end to end on a fresh save. The constructor deletes the prefs file and
 * launches, and every test then drives the built scene with text commands through Program.Do,
 * stepping the engine one frame at a time while it waits. Helpers wrap the common moves: waiting
 * for a side's turn, throwing with an exact or reduced hold, and winning a single match until the
 * result popup appears. Relaunching after a save shows what persists. Tests run one at a time
 * because they all share static game state, the console and the save file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test a job, each on a fresh save, through the scene and the start's own commands.
/// </summary>
public class JobTests {
	/// <summary>
	/// Gathers console output across every launch within one test, so the ad messages the game
	/// prints can be asserted on.
	/// </summary>
	readonly StringWriter log = new StringWriter ();

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with the save file deleted
	/// and a fresh launch.
	/// </summary>
	public JobTests ()
	{
		File.Delete ("playerprefs.json");
		Launch ();
	}

	// A new launch: statics start as a new process would have them.
	void Launch ()
	{
		// The order matters: the old instance and round are cleared before the scene is built, and
		// the console is redirected before anything prints. The final wait of 1.5 seconds lets the
		// opening play out before a test acts.
		Engine.Reset ();
		GameplayControl.instance = null;
		GameManager.round = 1;
		Console.SetOut (log);
		Scene.Build ();
		Engine.Load ();
		Do ("wait 1.5");
	}

	/// <summary>
	/// Each command runs through the same entry point the program uses, in the order given.
	/// </summary>
	static void Do (params string[] commands)
	{
		foreach (string command in commands)
			Program.Do (command);
	}

	static bool Shown (string name) => GameObject.Find (name) != null;

	static GameplayControl Play => GameplayControl.instance;

	static DataSaveModule Data => GameManager.dataSave;

	/// <summary>
	/// Steps the engine one frame at a time until the condition holds, and fails the test after
	/// 3600 frames instead of hanging.
	/// </summary>
	static void WaitFor (Func<bool> condition)
	{
		for (int frame = 0; !condition (); frame++) {
			Assert.True (frame < 60 * 60, "waited a minute");
			Engine.Step ();
		}
	}

	static void WaitForTurn (CharacterType side)
	{
		// Play can be null between matches, so it is checked before its fields are read.
		WaitFor (() => Play != null && Play.canThrow && Play.turn == side);
	}

	// On side's turn, holds for the exact power (a hit) or a share of it, and waits for the landing.
	static void Throw (CharacterType side, float share = 1)
	{
		WaitForTurn (side);
		// The exact power is shifted by the wind in opposite directions for the two sides. For
		// example, with a wind of 0.75, player one needs 10.5, so a share of 0.5 sends "hold
		// 0.875".
		float exact = side == CharacterType.PLAYER1 ? 11.25f - Play.wind : 11.25f + Play.wind;
		// The invariant culture writes the number with a period whatever the machine's culture is.
		Do ("hold " + (exact * share / 6).ToString (CultureInfo.InvariantCulture));
		// The throw is over once no axe clone remains. The extra second lets the hit or miss
		// settle before the next turn.
		WaitFor (() => !Shown ("Axe(Clone)"));
		Do ("wait 1");
	}

	static void WinSingleMatch ()
	{
		Do ("click Play", "click Single");
		while (!Shown ("ResultPopup"))
			Throw (CharacterType.PLAYER1);
		Do ("wait 2");
	}

	[Fact]
	public void LaunchMakesTheSaveOpensTheMenuAndReadsTheSaveNextTime ()
	{
		Assert.Equal ("Menu", WindowManager.GetOpeningWindowName ());
		Assert.Equal (0, GameDefine.instance.fadeImage.color.a);
		Assert.Contains ("Ad: banner shown at Bottom", log.ToString ());
		Assert.Equal ("AC_MENU_MUSIC", AudioManager.instance.AS_MUSIC.clip.name);
		Assert.True (AudioManager.instance.AS_MUSIC.isPlaying);
		Assert.Equal (new[] { true, false, false, false }, Data.listIsUnlockedCharacter);
		// The search text holds literal backslash sequences, so it matches the coin entry exactly
		// as the file stores it, escaped.
		Assert.Contains ("\\u0022coin\\u0022:0", File.ReadAllText ("playerprefs.json"));
		Data.coin = 70;
		GameManager.SaveData ();
		Launch ();
		Assert.Equal (70, Data.coin);
	}

	[Fact]
	public void PlayUnfoldsTheModesAndBackgroundClosesOneThingAtATime ()
	{
		Do ("click Play");
		Assert.True (Shown ("Single") && Shown ("Battle") && !Shown ("Play"));
		Do ("click Setting", "click Shop", "click Background");
		// Background hides the setting popup but leaves the shop up. Each later press closes one
		// more layer: first the shop, then the mode buttons.
		Assert.True (!Shown ("SettingPopup") && Shown ("ShopPopup"));
		Do ("click Background");
		Assert.True (!Shown ("ShopPopup") && Shown ("Single"));
		Do ("click Background", "wait 0.5");
		Assert.True (Shown ("Play") && !Shown ("Single") && !Shown ("Battle"));
	}

	[Fact]
	public void SoundAndMusicToggleShowTheirLocksAndAreSaved ()
	{
		Do ("click Setting", "click Sound", "click Music");
		Assert.True (Shown ("SoundLock") && Shown ("MusicLock"));
		Assert.False (AudioManager.instance.AS_MUSIC.isPlaying);
		AudioManager.instance.PlaySound (AudioClipType.AC_HORN);
		Assert.False (AudioManager.instance.AS_SOUND.isPlaying);
		Do ("click Music");
		Assert.True (AudioManager.instance.AS_MUSIC.isPlaying && !Shown ("MusicLock"));
		Launch ();
		Assert.True (Data.isMusicOn && !Data.isSoundOn);
	}

	[Fact]
	public void ShopSellsLockedCharactersForCoinsAndSelectsUnlockedOnes ()
	{
		Data.coin = 150;
		Do ("click Shop", "click Char2");
		// Char2 costs more than 150 coins, so nothing is taken. Char1 costs 100 and becomes
		// selected.
		Assert.True (Data.coin == 150 && Shown ("Char2Lock"));
		Do ("click Char1");
		Assert.True (Data.coin == 50 && !Shown ("Char1Lock") && Data.selectedCharacter == 1);
		Assert.Equal (GameObject.Find ("Char1").transform.position.x, ShopControl.instance.iSelected.transform.position.x);
		Do ("click Char0");
		Assert.Equal (0, Data.selectedCharacter);
		Do ("click ShopNext");
		Assert.True (Shown ("DrinksPage") && !Shown ("CharacterPage"));
		Do ("click ShopBack");
		Assert.Equal ("Character", ShopControl.instance.tShopName.text);
		Do ("click ShopClose");
		Assert.False (Shown ("ShopPopup"));
		Launch ();
		Assert.True (Data.coin == 50 && Data.listIsUnlockedCharacter [1]);
	}

	[Fact]
	public void DrinksAreBoughtWithCoinsAndRefusedWithout ()
	{
		Data.coin = 40;
		Do ("click Shop", "click ShopNext", "click DrinkHp", "click DrinkStrength");
		// The health drink costs 20. The second drink is refused because 20 coins are not enough,
		// and the count is shown in both the shop and the match UI.
		Assert.True (Data.coin == 20 && Data.itemHpCount == 1 && Data.itemStrengthCount == 0);
		Assert.Equal ("1", ShopControl.instance.tHeart.text);
		Assert.Equal ("1", UIControl.instance.tItemHpValue.text);
		Launch ();
		Assert.True (Data.coin == 20 && Data.itemHpCount == 1);
	}

	[Fact]
	public void SingleMatchHitsMissesAndPaysForTheWin ()
	{
		// Setting this to 100 makes the first computer opponent's throws go exactly where it aims.
		GameDefine.instance.listCharacterModule_2 [0].AIExactPercentage = 100;
		Do ("click Play", "click Single", "wait 1");
		Assert.True (Shown ("StagePopup") && GameDefine.instance.iStageNum.sprite.name == "Stage1" && !Play.canThrow);
		Throw (CharacterType.PLAYER1);
		Assert.Equal (1, Play.p2.hp);
		Assert.Equal ("TurnEnemy", GameDefine.instance.turnText.sprite.name);
		Throw (CharacterType.PLAYER1, 0.5f);
		Assert.Equal ("AC_CEMPLUNG", AudioManager.instance.AS_SOUND.clip.name);
		// The half-power throw misses. In between, the computer's turn has taken one point from
		// player one.
		Assert.True (Play.p1.hp == 19 && Play.p2.hp == 1);
		Throw (CharacterType.PLAYER1);
		Assert.Equal ("P1Win", UIControl.instance.winLosePopup.iTitle.sprite.name);
		Do ("wait 2");
		Assert.Equal (10, Data.coin);
		Assert.Contains ("Ad: interstitial shown", log.ToString ());
		Launch ();
		Assert.Equal (10, Data.coin);
	}

	[Fact]
	public void NextRoundRaisesTheComputerAndALossOrTheMenuStartsOver ()
	{
		WinSingleMatch ();
		float hp = Play.p1.hp;
		Do ("click ResultNext", "wait 1");
		// A win carries player one's health into round 2 and raises the computer to level 1 with 3
		// health.
		Assert.True (GameManager.round == 2 && Play.p2.level == 1 && Play.p2.hp == 3 && Play.p1.hp == hp);
		GameDefine.instance.listCharacterModule_2 [1].AIExactPercentage = 100;
		Play.p1.hp = 1;
		while (!Shown ("ResultPopup"))
			Throw (CharacterType.PLAYER1, 0.5f);
		Assert.Equal ("AIWin", UIControl.instance.winLosePopup.iTitle.sprite.name);
		Do ("wait 2");
		Assert.Equal (10, Data.coin);
		Do ("click ResultNext", "wait 1");
		// After a loss, the next match starts over at round 1 with full health and a level 0
		// computer.
		Assert.True (GameManager.round == 1 && Play.p2.level == 0 && Play.p1.hp == 20);
		WinSingleMatch ();
		Do ("click ResultMenu", "wait 1");
		Assert.True (GameManager.round == 1 && WindowManager.GetOpeningWindow () == GameWindow.GW_MENU);
		WinSingleMatch ();
		GameManager.round = 9;
		Do ("click ResultNext", "wait 1");
		// When round 9 advances to 10, the stage image still shows Stage9.
		Assert.True (GameManager.round == 10 && GameDefine.instance.iStageNum.sprite.name == "Stage9");
	}

	[Fact]
	public void BattleIsTwoPlayersTakingTurnsWithoutCoins ()
	{
		WinSingleMatch ();
		Do ("click ResultMenu", "wait 1", "click Play", "click Battle", "wait 1");
		// Battle gives both players 10 health and replaces the computer with a second player, with
		// no health drink on screen.
		Assert.True (Play.p1.hp == 10 && Play.p2.hp == 10 && Play.p2.type == CharacterType.PLAYER2 && !Shown ("ItemHp"));
		Assert.True (UIControl.instance.iHpBar1.fillAmount == 1 && UIControl.instance.iHpBar2.fillAmount == 1);
		while (!Shown ("ResultPopup")) {
			Throw (CharacterType.PLAYER1, 0.5f);
			Assert.Equal ("TurnP2", GameDefine.instance.turnText.sprite.name);
			Throw (CharacterType.PLAYER2);
		}
		Assert.Equal ("P2Win", UIControl.instance.winLosePopup.iTitle.sprite.name);
		Do ("wait 2");
		// The coins are still the 10 from the earlier single win, so battle pays nothing.
		Assert.True (Data.coin == 10 && !Shown ("ResultCoinPanel"));
	}

	[Fact]
	public void DrinksInAMatchHealWithinTwoOfMaxAndStrengthenTheNextHit ()
	{
		Data.itemHpCount = 1;
		Data.itemStrengthCount = 1;
		GameDefine.instance.listCharacterModule_2 [0].AIExactPercentage = 100;
		Do ("click Play", "click Single");
		// On the first two tries the drink stays unused. Between them, the missed throws give the
		// computer turns that wear player one down.
		for (int hits = 0; hits < 2; hits++) {
			WaitForTurn (CharacterType.PLAYER1);
			Do ("click ItemHp");
			Assert.Equal (1, Data.itemHpCount);
			Throw (CharacterType.PLAYER1, 0.5f);
		}
		WaitForTurn (CharacterType.PLAYER1);
		Do ("click ItemHp");
		Assert.True (Play.p1.hp == 20 && Data.itemHpCount == 0 && Shown ("HpUpEffect"));
		Do ("click ItemStrength");
		Assert.True (Play.p1.isUsingItemStrength && Data.itemStrengthCount == 0 && UIControl.instance.tItemStrengthValue.text == "0");
		Throw (CharacterType.PLAYER1);
		// The strengthened hit leaves the enemy at -1, and the effect ends after that one throw.
		Assert.True (Play.p2.hp == -1 && !Play.p1.isUsingItemStrength);
	}

	[Fact]
	public void BackQuits ()
	{
		Do ("back");
		Assert.True (Application.hasQuit);
	}

	[Fact]
	public void BackgroundScrollsAndWrapsWithoutGaps ()
	{
		Do ("click Play", "click Battle", "wait 5");
		var sea = GameObject.Find ("LoopBackground").GetComponent<LoopBackgroundControl> ();
		float[] xs = sea.listBgImage.Select (g => g.transform.position.x).OrderBy (x => x).ToArray ();
		// After five seconds, the three images still lie 5.625 apart and the rightmost sits within
		// one and a half widths, so wrapping has left no gap.
		Assert.True (xs [2] < 5.625f * 1.5f, string.Join (", ", xs));
		Assert.Equal (5.625f, xs [1] - xs [0], 2);
		Assert.Equal (5.625f, xs [2] - xs [1], 2);
		sea.loopType = BackgroundLoopType.VERTICAL;
		sea.moveSpeed = -2;
		for (int i = 0; i < 3; i++)
			sea.listBgImage [i].transform.position = new Vector3 (0, 10 * i - 10);
		Do ("wait 5");
		float[] ys = sea.listBgImage.Select (g => g.transform.position.y).OrderBy (y => y).ToArray ();
		Assert.True (ys [0] > -15, string.Join (", ", ys));
		Assert.Equal (10, ys [1] - ys [0], 2);
		Assert.Equal (10, ys [2] - ys [1], 2);
	}

	[Fact]
	public void WindowsOpenAndAreFoundByName ()
	{
		WindowManager.OpenWindow ("Play");
		Do ("wait 1");
		Assert.Equal ("Play", WindowManager.GetOpeningWindowName ());
		Assert.Equal (GameWindow.GW_PLAY, WindowManager.GetOpeningWindow ());
		Assert.False (WindowManager.GetWindowObject ("Menu").activeSelf);
		Assert.Null (WindowManager.GetWindowObject ("Shop"));
		WindowManager.OpenWindow ("Nowhere");
		Do ("wait 1");
		// An unknown name does not fail. The opening window then reads as the value 9999.
		Assert.Equal ((GameWindow)9999, WindowManager.GetOpeningWindow ());
	}
}
