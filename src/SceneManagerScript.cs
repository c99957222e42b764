using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagerScript : MonoBehaviour {

	/// <summary>
	/// ID of the chosen enemy or stage, which is also its card ID.
	/// </summary>
	public static int selectNumber;
	/// <summary>
	/// Current floor; picks the background Map/N and the music Music/N.
	/// </summary>
	public static int stageNumber;

	public void TutorialBattle(){
		SceneManager.LoadScene("TutorialBattle");
	}
}
