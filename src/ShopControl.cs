/*
 * Shop popup with two pages, Character and Drinks. Enabling it moves the selection marker onto the
 * saved character, opens the Character page and shows the owned heart and strength item counts.
 * Next and Back move only between the two pages, with no wrap-around.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopControl : MonoBehaviour {
    private enum ShopType
    {
        Character,
        Drinks
    }
    public Image iSelected;
    public List<ItemCharacter> listItemCharacter;
    public static ShopControl instance;
    public Text tHeart;
    public Text tStrength;
    public Text tShopName;
    public GameObject shopCharacter;
    public GameObject shopDrinks;
    private ShopType _shopType;
    /// <summary>
    /// The setter is what switches pages: it writes the enum name into the title and shows exactly
    /// one of the two panels.
    /// </summary>
    private ShopType shopType {
        get { return _shopType; }
        set {
            _shopType = value;
            tShopName.text = value.ToString();
            switch (value) {
                case ShopType.Character:
                    shopCharacter.SetActive(true);
                    shopDrinks.SetActive(false);
                    break;
                case ShopType.Drinks:
                    shopCharacter.SetActive(false);
                    shopDrinks.SetActive(true);
                    break;
            }
        }
    }

    void Awake() {
        instance = this;
    }

    void OnEnable() {
        Debug.Log("Char chon : " + GameManager.dataSave.selectedCharacter);
        // selectedCharacter is used as an index, so it must lie within listItemCharacter or this
        // throws.
        iSelected.transform.position = listItemCharacter[GameManager.dataSave.selectedCharacter].transform.position;
        shopType = ShopType.Character;
        
        tHeart.text = GameManager.dataSave.itemHpCount.ToString();
        tStrength.text = GameManager.dataSave.itemStrengthCount.ToString();
    }

    public void NextShop() {   
        if (shopType == ShopType.Character) {
            shopType = ShopType.Drinks;
        }
    }

    public void BackShop() {
        if (shopType == ShopType.Drinks) {
            shopType = ShopType.Character;
        } 
    }

    public void Close() {
        gameObject.SetActive(false);
    }
}
