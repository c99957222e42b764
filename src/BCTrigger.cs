/*
 * Relays calls to the BattleController and SoundManager, which Start finds by object name. TurnEnd
 * tests player HP first, so if both sides are below 1 it calls Dead(0).
 */
using UnityEngine;

public class BCTrigger : MonoBehaviour {

	private BattleController bc;
	private SoundManager sm;

	void Start () {
		bc = GameObject.Find("BattleController").GetComponent<BattleController>();
		sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}
	
	public void BetTrigger(){
		bc.BetStart();
	}
	
	public void DamageOn(){
		bc.DamageOn();
	}
	
	public void Refill(){
		// Looked up again here so the call still works if Start has not run yet.
		bc = GameObject.Find("BattleController").GetComponent<BattleController>();
		if (this.gameObject.name == "PlayerShuffleText") {
			bc.TalonZero(0);
			return;
		}
		bc.TalonZero(1);
		return;
	}
	
	public void ShuffleEnd(){
		bc.ShuffleEnd();
	}
	
	public void TurnEnd(){
		if (bc.playerHP < 1) {
			bc.Dead(0);
		}else if (bc.enemyHP < 1) {
			bc.Dead(1);
		}else{
			bc.TurnEnd();
		}
	}
	
	public void Clear(){
		sm.Clear();
	}

}
