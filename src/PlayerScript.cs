using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress: deck, inventory, cleared stages and the stats that the deck totals give.
/// Survives scene loads like CardDatabase; restores the saved values when it starts and saves them
/// when the application quits.
/// </summary>
public class PlayerScript : MonoBehaviour {

	public static PlayerScript instancePS;

	/// <summary>
	/// Starter deck: cards 0 to 12, each cost 1, HP 2, attack 1 and defence 1; 0 to 8 give BP 2 and
	/// 9 to 12 give BP 1. The stats below are its totals.
	/// </summary>
	public List<int> deck = new List<int>{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
	public List<int> inventory = new List<int>();
	public List<int> clearID = new List<int>();
	public List<int> extraID = new List<int>();
	public int maxCost = 13;
	public int maxHP = 26;
	public int maxBP = 22;
	public int totalAttack = 13;
	public int totalDefence = 13;

	void Awake () {
		if (instancePS == null) {
			instancePS = this;
			DontDestroyOnLoad(gameObject);
			deck = SaveData.GetList<int>("deck", deck);
			inventory = SaveData.GetList<int>("inventory", inventory);
			clearID = SaveData.GetList<int>("clearID", clearID);
			extraID = SaveData.GetList<int>("extraID", extraID);
			maxCost = SaveData.GetInt("maxCost", maxCost);
			maxHP = SaveData.GetInt("maxHP", maxHP);
			maxBP = SaveData.GetInt("maxBP", maxBP);
			totalAttack = SaveData.GetInt("totalAttack", totalAttack);
			totalDefence = SaveData.GetInt("totalDefence", totalDefence);
		}else{
			Destroy(gameObject);
		}
	}

	void OnApplicationQuit () {
		SaveData.SetList<int>("deck", deck);
		SaveData.SetList<int>("inventory", inventory);
		SaveData.SetList<int>("clearID", clearID);
		SaveData.SetList<int>("extraID", extraID);
		SaveData.SetInt("maxCost", maxCost);
		SaveData.SetInt("maxHP", maxHP);
		SaveData.SetInt("maxBP", maxBP);
		SaveData.SetInt("totalAttack", totalAttack);
		SaveData.SetInt("totalDefence", totalDefence);
		SaveData.Save();
	}
}
