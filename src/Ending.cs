/*
 * Start schedules EndingStart by name one second later; EndingStart then plays the music and shows
 * the image, text and button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ending : MonoBehaviour {

	public GameObject img;
	public GameObject text;
	public GameObject button;
	public AudioSource music;

	void Start () {
		Invoke("EndingStart", 1.0f);
	}
	
	private void EndingStart(){
		music.Play();
		img.SetActive(true);
		text.SetActive(true);
		button.SetActive(true);
	}
}
