/*
 * HUD references for gameplay. Start fills coin and item counts from saved data; only the coin
 * text is refreshed every frame, so coin changes show at once.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIControl : MonoBehaviour {
    public static UIControl instance;
    public Image iHpBar1;
    public Image iHpBar2;
    public Image iPower;
    public Image iWindLeft;
    public Image iWindRight;
    public GameObject powerBar;
    public WinLosePopupControl winLosePopup;
    public Text tItemHpValue;
    public Text tItemStrengthValue;
    public Text tCoin;

    void Awake() {
        instance = this;
    }

	
	void Start () {
        tCoin.text = GameManager.dataSave.coin.ToString();
        tItemHpValue.text = GameManager.dataSave.itemHpCount.ToString();
        tItemStrengthValue.text = GameManager.dataSave.itemStrengthCount.ToString();
	}

    void Update() {
        tCoin.text = GameManager.dataSave.coin.ToString();
    }

}
