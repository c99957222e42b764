/*
 * Plain serializable record of one card's stats. The constructor takes its fields in the same
 * order as the columns CsvReader parses from each card row, so the two must change together.
 */
using System;
using UnityEngine;

[Serializable]
public class Card{

	public string cardName;
	public int cardID;
	public int cardCost;
	public int cardHP;
	public int cardBP;
	public int cardAttack;
	public int cardDefence;
	public string eCardName;

	public Card(string _name, int _id, int _cost, int _hp, int _bp, int _attack, int _defence, string _eCardName){
		cardName = _name;
		cardID = _id;
		cardCost = _cost;
		cardHP = _hp;
		cardBP = _bp;
		cardAttack = _attack;
		cardDefence = _defence;
		eCardName = _eCardName;
	}
}
