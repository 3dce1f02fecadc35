/*
 * Drives one combatant through a sprite state machine (IDLE, PREPARE, THROW, HIT) whose setter
 * also runs the side effects: the power bar, spawning the axe, sound, camera shake and damage. A
 * human player charges power by holding a touch and throws on release, while in single mode the AI
 * character runs AutoAttackCoroutine instead. Both paths end in ChangeToIdle, which hands the turn
 * to GameplayControl. The class reads and writes shared singletons such as GameplayControl,
 * UIControl, GameDefine and GameManager.state.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class Character : MonoBehaviour {

	private int _level;
	public int level {
		get {
			return _level;
		}

		// Picks this side's sprite set by index, with ENEMY and PLAYER2 sharing list 2, so value
		// must be a valid index; it then resets to IDLE so the new idle sprite shows at once.
		set {
			_level = value;
			switch (type) {
			case CharacterType.ENEMY:
			case CharacterType.PLAYER2:
				characterModule = GameDefine.instance.listCharacterModule_2 [value];
				state = CharacterState.IDLE;
				break;
			case CharacterType.PLAYER1:
				characterModule = GameDefine.instance.listCharacterModule_1 [value];
				state = CharacterState.IDLE;
				break;
			}
		}
	}

	private float powerMax = 19f;
	private float _power;
	public float power {
		get {
			return _power;
		}

		// Values of 19 or more are ignored, so charging stops just below the cap; e.g. a power of
		// 9.5 fills the shared power bar halfway.
		set {
			if (value < powerMax) {
				_power = value;
				UIControl.instance.iPower.fillAmount = value / powerMax;
			}
		}
	}
	[HideInInspector] public bool isUsingItemStrength;
	public CharacterType type;
	public SpriteRenderer render;

	private CharacterState _state;
	public CharacterState state {
		get {
			return _state;
		}

		set {
			_state = value;

			switch (value) {
			case CharacterState.IDLE:
				render.sprite = characterModule.sprIdle;
				break;
			case CharacterState.PREPARE:
				render.sprite = characterModule.sprPrepare;

				UIControl.instance.powerBar.transform.position = transform.position + new Vector3 (0, 4);
				UIControl.instance.powerBar.SetActive (true);
				break;
			case CharacterState.THROW:
				UIControl.instance.powerBar.SetActive (false);
				// Throw reads power before it is cleared; it also zeroes power and closes
				// canThrow.
				Throw ();
				render.sprite = characterModule.sprThrow;
				break;
			case CharacterState.HIT:
				AudioManager.instance.AS_SOUND.Stop ();
				AudioManager.instance.PlaySound (AudioClipType.AC_DAMAGE_1);

				StartCoroutine (HitEffect ());
				render.sprite = characterModule.sprHit;
				Shake ();

				// A strength item armed by p1 makes p2's next hit cost 3 HP instead of 1, and that
				// hit uses the item up.
				if (GameplayControl.instance.p1.isUsingItemStrength && GameplayControl.instance.p2 == this)
				{
					GameplayControl.instance.p1.isUsingItemStrength = false;
					hp -= 3;
				}
				else
				{
					hp -= 1;
				}
				break;
			}
		}
	}
	public Animator shipWaveAni;
	private float _hp;
	public float hp {
		get {
			return _hp;
		}

		set {
			// The fill uses whatever hpMax holds at assignment time, so callers set hpMax before
			// hp.
			_hp = value;
			if (type == CharacterType.PLAYER1) {
				UIControl.instance.iHpBar1.fillAmount = value / hpMax;
			} else {
				UIControl.instance.iHpBar2.fillAmount = value / hpMax;
			}
		}
	}
	public float hpMax = 10f;
	public CharacterModule characterModule;

	void Awake() {
		shipWaveAni.enabled = false;
		// Starts the wave animation after a random delay of up to 0.5 s, so separate characters do
		// not bob in step.
		Invoke ("StartWaveAni", Random.Range(0f, 0.5f));
	}

	void StartWaveAni()
	{
		shipWaveAni.enabled = true;
	}

	void Start () {
		state = CharacterState.IDLE;
	}

	public void AutoAttack()
	{
		if (GameManager.state != GameState.PLAYING)
			return;
		
		Debug.Log ("Call Auto Attack");

		// StopAllCoroutines also ends any shake or hit blink still running on this character.
		StopAllCoroutines ();
		StartCoroutine (AutoAttackCoroutine ());
	}

	IEnumerator AutoAttackCoroutine ()
	{
		// Waits frame by frame until it is this character's turn and throwing is allowed.
		while (GameplayControl.instance.turn != type || !GameplayControl.instance.canThrow) {
			Debug.Log ("khong auto atk boi vi " + GameplayControl.instance.turn + " khac " + type);
			yield return null;
		}

		float range = GameDefine.instance.listCharacterModule_2 [level].AIExactPercentage;
		// Aim spread: with AIExactPercentage 50, range = 0.5 * 5 = 2.5; with wind 1 the ideal
		// power is -12.25, so the target is drawn from [-14.75, -9.75]. Only its magnitude is
		// charged below, at 0.1 per frame, as a human player would charge.
		range = ((100f - range) / 100f) * 5f;
		float exactPower = -11.25f - GameplayControl.instance.wind;
		float targetPower = Random.Range (exactPower - range, exactPower + range);
		Debug.Log ("Ex Power la : " + targetPower);
		targetPower = Mathf.Clamp (targetPower, -powerMax + 0.2f, powerMax - 0.2f);

		state = CharacterState.PREPARE;
		power = 0;
		while (power < Mathf.Abs(targetPower)) {
			power += 0.1f;
			yield return null;
		}

		state = CharacterState.THROW;
		Invoke ("ChangeToIdle", 0.5f);
	}

	void Update () {
		// && binds tighter than ||, so each of these skips input: a touch over UI, a state other
		// than playing, a closed throw window, or another side's turn.
		if (Input.touchCount > 0 && EventSystem.current.IsPointerOverGameObject (Input.GetTouch (0).fingerId) ||
			GameManager.state != GameState.PLAYING || !GameplayControl.instance.canThrow || GameplayControl.instance.turn != type)
			return;

		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				if (GameplayControl.instance.canThrow && GameplayControl.instance.turn == type) {
					state = CharacterState.PREPARE;
				}
			}
		}
		// Power rises 0.1 per frame while charging, so charge speed follows the frame rate.
		if (state == CharacterState.PREPARE) {
			power += 0.1f;
		}

		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Ended && GameplayControl.instance.turn == type && state == CharacterState.PREPARE) {
				state = CharacterState.THROW;
				// The throw sprite stays for 0.5 s before ChangeToIdle passes the turn.
				Invoke ("ChangeToIdle", 0.5f);
			}
		}
	}

	public void Throw ()
	{
		if (GameManager.state != GameState.PLAYING)
			return;
		
		AudioManager.instance.PlaySound (AudioClipType.AC_HURT);
		// dir is 1 for PLAYER1 and -1 otherwise, and it mirrors the spawn offset, velocity, spin
		// and sprite scale; e.g. PLAYER1 at power 10 with wind 2 gets velocity (12, 12).
		int dir = (type == CharacterType.PLAYER1 ? 1 : -1);
		GameObject axe = GameObject.Instantiate(GameDefine.instance.axePrefap, transform.position + new Vector3(-1 * dir, 2), Quaternion.identity);
		axe.GetComponent<Axe> ().mainChar = this;
		axe.GetComponent<Rigidbody2D>().velocity = new Vector2(dir * power + GameplayControl.instance.wind, power + GameplayControl.instance.wind * dir);
		axe.GetComponent<Rigidbody2D> ().angularVelocity = -dir * (360f + power * 60f);
		axe.transform.localScale = new Vector3 (dir * 0.2f, 0.2f, 1);
		power = 0;
		GameplayControl.instance.canThrow = false;
	}

	void Shake ()
	{
		StartCoroutine (ShakeCoroutine ());
	}

	IEnumerator ShakeCoroutine ()
	{
		// Seven 0.1 s jitters of up to 0.1 units, after which the camera returns to the origin.
		for (int i = 0; i < 7; i++) {
			Camera.main.transform.position = new Vector3 (Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), -10);
			yield return new WaitForSeconds (0.1f);
		}
		Camera.main.transform.position = new Vector3 (0, 0, -10);

		state = CharacterState.IDLE;

		// The loss check waits until the shake ends, and the winner is the other character's type.
		if (hp <= 0 && GameManager.state == GameState.PLAYING) {
			GameManager.state = GameState.RESULT;
			UIControl.instance.winLosePopup.gameObject.SetActive (true);

			if (GameplayControl.instance.p1.type == type) {
				UIControl.instance.winLosePopup.SetWin (GameplayControl.instance.p2.type);
			} else {
				UIControl.instance.winLosePopup.SetWin (GameplayControl.instance.p1.type);
			}
		}
	}

	void ChangeToIdle ()
	{
		state = CharacterState.IDLE;

		// The turn passes only while playing, so no new turn starts after the result popup.
		if (GameManager.state == GameState.PLAYING) {
			GameplayControl.instance.ChangeTurn ();
		}
	}

	IEnumerator HitEffect ()
	{
		float t = 0;
		float alpha = 0;

		// Alternates alpha between 0 and 1 every 0.1 s for about one second, then restores full
		// colour.
		while (t < 1) {
			t += 0.1f;
			alpha = 1 - alpha;
			render.color = new Color (1, 1, 1, alpha);
			yield return new WaitForSeconds (0.1f);

		}
		render.color = Color.white;
	}
}
