/*
 * Steps through the credit screens. Each ChangeText call raises count by one and writes the label,
 * name and link text for that value into the three Text fields. None of the text depends on the
 * device language.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingTextChange : MonoBehaviour {

	public Text label;
	public Text siteName;
	public Text url;
	private int count;

	void Start () {
		count = 0;
	}
	
	public void ChangeText(){
		count ++;
		switch(count) {
			case 0:
				label.text = "Game Engine";
				siteName.text = "Unity";
				url.text = "https://www.unity3rd/";
				break;
			case 1:
				label.text = "Character Sprite";
				siteName.text = "Etolier";
				url.text = "http://etolier.webcrow.jp/";
				break;
			case 2:
				label.text = "Background Image";
				siteName.text = "Etolier";
				url.text = "http://etolier.webcrow.jp/";
				break;
			case 3:
				label.text = "Background Image";
				siteName.text = "Pipoya";
				url.text = "http://blog.pipoya.net/";
				break;
			case 4:
				label.text = "Attack Effect";
				siteName.text = "Pipoya";
				url.text = "http://blog.pipoya.net/";
				break;
			case 5:
				label.text = "UI Icon";
				siteName.text = "Game-icons.net";
				url.text = "http://game-icons.net/";
				break;
			case 6:
				label.text = "Background Pattern";
				siteName.text = "Freepik";
				url.text = "https://www.freepik.com/";
				break;
			case 7:
				label.text = "Sound Effect";
				siteName.text = "Kokaon Lab";
				url.text = "http://soundeffect-lab.info/";
				break;
			case 8:
				label.text = "Sound Music";
				siteName.text = "Rengoku Teien";
				url.text = "http://www.rengoku-teien.com/";
				break;
			case 9:
				label.text = "Design & Program";
				siteName.text = "Welrorex Belrilix";
				url.text = "http://maker.example/";
				break;
			case 10:
				// Single spaces blank the label and link lines for the closing messages.
				label.text = " ";
				siteName.text = "Thank you for playing!";
				url.text = " ";
				break;
			case 11:
				label.text = " ";
				siteName.text = "See you again next app!";
				url.text = " ";
				break;
			// Once count passes the last case the object destroys itself, so the sequence ends
			// there.
			default:
				Destroy(gameObject);
				break;
		}
	}
}
