/*
 * Runs the match flow that both characters share: whose turn it is, the wind, and when throwing is
 * allowed. A new game resets HP, levels and wind, then shows a stage popup in single mode or the
 * turn banner otherwise. When the banner slides away canThrow opens, and in single mode an enemy
 * turn starts the AI attack. A throw closes canThrow, and the thrower's ChangeToIdle calls
 * ChangeTurn, which rerolls the wind and shows the next banner.
 */
using UnityEngine;
using DG.Tweening;

public class GameplayControl : MonoBehaviour {

	public static GameplayControl instance;

	private float windMax = 4f;
	private float windMin = -4f;
	private float _wind;
	public float wind {
		get {
			return _wind;
		}

		set {
			// Values outside [-4, 4] are ignored; one arrow fills by |wind| / 4 and the other
			// empties, so a wind of -2 fills the left arrow halfway.
			if (value >= windMin && value <= windMax) {
				_wind = value;
				if (value < 0) {
					UIControl.instance.iWindRight.fillAmount = 0;
					UIControl.instance.iWindLeft.fillAmount = Mathf.Abs (value) / windMax;
				} else {
					UIControl.instance.iWindLeft.fillAmount = 0;
					UIControl.instance.iWindRight.fillAmount = Mathf.Abs (value) / windMax;
				}
			}
		}
	}
	public CharacterType turn;
	public Character p1;
	public Character p2;
	public bool canThrow;

	void Awake ()
	{
		instance = this;
	}

	void Start () {
	}
	
	void OnEnable () {
		AudioManager.instance.PlayMusic (AudioClipType.AC_GAMEPLAY_MUSIC);
		// Re-enabling this object during a match restarts the match.
		if (GameManager.state == GameState.PLAYING)
			InitNewGames ();
	}

	public void InitNewGame (float _time = 0)
	{
		Invoke ("InitNewGames", _time);
	}

	void InitNewGames ()
	{
		p1.isUsingItemStrength = false;
		UIControl.instance.winLosePopup.gameObject.SetActive (false);
		p2.type = GameManager.mode == GameMode.BATTLE ? CharacterType.PLAYER2 : CharacterType.ENEMY;
		if (GameManager.mode == GameMode.SINGLE) {
			p1.level = GameManager.dataSave.selectedCharacter;
			Debug.Log ("P1 level la : " + p1.level);
			// Enemy level follows the round: round 1 gives 0, and round 4 or later gives 3.
			p2.level = Mathf.Clamp (GameManager.round, 1, 4) - 1;
			Debug.Log ("P2 level la : " + p2.level + " round la : " + GameManager.round);
			UIControl.instance.tItemStrengthValue.transform.parent.gameObject.SetActive (true);
			UIControl.instance.tItemHpValue.transform.parent.gameObject.SetActive (true);

			// P1's HP resets only in round 1, so damage carries into later rounds.
			if (GameManager.round == 1) {
				p1.hpMax = 20;
				p1.hp = 20;
			}
			p2.hpMax = GameDefine.instance.listCharacterModule_2 [p2.level].HP;
			p2.hp = p2.hpMax;
		} else {
			UIControl.instance.tItemStrengthValue.transform.parent.gameObject.SetActive (false);
			UIControl.instance.tItemHpValue.transform.parent.gameObject.SetActive (false);
			p1.hpMax = 10;
			p2.hpMax = 10;
			p1.hp = 10;
			p2.hp = 10;

			p1.level = 1;
			p2.level = 1;
		}
		wind = Random.Range (windMin, windMax);
		turn = CharacterType.PLAYER1;
		// Throwing stays closed until the opening banner finishes.
		canThrow = false;
		UIControl.instance.powerBar.SetActive (false);

		GameDefine.instance.iHpBarP2.sprite = GameManager.mode == GameMode.SINGLE ? GameDefine.instance.sprHpBarAI : GameDefine.instance.sprHpBarP2;

		if (GameManager.mode == GameMode.SINGLE) {
			ShowStagePopup ();
		} else {
			ShowTurnText ();
		}
		
		GameManager.state = GameState.PLAYING;
	}

	void ShowStagePopup ()
	{
		GameDefine.instance.stagePopup.transform.position = new Vector3 (0, 10, 0);
		GameDefine.instance.stagePopup.SetActive (true);
		// Rounds past the last stage sprite show the last one.
		GameDefine.instance.iStageNum.sprite = GameDefine.instance.sprStage [Mathf.Clamp (GameManager.round, 1, GameDefine.instance.sprStage.Count) - 1];

		// Drops in from y = 10 over 0.8 s, holds for 1 s, rises back over 0.4 s, then shows the
		// turn banner.
		GameDefine.instance.stagePopup.transform.DOMoveY (0, 0.8f).OnComplete (() => {
			GameDefine.instance.stagePopup.transform.DOMoveY (10, 0.4f).SetDelay(1).OnComplete (() => {
				ShowTurnText ();
			});
		});
	}

	public void ChangeTurn() {
		canThrow = false;
		wind = Random.Range (windMin, windMax);
		// Any side other than PLAYER1 hands back to PLAYER1, and PLAYER1 hands to ENEMY in single
		// mode or to PLAYER2 otherwise.
		if (turn != CharacterType.PLAYER1) {
			turn = CharacterType.PLAYER1;
		} else {
			turn = GameManager.mode == GameMode.SINGLE ? CharacterType.ENEMY : CharacterType.PLAYER2;
		}
		ShowTurnText ();
	}

	void ShowTurnText ()
	{
		if (GameManager.state == GameState.PLAYING) {
			if (turn == CharacterType.PLAYER1) {
				GameDefine.instance.turnText.sprite = GameDefine.instance.sprTurnP1;

				// Slides in from the left after 1 s, rests for 1 s and leaves to the right; only
				// then may the player throw.
				GameDefine.instance.turnText.transform.localPosition = new Vector3 (-15, GameDefine.instance.turnText.transform.position.y, 0);

				GameDefine.instance.turnText.transform.DOLocalMoveX (0, 0.5f).SetDelay (1f).OnComplete (() => {
					GameDefine.instance.turnText.transform.DOLocalMoveX (15, 0.5f).SetDelay (1f).OnComplete (() => {
						canThrow = true;
					});
				});
			} else {
				GameDefine.instance.turnText.sprite = turn == CharacterType.ENEMY ? GameDefine.instance.sprTurnEnemy : GameDefine.instance.sprTurnP2;

				GameDefine.instance.turnText.transform.localPosition = new Vector3 (15, GameDefine.instance.turnText.transform.position.y, 0);

				GameDefine.instance.turnText.transform.DOLocalMoveX (0, 0.5f).SetDelay (1f).OnComplete (() => {
					GameDefine.instance.turnText.transform.DOLocalMoveX (-15, 0.5f).SetDelay (1f).OnComplete (() => {
						canThrow = true;
						if (GameManager.mode == GameMode.SINGLE) {
							Debug.Log ("Call Auto Attack");
							// AutoAttack starts its coroutine, which runs up to its first yield
							// while canThrow is still true and so passes its wait loop; clearing
							// canThrow afterwards keeps touch input from driving the AI character.
							p2.AutoAttack ();
							canThrow = false;
						}
					});
				});
			}
		} else {
			// Outside a match the banner is skipped and throwing opens at once.
			canThrow = true;
		}
	}

	public void UseItemHp()
	{
		// Heals 2 only on P1's turn and only if that stays within hpMax; e.g. with a max of 20, 18
		// HP is allowed and 19 is not.
		if (GameManager.dataSave.itemHpCount > 0 && turn == CharacterType.PLAYER1 && p1.hp <= p1.hpMax - 2) {
			GameDefine.instance.hpUpEffect.transform.position = p1.transform.position + new Vector3 (0, 3, 0);
			GameDefine.instance.hpUpEffect.SetActive (true);
			p1.hp += 2;
			GameManager.dataSave.itemHpCount--;
			GameManager.SaveData ();
			UIControl.instance.tItemHpValue.text = GameManager.dataSave.itemHpCount.ToString ();
		}
	}

	public void UseItemStrength()
	{
		// Only one strength item can be armed at a time, and Character's HIT case uses it up.
		if (GameManager.dataSave.itemStrengthCount > 0 && turn == CharacterType.PLAYER1 && !p1.isUsingItemStrength) {
			GameDefine.instance.strengthUpEffect.transform.position = p1.transform.position + new Vector3 (0, 3, 0);
			GameDefine.instance.strengthUpEffect.SetActive (true);
			p1.isUsingItemStrength = true;
			GameManager.dataSave.itemStrengthCount--;
			GameManager.SaveData ();
			UIControl.instance.tItemStrengthValue.text = GameManager.dataSave.itemStrengthCount.ToString ();
		}
	}
}
