/*
 * Shows one character's shop entry and handles buying it. On enable, it fills in the price, the
 * lock icon and the idle sprite, using id to look up saved unlock data and the character
 * definitions. Buy selects an unlocked character, or unlocks a locked one when there are enough
 * coins. Either way it moves the shared selection marker here and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class ItemCharacter : MonoBehaviour
{
    #region Variables
    private bool _isLocked; // Biến riêng tư

    // Thuộc tính
    public bool isLocked
    {
        get { return _isLocked; }
        // The setter keeps the lock icon's visibility in step with the flag, so iLock must be
        // assigned before the first set.
        set
        {
            _isLocked = value;
            if (value)
            {
                iLock.gameObject.SetActive(true);
            }
            else
                iLock.gameObject.SetActive(false);
        }
    }
    public int id;
    public int price;
    public Image iCharIcon;
    public Image iLock;

    public Text tCoinNeed;
    #endregion

    private void OnEnable()
    {
        tCoinNeed.text = price.ToString();
        // id must be a valid index into both the saved unlock list and the character list.
        isLocked = !GameManager.dataSave.listIsUnlockedCharacter[id];
        iCharIcon.sprite = GameDefine.instance.listCharacterModule_1[id].sprIdle;
    }

    public void Buy()
    {
        if (GameManager.dataSave.listIsUnlockedCharacter[id])
        {
            GameManager.dataSave.selectedCharacter = id;
            ShopControl.instance.iSelected.transform.position = this.transform.position;
            GameManager.SaveData();
        }
        else if (GameManager.dataSave.coin >= price && !GameManager.dataSave.listIsUnlockedCharacter[id])
        {
            GameManager.dataSave.listIsUnlockedCharacter[id] = true;
            GameManager.dataSave.coin -= price;
            isLocked = false;
            GameManager.dataSave.selectedCharacter = id;
            ShopControl.instance.iSelected.transform.position = this.transform.position;
            GameManager.SaveData();
        }
    }
}
