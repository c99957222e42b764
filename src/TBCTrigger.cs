/*
 * Gives parameterless entry points that pass calls on to the tutorial battle controller and the
 * sound manager. Both are looked up by object name in Start.
 */
using UnityEngine;

public class TBCTrigger : MonoBehaviour
{
    TutorialBattleController tbc;
    SoundManager sm;
    void Start()
    {
        tbc = GameObject.Find("TutorialBattleController").GetComponent<TutorialBattleController>();
        sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }
    public void TutorialOn()
    {
        tbc.TutorialOn();
    }
    public void BetTrigger()
    {
        tbc.BetStart();
    }
    public void DamageOn()
    {
        tbc.DamageOn();
    }
    public void DamageTutorialOn()
    {
        tbc.DamageTutorialOn();
    }
    public void Refill()
    {
        // Looking the controller up again here lets Refill work even if it runs before Start; the
        // object's name chooses side 0 or side 1.
        tbc = GameObject.Find("TutorialBattleController").GetComponent<TutorialBattleController>();
        if (gameObject.name == "PlayerShuffleText")
        {
            tbc.TalonZero(0);
        }
        else
        {
            tbc.TalonZero(1);
        }
    }
    public void TurnEnd()
    {
        // The player's HP is checked first, so if both sides are below 1, side 0 is the one
        // reported dead.
        if (tbc.playerHP < 1)
        {
            tbc.Dead(0);
        }
        else if (tbc.enemyHP < 1)
        {
            tbc.Dead(1);
        }
        else
        {
            tbc.TurnEnd();
        }
    }
    public void Clear()
    {
        sm.Clear();
    }
}
