/*
 * Player progress saved as JSON by GameManager: coins, audio toggles, item counts, unlock flags
 * and selected character.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DataSaveModule {
	public int coin;
	public bool isSoundOn;
	public bool isMusicOn;
	public int itemStrengthCount;
	public int itemHpCount;
	public List<bool> listIsUnlockedCharacter;
	public int selectedCharacter;
}
