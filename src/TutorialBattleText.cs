/*
 * Moves a scripted blackjack battle tutorial forward one message per NextText call, using the
 * public count field as the step index. Each call plays a sound through SoundManager, runs the
 * case for the current count, then increments count. The text written in a case is therefore the
 * message the window shows at the next step. Many cases also hide the window and unlock a control
 * or run an action on TutorialBattleController, leaving the player to act until TutorialWindowOn
 * shows the window again with that prepared message. Start must run before the first NextText,
 * since it finds both collaborators by GameObject name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every hide and show toggles the GameObject this script sits on, so the window and everything
/// under it appear and disappear together.
/// </summary>
public class TutorialBattleText : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and used by the steps that unlock the Deal, BetPlus, Hit and Stand controls
    /// or the final panel button, and by the steps that run betting, damage and turn-end actions.
    /// </summary>
    private TutorialBattleController tbc;
    private SoundManager sm;
    
    /// <summary>
    /// Rewritten at almost every step; while the window is hidden it already holds the message that
    /// will be read when the window comes back.
    /// </summary>
    public Text t;
    /// <summary>
    /// Index of the next step to run. The default of 0 starts at the opening explanation; values
    /// above 68 reach the default case and only keep counting.
    /// </summary>
    public int count;

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns null when no active object has that name, and calling
        // GetComponent on null throws, so both named objects must exist and be active when Start
        // runs.
        tbc = GameObject.Find("TutorialBattleController").GetComponent<TutorialBattleController>();
        sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }

    /// <summary>
    /// Only reactivates the window and does not advance count, so the text stored by the last
    /// NextText call is what appears.
    /// </summary>
    public void TutorialWindowOn()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Every call advances exactly one step, including calls that land on the default case, because
    /// the increment sits after the switch.
    /// </summary>
    public void NextText()
    {
        // The select sound plays before the step runs, so it also plays on calls past the last
        // step.
        sm.Select();//SE

        switch (count)
        {
            case 0:
                // The system language is read again at every step; any language other than
                // Japanese gets the English message.
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ブラックジャックはディーラー（敵）と" +
                    "1対1の勝負を行うカードゲームだに。";
                }
                else
                {
                    t.text = "Blackjack is a card game that matches one-on-one with a dealer(enemy).";
                }

                break;

            // Steps 1 to 3 only change the message while the window stays open, so the player just
            // taps through the rules.
            case 1:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "手持ちはお互い２枚からスタートし、合計" +
                   "数字が２１に近い方が勝ちとなるんだに。";
                }
                else
                {
                    t.text = "Both players start with 2 cards, the one with the total number closer to 21 will win.";
                }

                break;

            // The message explains why two starting cards cannot pass 21: J, Q and K all count as
            // 10.
            case 2:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ただし、J・Q・Kの3枚は10としてカウント" +
                   "されるに。\n\nだから手持ちの時点では絶対21を" +
                   "超えないようになってるに。";
                }
                else
                {
                    t.text = "However, three of J, Q and K are counted as 10.\nSo, it does not exceed 21 at the start.";
                }

                break;

            case 3:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "それじゃ一度遊んでみるに！";
                }
                else
                {
                    t.text = "Let's play once.";
                }

                break;

            // First step that hands control back to the battle. The window closes and BetStart
            // runs, and the bet-time explanation is stored for when the window is shown again.
            case 4:
                gameObject.SetActive(false);
                tbc.BetStart();

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "まずはベットタイムだに。\nこのゲームではお金の代わりにBP" +
                   "(ベットポイント)をかけて遊ぶんだ。";
                }
                else
                {
                    t.text = "First, it's bet time.\nThis game plays BP (Bet Point) instead of money";
                }

                break;

            // This rule is only stated in the text, not enforced here. The English line says bets
            // go up to the tens digit of MaxBP, so with the 22 BP quoted in the next step the
            // limit is 2, with an overall cap of 5.
            case 5:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "BPはMaxBPの10の位の数までベット" +
                   "できるんだ。";
                }
                else
                {
                    t.text = "Player can bet up to the ten's digit of MaxBP.";
                }

                break;

            case 6:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "つまり、今のBPは22だから2枚までBETできるに。" +
                   "\n\nでも上限は5枚までに。";
                }
                else
                {
                    t.text = "Current BP is 22 so we can bet up to 2. \nHowever," +
                    " the maximum is five.";
                }

                break;

            case 7:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "とりあえず、何も考えず2枚ベットする" +
                   "んだに。";
                }
                else
                {
                    t.text = "Anyway, let's bet 2 sheets.";
                }

                break;

            // Unlocks only BetPlus, so the player can raise the bet; Deal is not unlocked until
            // the next step.
            case 8:
                gameObject.SetActive(false);//ウィンドウ非表示
                tbc.betPlusButton.interactable = true;//BetPlusボタン起動

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ベットする量が決まればDealボタンを" +
                   "押すんだに。";
                }
                else
                {
                    t.text = "If you decide the amount to bet, press the Deal Button.";
                }

                break;

            // Deal is unlocked here. The stored message describes hands that are already dealt,
            // with one dealer card face up, so it is meant to be read after dealing.
            case 9:
                gameObject.SetActive(false);//ウィンドウ非表示
                tbc.dealButton.interactable = true;//Dealボタン起動

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "これでお互いカードが配られたに。\n" +
                   "敵のカードは1枚だけ見えるようになってるに。";
                }
                else
                {
                    t.text = "Each other 's cards were dealt.\nOnly one enemy's card is made to be visible.";
                }

                break;

            // Steps 10 to 13 are explanation only. The text notes that each side draws from its
            // own 13-card deck, so the same value cannot appear twice in one hand.
            case 10:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "あ、言い忘れてたに。\n" +
                   "このゲームはお互いが13枚のデッキで勝負す" +
                   "るんだに。";
                }
                else
                {
                    t.text = "I forgot to mention.\nIn this game each other competes with 13 decks.";
                }

                break;

            case 11:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "山札がお互い別々だから同じ数字が" +
                   "手札に入ることがないんだに。\n" +
                   "そこが本来のブラックジャックと大きく異なる点だに。";
                }
                else
                {
                    t.text = "Since the deck is separate from each other, the same numbers do not enter the hand." +
                    "\nThat is quite different from the original Blackjack.";
                }

                break;

            case 12:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "とりあえず、今の数字だと21に全然届かないに。";
                }
                else
                {
                    t.text = "Anyway, it will not reach 21 if it is the current number.";
                }

                break;

            case 13:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "右下のヒットボタンでカードを1枚引く" +
                   "んだに。";
                }
                else
                {
                    t.text = "Let's draw a card with a Hit Button.";
                }

                break;

            // Hit is index 0 of tbc.buttons. The stored text assumes the drawn card is an Ace and
            // explains that it counts 11 unless that passes 21, then 1. For example, 7 + 5 + Ace
            // would be 23 with 11, so the Ace counts as 1 for a total of 13.
            case 14:
                tbc.buttons[0].interactable = true;//Hitボタン起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "Aを引いてきたに!\n" +
                    "Aは合計値が21を超えない場合は11、超える場合は" +
                    "1としてカウントされるんだに。";
                }
                else
                {
                    t.text = "Ace's card came!\nAce counts as 11 if total value does not exceed 21, counts as 1 if total value exceeds 21.";
                }

                break;

            // The message assumes the Ace brought the player's total to exactly 21, so standing is
            // the only sensible move.
            case 15:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "これで数字は21になったからスタンドボタンを" +
                   "押してターン終了だに。";
                }
                else
                {
                    t.text = "The number has now become 21.\nLet's finish by pushing the Stand Button.";
                }

                break;

            // Stand is index 1 of tbc.buttons. The stored result text assumes the dealer finishes
            // on 20, so the player's 21 wins the round.
            case 16:
                tbc.buttons[1].interactable = true;//Standボタン起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "相手の数字は20だに！\n" +
                   "こっちの勝ちだに！";
                }
                else
                {
                    t.text = "The dealer's number is 20!\nThe player's victory!";
                }
                    
                break;

            // Steps 17 to 21 explain the battle layer on top of blackjack without touching any
            // controls.
            case 17:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ここからがバトル要素の説明になるだに。";
                }
                else
                {
                    t.text = "I will explain the battle from here.";
                }

                break;

            case 18:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "カードの赤い数字は攻撃力、青い数字は" +
                   "防御力なんだに。";
                }
                else
                {
                    t.text = "The red number on the card is the attack power, and the blue number is the defense power.";
                }
                    
                break;

            case 19:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "お互いの手札にあるカードの合計値が" +
                   "中央パネルに表示されるに。";
                }
                else
                {
                    t.text = "The total value of each other's hands is displayed in the center panel.";
                }

                break;

            case 20:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "そしてブラックジャックに勝利すると攻撃" +
                   "側に回れるんだに！";
                }
                else
                {
                    t.text = "And winning Blackjack will be the attacking side!";
                }

                break;

            // Worked case from the message: the 2 BP bet earlier is added to attack, so attack
            // rises by 2, and that BP is spent rather than refunded.
            case 21:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "さらに、2枚ベットしていたから攻撃力" +
                   "にベットした分が加算されるに！\n\nただBP" +
                   "は返っては来ないんだに。";
                }
                else
                {
                    t.text = "Furthermore, since we were betting 2, we added 2 bonus to attack power!\nBut BP will not come back.";
                }

                break;

            // DamageTutorialOn is used only at this step; all later damage displays go through
            // DamageOn.
            case 22:
                tbc.DamageTutorialOn();//防御点と補正を表示
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "さっきからワンワンうるせーワン○スに" +
                   "強力な一撃を浴びせて黙らせるだに。";
                }
                else
                {
                    t.text = "Let's give damage!";
                    // English only: count is set to 25, and the increment after the switch makes
                    // the next call run step 26. This skips steps 23 to 25, which hold
                    // Japanese-only asides; Japanese runs them in order.
                    count = 25;
                }

                break;

            // There is no English branch because the English path jumps past this step at step 22.
            case 23:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "え";
                }
                break;

            // The English branches of this step and the next only blank the text; the English path
            // skips both steps after the jump at step 22.
            case 24:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "わしの方がだにだにうるさいだに・・・？";
                }
                else
                {
                    t.text = string.Empty;
                }

                break;

            case 25:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "自重するだに・・・。";
                }
                else
                {
                    t.text = string.Empty;
                }
                    
                break;

            // TutorialDamage runs the scripted damage, and the stored text explains that damage is
            // attack minus defense.
            case 26:
                tbc.TutorialDamage();//ダメージ計算
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ダメージを与えることができました。" +
                   "\n\nダメージ計算は攻撃力から防御力を引いた数字" +
                   "がダメージとなります。";
                }
                else
                {
                    t.text = "you was able to do damage.\nDamage is the damage number which subtracted defense force from attack power.";
                }

                break;

            // The message states a floor on damage. The Japanese text says a result of 0 or below
            // becomes 1. For example, attack 4 against defense 6 gives -2, which is dealt as 1
            // damage.
            case 27:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ダメージが0以下の場合は1" +
                   "に換算されるので、1ダメージは与えることが" +
                   "できます。";
                }
                else
                {
                    t.text = "If the damage is less than 0, it is converted to 1";
                }

                break;

            // TurnEnd closes the first cycle. Steps 28, 35, 40 and 46 all end a turn this way
            // before the next scripted round.
            case 28:
                tbc.TurnEnd();
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "これで1サイクルが終了しました。\n\n" +
                   "次も2枚ベットしましょう。";
                }
                else
                {
                    t.text = "One cycle is completed.\nLet's make 2 bets this time as well";
                }

                break;

            // Second round opens like the first: BetPlus is unlocked first and Deal only at the
            // following step.
            case 29:
                tbc.betPlusButton.interactable = true;//BetPlusボタン起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "先程と同様にベットが終わったらDealボタンで" +
                   "カードを引きましょう。";
                }
                else
                {
                    t.text = "Let's draw the card by pressing the Deal button after betting as before.";
                }

                break;

            // Deal is unlocked again. The stored text assumes a total of 18 and advises not to
            // draw.
            case 30:
                tbc.dealButton.interactable = true;//Dealボタン起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "今回は18と際どい数字なので、様子を見" +
                   "ましょう。";
                }
                else
                {
                    t.text = "Since the figure is 18 this time, let's wait and see.";
                }

                break;

            // Only Stand is unlocked at this step. The stored text assumes this round is lost,
            // which makes the player the defender.
            case 31:
                tbc.buttons[1].interactable = true;//Standボタン起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "負けてしまったので、防御側になります。";
                }
                else
                {
                    t.text = "Because you lost, you will be the defender.";
                }

                break;

            // The message says BP bet on a lost round still adds to defense, the counterpart of
            // the attack bonus described at step 21.
            case 32:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ただ、負けてもベットしたBPは防御力に加算され" +
                   "るので安心です。";
                }
                else
                {
                    t.text = "However, even if you lose, BP will be added to defense strength.";
                }

                break;

            // DamageOn shows the defense points and modifiers. Steps 33, 39, 45, 54 and 59 all use
            // it to show the result of a round.
            case 33:
                tbc.DamageOn();//防御点と補正を表示
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "BPのおかげでダメージを抑えることができ" +
                   "ました。";
                }
                else
                {
                    t.text = "Thanks to BP, you were able to suppress damage.";
                }

                break;

            case 34:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "BPは攻撃、防御に使えるので温存せずに" +
                   "使っていきましょう。";
                }
                else
                {
                    t.text = "BP can be used for attack and defense, so let's use it more and more.";
                }

                break;

            // Ends the second turn; the stored text tells the player to deal without betting.
            case 35:
                tbc.TurnEnd();
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "今回は残りの山札から嫌な予感がするので" +
                   "ベットせずにDealしましょう。";
                }
                else
                {
                    t.text = "Let's Deal without betting as we have a bad feeling from the remaining " +
                    "The remaining decks this time.";
                }

                break;

            // Turning Deal on and BetPlus off forces a zero bet, matching the advice stored at
            // step 35. The next message assumes a total of 12.
            case 36:
                tbc.dealButton.interactable = true;//Dealボタン起動
                tbc.betPlusButton.interactable = false;//BetPlusボタン非起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "12なので多分大丈夫です。" +
                   "\n\nヒットしましょう。";
                }
                else
                {
                    t.text = "12 so it is probably okay.\n\nLet's hit.";
                }

                break;

            // Hit is unlocked, and the stored text assumes this draw busts the player.
            case 37:
                tbc.buttons[0].interactable = true;//Hitボタン起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "やっぱりダメでした。\nバストしました・・・。";
                }
                else
                {
                    t.text = "Oh my god. You busted...";
                }

                break;

            // The message gives the bust rule: besides becoming the defender, the player's defense
            // drops to 0 and any bet BP no longer counts.
            case 38:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "バストすると防御側に回るだけでなく、防御力" +
                   "が0になります。\n\nベットしたBPも無効になります。";
                }
                else
                {
                    t.text = "In addition to turning to the defending side when busting, " +
                    "the defense power becomes 0." +
                    "\nBP will also be invalid.";
                }

                break;

            // Shows the damage taken after the bust round.
            case 39:
                tbc.DamageOn();//防御点と補正を表示
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "このようにバストすると非常に危険です。" +
                   "\n自分の山札の残りを推測し、バストをなるべく" +
                   "避けるようにしましょう。";
                }
                else
                {
                    t.text = "It is very dangerous to bust.\nGuess the rest of your deck and avoid busts as much as possible.";
                }

                break;

            // Ends the bust round; the following steps run a round where the dealer busts.
            case 40:
                tbc.TurnEnd();
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ゲームのルールは大体把握できたと思い" +
                   "ますが、後もう少しチュートリアルにお付き" +
                   "合い下さい。";
                }
                else
                {
                    t.text = "You could have grasped the rules of the game.\nBut, I will continue the tutorial a little more.";
                }

                break;

            // Deal is unlocked. The two messages that follow assume the dealer shows an Ace and
            // the player holds 19.
            case 41:
                tbc.dealButton.interactable = true;//Dealボタン起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "相手にAが見えているのでブラックジャック" +
                   "の可能性があります。";
                }
                else
                {
                    t.text = "There is a possibility of Blackjack because the dealer has an ace.";
                }

                break;

            case 42:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "こちらの数字は19でこれ以上引くのは危険" +
                   "ですので防御に備える為スタンドしましょう。";
                }
                else
                {
                    t.text = "This number is 19 and it is dangerous to draw any more, " +
                    "so let's press the stand button for defense.";
                }

                break;

            // Stand is unlocked. The stored text assumes the dealer busts, which is why the next
            // message says the enemy's defense is 0.
            case 43:
                tbc.buttons[1].interactable = true;//Standボタン起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "相手がバストしました。" +
                   "\n枚数が増えるとステータスも高くなりますが、" +
                   "バストしては意味がありません。";
                }
                else
                {
                    t.text = "The dealer burst.\nThe higher the number of cards, " +
                    "the higher the status, but " +
                    "it is meaningless to bust.";
                }

                break;

            case 44:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "敵の防御力が0になっているので大ダメージの" +
                   "チャンスです。";
                }
                else
                {
                    t.text = "Because the enemy 's defense power is 0," +
                    " it is a chance of great damage.";
                }

                break;

            // The damage display follows the dealer's bust, so the enemy's defense is 0 at this
            // point.
            case 45:
                tbc.DamageOn();//防御点と補正を表示
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ワン○スをきゃんきゃん言わせてやった" +
                   "に！";
                }
                else
                {
                    t.text = "Good attack!";
                }

                break;

            // Ends the turn; the stored text prompts a 2-point bet for the next attack.
            case 46:
                tbc.TurnEnd();
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "もう一息だに！\n\n2枚ベットして畳み掛ける" +
                   "だに！";
                }
                else
                {
                    t.text = "It is a little more.\nLet's put an attack on it by betting 2 sheets.";
                }
                    
                break;

            // Deal and Stand are turned off and only BetPlus is on, so the player can only adjust
            // the bet. The stored text explains that an empty deck is refilled by shuffling the
            // discard pile.
            case 47:
                tbc.dealButton.interactable = false;//Dealボタン非起動
                tbc.betPlusButton.interactable = true;//BetPlusボタン起動
                tbc.buttons[1].interactable = false;//Standボタン非起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "山札がなくなると捨て山のカードがシャッフルされて、山札に戻されるに。";
                }
                else
                {
                    t.text = "When the deck gets 0, the trash cards are shuffled and returned to the deck.";
                }

                break;

            case 48:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ブラックジャックに勝つコツはお互いの" +
                   "しっかり山札を把握することだに！";
                }
                else
                {
                    t.text = "The point to win on Blackjack is to grasp the remaining cards of each other!";
                }

                break;

            // Unlocks Hit but leaves the window visible, unlike the other steps that unlock a
            // control.
            case 49:
                tbc.buttons[0].interactable = true;//Hitボタン起動
                
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "さぁ、ヒットしてダメージを与える" +
                   "に！";
                }
                else
                {
                    t.text = "Let's hit and give damage.";
                }

                break;

            // Steps 50 and 51 set the same controls, Hit on and Stand off, and hide the window, so
            // each of them lets the player draw one more card.
            case 50:
                tbc.buttons[0].interactable = true;//Hitボタン起動
                tbc.buttons[1].interactable = false;//Standボタン非起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "もう1枚だに！";
                }
                else
                {
                    t.text = "Once again!";
                }

                break;

            case 51:
                tbc.buttons[0].interactable = true;//Hitボタン起動
                tbc.buttons[1].interactable = false;//Standボタン非起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "スタンドだに！";
                }
                else
                {
                    t.text = "Let's stand!";
                }

                break;

            // Hit goes off and Stand goes on, leaving standing as the only move. The stored text
            // assumes this round ends in a draw.
            case 52:
                tbc.buttons[0].interactable = false;//Hitボタン非起動
                tbc.buttons[1].interactable = true;//Standボタン起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "オゥ！\n引き分けだに・・・。";
                }
                else
                {
                    t.text = "Oh....It is a draw";
                }

                break;

            // The message says a drawn round returns the bet BP and the round starts over.
            case 53:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "引き分けの場合、BPは還元されて仕切り" +
                   "直しだに。";
                }
                else
                {
                    t.text = "In case of draw, BP will be returned.";
                }

                break;

            // Shows the result of the drawn round before the final round.
            case 54:
                gameObject.SetActive(false);//ウィンドウ非表示
                tbc.DamageOn();
                
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "今度こそトドメをさすに！";
                }
                else
                {
                    t.text = "Let's win this time.";
                }

                break;

            // Deal goes off and BetPlus goes on for the final round. The stored text assumes the
            // deal produces a blackjack.
            case 55:
                tbc.dealButton.interactable = false;//Dealボタン非起動
                tbc.betPlusButton.interactable = true;//BetPlusボタン起動
                gameObject.SetActive(false);//ウィンドウ非表示

                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ブラックジャックだにーー！！";
                }
                else
                {
                    t.text = "It is Blackjack!";
                }

                break;

            // The message defines blackjack as 21 with the two starting cards. For example, an Ace
            // counted as 11 plus a J makes 21, and that turn is won outright.
            case 56:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ブラックジャックは手持ちの時点で" +
                   "21になることだに！\n\nブラックジャックになる" +
                   "とそのターンは絶対に勝てるに！";
                }
                else
                {
                    t.text = "Blackjack will have total number of 21 at 2 cards!\nAnd you absolutely win.";
                }

                break;

            // The message says a blackjack doubles attack and limits the enemy's defense to a
            // single card.
            case 57:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "しかも、攻撃力はなんと２倍！\n\n敵の防御" +
                   "力もカード1枚分だに！！";
                }
                else
                {
                    t.text = "It further doubles the attack power!\nThe defense power of the" +
                    " enemy is also one card!";
                }

                break;
                
            case 58:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "ワン○スを*っ転がすだにーーー！！";
                }
                else
                {
                    t.text = "Let's defeat the enemy!";
                }

                break;

            // PlayerBJ plays the player's blackjack effect before DamageOn shows the numbers. The
            // stored text then moves on to explaining the cards after the win.
            case 59:
                tbc.PlayerBJ();//プレイヤーのブラックジャック演出
                tbc.DamageOn();//防御点と補正を表示
                gameObject.SetActive(false);//ウィンドウ非表示
                
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "クリアしたに！\n敵に勝利すると初回のみカード" +
                   "とデッキコストが増えるだに！";
                }
                else
                {
                    t.text = "It cleared!.\nIf you win the enemy for the first time, " +
                    "the card and deck cost will increase!";
                }

                break;

            // Steps 60 to 67 describe the card layout and deck building while the window stays
            // open.
            case 60:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "左上の一番大きな数字がカードのコスト" +
                   "だに。";
                }
                else
                {
                    t.text = "The biggest number in the upper left is the cost of the card.";
                }

                break;

            case 61:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "右上の小さな数字はHPとBPだに。";
                }
                else
                {
                    t.text = "The numbers in the upper right are HP and BP.";
                }

                break;

            case 62:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "プレイヤーのHPとBPはデッキの合計" +
                   "値で算出されるんだに。";
                }
                else
                {
                    t.text = "The player's HP and BP are calculated by the total value of the deck.";
                }

                break;

            case 63:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "カードによって得意なステータスが" +
                   "違うに。";
                }
                else
                {
                    t.text = "High status depends on card.";
                }

                break;

            case 64:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "自分の好きなタイプに合ったカードを" +
                   "使ってデッキを構築するんだに！";
                }
                else
                {
                    t.text = "Let's make a deck with a card that suits your type!";
                }

                break;

            case 65:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "以上でチュートリアルは終わりだに！";
                }
                else
                {
                    t.text = "That concludes the tutorial.";
                }

                break;

            case 66:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "もしわからない事があったら右下の" +
                   "マニュアルページで確認するんだに！";
                }
                else
                {
                    t.text = "If you have something you do not understand," +
                    " check with the manual page on the bottom right!";
                }

                break;

            case 67:
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = "じゃあ、戻るボタンで脱出だにー！";
                }
                else
                {
                    t.text = "OK, let's go back with the Back Button";
                }

                break;

            // Final step: Find looks up a direct child named Button under tbc.dropPanel. If no
            // such child exists it returns null and GetComponent throws. This step enables the
            // button the step 67 text tells the player to press.
            case 68:
                tbc.dropPanel.transform.Find("Button").GetComponent<Button>().interactable = true;

                gameObject.SetActive(false);//ウィンドウ非表示
                
                // Both branches blank the text, so the window is empty if it is shown again.
                if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    t.text = string.Empty;
                }
                else
                {
                    t.text = string.Empty;
                }

                break;

            // Counts above 68 land here, where only the sound and the increment still happen.
            default:
                break;
        }

        // Runs after every case, including step 22's English jump, which is why that jump sets 25
        // to land on step 26.
        count++;
    }
}
