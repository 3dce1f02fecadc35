/*
 * Settings panel: each toggle asks AudioManager to flip its flag, then shows the lock image while
 * that saved flag is off.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SettingControl : MonoBehaviour {

    public Button bSound;
    public Button bMusic;
    public Image iLockSound;
    public Image iLockMusic;

	void OnEnable () {
        // Every opening starts the panel at world y 10 and slides it to local y -34 over 0.5s.
        transform.position = new Vector3(0, 10, 0);
        transform.DOLocalMoveY(-34, 0.5f);
        iLockSound.gameObject.SetActive(!GameManager.dataSave.isSoundOn);
        iLockMusic.gameObject.SetActive(!GameManager.dataSave.isMusicOn);
    }

    public void ChangeSoundStatus() {
        AudioManager.instance.ChangeSoundStatus();
        iLockSound.gameObject.SetActive(!GameManager.dataSave.isSoundOn);
    }

    public void ChangeMusicStatus() {
        AudioManager.instance.ChangeMusicStatus();
        iLockMusic.gameObject.SetActive(!GameManager.dataSave.isMusicOn);
    }
}
