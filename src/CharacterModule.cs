using UnityEngine;

[System.Serializable]
public class CharacterModule {
	/// <summary>
	/// HP is used as p2's max hp in single mode.
	/// </summary>
	public int HP;
	public Sprite sprIdle;
	public Sprite sprPrepare;
	public Sprite sprThrow;
	public Sprite sprHit;
	/// <summary>
	/// A higher value narrows the AI's power spread.
	/// </summary>
	[Range(10f, 100f)]
	public float AIExactPercentage = 50;
}
