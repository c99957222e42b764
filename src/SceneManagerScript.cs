using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagerScript : MonoBehaviour {

	/// <summary>
	/// ID of the chosen enemy or stage, which is also its card ID. Starts at the tutorial enemy,
	/// the first one fought.
	/// </summary>
	public static int selectNumber = 13;
	/// <summary>
	/// Current floor; picks the background Map/N and the music Music/N.
	/// </summary>
	public static int stageNumber;

	public void TutorialBattle(){
		SceneManager.LoadScene("TutorialBattle");
	}
}
