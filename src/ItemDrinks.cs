/*
 * Shop entry for one drink. It shows its price when enabled, and Buy spends coins only when the
 * balance covers the price. A purchase adds one HP or strength item, refreshes both the gameplay
 * and shop counters, and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDrinks : MonoBehaviour {
	public enum ItemDrinksType
	{
		HP,
		STRENGTH
	}

	public Text tPrice;
	public int price;
	public ItemDrinksType type;

	void OnEnable ()
	{
		tPrice.text = price.ToString();
	}

	public void Buy ()
	{
		if (GameManager.dataSave.coin >= price) {
			GameManager.dataSave.coin -= price;
			switch (type) {
			case ItemDrinksType.HP:
				GameManager.dataSave.itemHpCount += 1;
				UIControl.instance.tItemHpValue.text = GameManager.dataSave.itemHpCount.ToString ();
				ShopControl.instance.tHeart.text = GameManager.dataSave.itemHpCount.ToString ();
				break;
			case ItemDrinksType.STRENGTH:
				GameManager.dataSave.itemStrengthCount += 1;
				UIControl.instance.tItemStrengthValue.text = GameManager.dataSave.itemStrengthCount.ToString ();
				ShopControl.instance.tStrength.text = GameManager.dataSave.itemStrengthCount.ToString ();
				break;
			}
			GameManager.SaveData ();
		}
	}
}
