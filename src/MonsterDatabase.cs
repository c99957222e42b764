using System.Collections.Generic;
using UnityEngine;

public class MonsterDatabase : MonoBehaviour {

	public static MonsterDatabase instanceMDB;
	public List<Monster> monsters = new List<Monster>();

	// Use this for initialization
	void Awake () {
		// Same singleton pattern as CardDatabase: only the first monster list survives scene
		// loads.
		if (instanceMDB == null) {
			instanceMDB = this;
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
		}
	}
}
