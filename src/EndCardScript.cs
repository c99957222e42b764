/*
 * Each ChangeSprite call shows the next enemy sprite, Enemy/0 through Enemy/101, at native size.
 * The call after that sets the End animation flag and fades the card out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndCardScript : MonoBehaviour {

	private int rotateCount;
	public Image img;
	public Image card;
	void Start () {
		rotateCount = 0;
	}

	public void ChangeSprite(){
		if (rotateCount < 102) {
			img.sprite = Resources.Load<Sprite>("Enemy/"+rotateCount.ToString());
			img.SetNativeSize();
			rotateCount++;
		}else{
			GetComponent<Animator>().SetBool("End", true);
			StartCoroutine(FadeOut());
		}
	}
	
	
	
	IEnumerator FadeOut(){
		float imageAlpha = 1.0f;

		while(imageAlpha > 0.0f){
			// At 0.005 per frame, the alpha takes about 200 frames to reach zero.
			imageAlpha -= 0.005f;
			card.color = new Color(1.0f, 1.0f, 1.0f, imageAlpha);
			yield return null;
		}
	}
}
