/*
 * End-of-round popup. Enabling it marks the game RESULT, shows an ad and locks the buttons; SetWin
 * picks the title sprite and, in single mode, awards coins. canClose gates Menu and Next so each
 * acts once, and only after any coin animation ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WinLosePopupControl : MonoBehaviour {
    public Image iTitle;
    public Text tCoin;
    public Text tCoinAdd;
    public Button bNext;
    public Button bMenu;

    private CharacterType winner;
    private bool canClose = true;

    void OnEnable() {
        // The buttons stay inert until SetWin runs and decides when they unlock.
        canClose = false;
        GameManager.state = GameState.RESULT;
        AdsControl.Instance.showAds();
    }

    public void SetWin(CharacterType charWin) {
        winner = charWin;

        switch (charWin) {
            case CharacterType.PLAYER1:
                iTitle.sprite = GameDefine.instance.sprP1Win;
                break;
            case CharacterType.PLAYER2:
                iTitle.sprite = GameDefine.instance.sprP2Win;
                break;
            case CharacterType.ENEMY:
                iTitle.sprite = GameDefine.instance.sprAIWin;
                break;
        }

        if (GameManager.mode == GameMode.BATTLE) {
            tCoin.transform.parent.gameObject.SetActive(false);
            canClose = true;
        }
        else {
            tCoin.transform.parent.gameObject.SetActive(true);
            int coinAdd = 0;
            tCoin.text = GameManager.dataSave.coin.ToString();
            tCoinAdd.text = "+" + coinAdd;

            if (charWin == CharacterType.PLAYER1) {
                // Reward scales with round: round 3 gives 30. After a 1s delay both 0.5s tweens
                // run: the total counts up to old+30 and saves, while "+30" counts down to "+0"
                // and then unlocks the buttons.
                coinAdd = GameManager.round * 10;
                tCoinAdd.text = "+" + coinAdd;
                DOTween.To(() => GameManager.dataSave.coin, x => { GameManager.dataSave.coin = x; tCoin.text = x.ToString(); }, GameManager.dataSave.coin + coinAdd, 0.5f).SetDelay(1).OnComplete(() =>
                {
                    GameManager.SaveData();
                });
                DOTween.To(() => coinAdd, x => { coinAdd = x; tCoinAdd.text = "+" + x; }, 0, 0.5f).SetDelay(1).OnComplete(() => canClose = true);
            }
            else {
                canClose = true;
            }
        }
    }

    public void bMenuClick() {
        if (canClose) {
            canClose = false;
            GameManager.state = GameState.MENU;
            GameManager.round = 1;
            WindowManager.OpenWindow(GameWindow.GW_MENU);
        }
    }

    public void bNextClick() {
        if (canClose) {
            canClose = false;
            // Only a single-mode win by player 1 advances the round; any other result restarts at
            // round 1.
            if (GameManager.mode == GameMode.SINGLE && winner == CharacterType.PLAYER1) {
                GameManager.round++;
            }
            else {
                GameManager.round = 1;
            }
            WindowManager.OpenWindow(GameWindow.GW_PLAY);
            GameplayControl.instance.InitNewGame( 0.5f);
        }
    }
}
