/*
 * Sets the state of a stage-select button when the scene starts, based on the player found by
 * object name. A stage whose ID is already in the player's cleared list plays its cleared
 * animation and becomes clickable. Otherwise the stage unlocks when the player holds the flag item
 * IDs, in the inventory or the deck. A normal stage needs any one of them, and the object named
 * BOSS needs both of its first two.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class StageFlag : MonoBehaviour
{
    PlayerScript player;
    public int stageID;
    public List<int> flagID = new List<int>();

    void Start()
    {
        player = GameObject.Find("Player").GetComponent<PlayerScript>();
        bool flag = false;

        // Cleared stages return here, so the flag checks below never run for them.
        if (player.clearID.Exists(x => x == stageID))
        {
            gameObject.GetComponent<Animator>().SetBool("AlreadyClear", true);
            gameObject.GetComponent<Button>().interactable = true;
            return;
        }

        if (gameObject.name != "BOSS")
        {
            // The flag is never reset inside the loop, so any single match is enough; an empty
            // list leaves the flag false.
            for (int i = 0; i < flagID.Count; i++)
            {
                if (player.inventory.Exists(x => x == flagID[i]))
                {
                    flag = true;
                }
                if (!flag && player.deck.Exists(x => x == flagID[i]))
                {
                    flag = true;
                }
            }
        }
        else
        {
            // This branch reads indexes 0 and 1, so a BOSS object needs at least two flag IDs.
            bool haveFirst = player.inventory.Exists(x => x == flagID[0]);
            if (!haveFirst)
            {
                haveFirst = player.deck.Exists(x => x == flagID[0]);
            }
            bool haveSecond = player.inventory.Exists(x => x == flagID[1]);
            if (!haveSecond)
            {
                haveSecond = player.deck.Exists(x => x == flagID[1]);
            }
            if (haveFirst && haveSecond)
            {
                flag = true;
            }
        }

        // When nothing matched, the Animator and the Button are left as they were.
        if (flag)
        {
            gameObject.GetComponent<Animator>().SetBool("FlagStay", true);
            gameObject.GetComponent<Button>().interactable = true;
        }

    }
}
