using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so the list in MonsterDatabase shows in the Inspector. The fields follow one monster
/// CSV row in column order: name, English name, HP, sprite size x and y, then 14 deck card IDs.
/// </summary>
[Serializable]
public class Monster{

	public string monsterName;
	public string englishMonsterName;
	public int monsterHP;
	public float x;
	public float y;
	public List<int> deck = new List<int>();

	public Monster(string _name, string _englishName, int _hp, float _x, float _y, int _deck0, int _deck1, int _deck2, int _deck3, int _deck4, int _deck5, int _deck6, int _deck7, int _deck8, int _deck9, int _deck10, int _deck11, int _deck12, int _deck13){
		monsterName = _name;
		englishMonsterName = _englishName;
		monsterHP = _hp;
		x = _x;
		y = _y;
		deck.AddRange(new int[] { _deck0, _deck1, _deck2, _deck3, _deck4, _deck5, _deck6, _deck7, _deck8, _deck9, _deck10, _deck11, _deck12, _deck13 });
	}
}
