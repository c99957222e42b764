/*
 * Shows a one-time prompt that sends a new player into the tutorial battle, and destroys itself
 * when the saved tutorial flag is already set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialFlag : MonoBehaviour
{
    /// <summary>
    /// Static, so the value loaded from SaveData is shared by every instance; 0 is used when
    /// nothing is saved.
    /// </summary>
    public static int tutorialFlag;
    private SoundManager sm;

    public Text t;
    public int count;

    private void Start()
    {
        //前にクリアしていたらチュートリアル案内を破棄
        tutorialFlag = SaveData.GetInt("tutorialFlag", 0);
        sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        
        // Any positive saved value removes the prompt, so NextText only runs while the flag is
        // still 0.
        if (tutorialFlag > 0)
        {
            Destroy(gameObject);
        }
    }
    public void TutorialWindowOn()
    {
        gameObject.SetActive(true);
    }

    public void NextText()
    {
        sm.Select();//SE
        
        switch (tutorialFlag)
        {
            case 0:
                switch (count)
                {
                    case 0:
                        if (Application.systemLanguage == SystemLanguage.Japanese)
                        {
                            t.text = "まずはゲームシステムを把握する為に" +
                           "チュートリアルダンジョンに進むに。\n話は" +
                           "それからだに。";
                        }
                        else
                        {
                            t.text = "Let's go to the tutorial dungeon to grasp the game system first.\nThe explanation is then.";
                        }

                        break;
                        
                    // The second tap starts the tutorial battle through a SceneManagerScript on
                    // this same GameObject; without that component GetComponent returns null and
                    // the call throws.
                    case 1:
                        gameObject.GetComponent<SceneManagerScript>().TutorialBattle();
                        break;

                    default:
                        break;
                }

                // Advances only while the flag is 0; taps after the scene call fall to the default
                // case.
                count++;

                break;
                
            default:
                break;
        }
    }
}
