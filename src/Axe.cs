/*
 * Thrown projectile that damages the first character it touches other than its thrower, moving the
 * shared hit effect to the impact point, or splashes and disappears on reaching the floor; it also
 * destroys itself after falling below y = -10.
 */
using UnityEngine;
using DG.Tweening;

public class Axe : MonoBehaviour {
	public Character mainChar;

	// Update is called once per frame
	void Update () {
		if (transform.position.y < -10) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "Player") {
			Character p = col.GetComponent<Character> ();
			if (p != mainChar) {
				p.state = CharacterState.HIT;
				GameDefine.instance.hitEffect.transform.position = transform.position;
				GameDefine.instance.hitEffect.SetActive (true);
				Destroy (gameObject);
			}
		}

		if (col.tag == "Floor") {
			GameObject effect = GameObject.Instantiate (GameDefine.instance.waterSplash, transform.position, Quaternion.identity);
			Destroy (effect, 0.7f);
			Destroy (gameObject);

			AudioManager.instance.AS_SOUND.Stop ();
			AudioManager.instance.PlaySound (AudioClipType.AC_CEMPLUNG);
		}
	}
}
