/*
 * Drives the main menu screen. Enabling it plays menu music, marks the game as MENU and stacks the
 * hidden Single and Battle buttons on the Play button. Play slides them apart; tapping the
 * background closes an open popup or slides them back. Single and Battle set the mode, reset
 * gameplay and open the play window through WindowManager.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MenuControl : MonoBehaviour {
    public static MenuControl instance;
    public Button bPlay;
    public Button bSingle;
    public Button bBattle;
    public GameObject settingPopup;
    public GameObject shopPopup;

    void Awake() {
        instance = this;
    }

    void Update() {
        // On Android, Escape sends the app to the background through the current activity's
        // moveTaskToBack; on other platforms it quits.
        if (Input.GetKeyUp(KeyCode.Escape)) {
            if (Application.platform == RuntimePlatform.Android) {
                AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                activity.Call<bool>("moveTaskToBack", true);
            }
            else {
                Application.Quit();
            }
        }
    }

    void OnEnable() {
        // AudioManager may not exist yet, so music is skipped rather than throwing.
        if(AudioManager.instance != null) {
            AudioManager.instance.PlayMusic(AudioClipType.AC_MENU_MUSIC);
        }

        GameManager.state = GameState.MENU;
        bPlay.gameObject.SetActive(true);
        bSingle.gameObject.SetActive(false);
        bBattle.gameObject.SetActive(false);
        bSingle.transform.position = bPlay.transform.position;
        bBattle.transform.position = bPlay.transform.position;
    }
    #region OnClickMethods
    public void bPlayClick() {
        bSingle.transform.position = bPlay.transform.position;
        bBattle.transform.position = bPlay.transform.position;
        bPlay.gameObject.SetActive(false);
        bSingle.gameObject.SetActive(true);
        bBattle.gameObject.SetActive(true);
        // SetUpdate(true) runs the slide on unscaled time, so it still plays if Time.timeScale is
        // 0.
        bSingle.transform.DOLocalMoveX(-200, 0.3f).SetUpdate(true);
        bBattle.transform.DOLocalMoveX(200, 0.3f).SetUpdate(true);
    }

    /// <summary>
    /// One tap closes one layer: settings first, then shop, and only with neither open does it
    /// collapse the mode buttons.
    /// </summary>
    public void BackgoundClick() {
        if (settingPopup.activeInHierarchy) {
            settingPopup.SetActive(false);
            return;
        }

        if (shopPopup.activeInHierarchy) {
            shopPopup.SetActive(false);
            return;
        }

        backPlay();
    }

    public void backPlay() {
        bSingle.transform.DOLocalMoveX(-16, 0.3f).SetUpdate(true);
        // Only the Battle tween's completion restores the layout; both tweens last 0.3s, so Single
        // has also finished by then.
        bBattle.transform.DOLocalMoveX(-16, 0.3f).SetUpdate(true).OnComplete(() => {
            bPlay.gameObject.SetActive(true);
            bSingle.gameObject.SetActive(false);
            bBattle.gameObject.SetActive(false);
            bSingle.transform.position = bPlay.transform.position;
            bBattle.transform.position = bPlay.transform.position;
        });        
    }

    public void bSingleClick() {
        GameManager.mode = GameMode.SINGLE;
        GameManager.state = GameState.PLAYING;

        if(GameplayControl.instance != null) {
            // The gameplay is reset at once, while the window swap waits for WindowManager's 0.5s
            // fade.
            GameplayControl.instance.InitNewGame(0f);
        }

        WindowManager.OpenWindow(GameWindow.GW_PLAY);
    }

    public void bBattleClick() {
        GameManager.mode = GameMode.BATTLE;
        GameManager.state = GameState.PLAYING;

        if (GameplayControl.instance != null) {
            GameplayControl.instance.InitNewGame(0f);
        }

        WindowManager.OpenWindow(GameWindow.GW_PLAY);
    }

    public void ShowSettingPopup() {
        settingPopup.SetActive(true);
    }

    public void ShowShopPopup() {
        shopPopup.SetActive(true);
    }
    #endregion
}
