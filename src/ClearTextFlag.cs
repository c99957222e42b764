/*
 * On start, shows the cleared enemy's name in the device language, records its ID in the player's
 * clear list and saves. FlagIn marks the matching stage flags as cleared and removes this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearTextFlag : MonoBehaviour {

	private PlayerScript player;
	private CardDatabase cardDatabase;

	public GameObject [] enemy = new GameObject[0]; 
	void Start () {
		player = GameObject.Find("Player").GetComponent<PlayerScript>();
		cardDatabase = GameObject.Find("CardDatabase").GetComponent<CardDatabase>();
		if (Application.systemLanguage == SystemLanguage.Japanese){
			transform.Find("EnemyNameText").GetComponent<Text>().text = cardDatabase.cards[SceneManagerScript.selectNumber].cardName;
		}else{
			transform.Find("EnemyNameText").GetComponent<Text>().text = cardDatabase.cards[SceneManagerScript.selectNumber].eCardName;
		}
		// The ID is appended without a presence check; DungeonController only tests membership, so
		// a repeated entry changes nothing there.
		player.clearID.Add(SceneManagerScript.selectNumber);		
		SaveData.SetList<int> ("clearID", player.clearID);
		SaveData.Save();
	}
	
	public void FlagIn(){
		for (int i = 0; i < enemy.Length; i++) {
			int tempID = enemy[i].GetComponent<StageFlag>().stageID;
			if (tempID == SceneManagerScript.selectNumber) {
				Animator enemyAnim = enemy[i].GetComponent<Animator>();
				enemyAnim.SetBool("Clear", true);
				
			}
		}
		Destroy(transform.parent.gameObject);
	}
}
