/*
 * Keeps one card list alive across scene loads: the first instance persists and any later copy
 * destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardDatabase : MonoBehaviour {

	public static CardDatabase instanceCDB;
	public List<Card> cards = new List<Card>();

	// Use this for initialization
	void Awake () {
		if (instanceCDB == null) {
			instanceCDB = this;
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
		}
	}
}
