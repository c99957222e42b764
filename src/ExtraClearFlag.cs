/*
 * Names the cleared extra floor from the card table, using the card's name column regardless of
 * device language plus a fixed suffix. FlagIn sets Clear on each ExtraStageFlag whose stageID
 * matches the selection, then removes the parent panel. Unlike ClearTextFlag, it saves nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtraClearFlag : MonoBehaviour {

	private CardDatabase cardDatabase;

	public GameObject [] enemy = new GameObject[0]; 
	void Start () {
		cardDatabase = GameObject.Find("CardDatabase").GetComponent<CardDatabase>();
		transform.Find("EnemyNameText").GetComponent<Text>().text = cardDatabase.cards[SceneManagerScript.selectNumber].cardName + " フロア";
	}
	
	public void FlagIn(){
		for (int i = 0; i < enemy.Length; i++) {
			int tempID = enemy[i].GetComponent<ExtraStageFlag>().stageID;
			if (tempID == SceneManagerScript.selectNumber) {
				Animator enemyAnim = enemy[i].GetComponent<Animator>();
				enemyAnim.SetBool("Clear", true);
				
			}
		}
		Destroy(transform.parent.gameObject);
	}	
}
