/*
 * Runs a scripted tutorial battle where the player and one fixed enemy play blackjack-style
 * rounds, and the hand totals decide who deals damage. Start reads the databases, the player's
 * stats and deck from scene objects, then BattleStart builds both draw piles by pairing number
 * lists with deck card IDs. A round runs from betting (BetStart, BetPlus, BetMinus) through the
 * Deal coroutine, then Hit or Stand, EnemyDraw, and ResultOn or BustOn. It ends in Damage, or in
 * the DamageTutorial and TutorialDamage pair, and then TurnEnd, which reopens betting. Totals live
 * in private fields that TotalData rebuilds from the card objects under each hand area, and the
 * object names "secretCard", "addCard" and "BattleCard" carry card state between methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialBattleController : MonoBehaviour
{
    /// <summary>
    /// Filled in Start by finding named scene objects, so each of those objects must exist before
    /// this component starts.
    /// </summary>
    private MonsterDatabase monsterDatabase;
    private CardDatabase cardDatabase;
    private PlayerScript player;
    private SoundManager soundManager;

    public int playerHP;
    public int playerMaxHP;
    public Slider playerHPSlider;
    public Text playerHPText;
    public int playerBP;
    public int playerMaxBP;
    public Slider playerBPSlider;
    public Text playerBPText;
    public Transform playerHandArea;
    public Text playerNumText;
    public Text playerAttackText;
    public Text playerDefenceText;

    public int enemyHP;
    public int enemyMaxHP;
    public Slider enemyHPSlider;
    public Text enemyHPText;
    public Image enemySprite;
    public Text enemyName;
    public Transform totalPanel;
    public Transform enemyHandArea;
    public Text enemyNumText;
    public Text enemyAttackText;
    public Text enemyDefenceText;

    public GameObject betArea;
    public Button dealButton;
    public Button betPlusButton;
    public Button betMinusButton;
    public GameObject cardObj;
    public RuntimeAnimatorController animCon;
    /// <summary>
    /// Number of bets placed this round; bet icons are named "betObj1" up to "betObj" plus this
    /// count, and BetMinus and Damage find icons by those names.
    /// </summary>
    public int betCount;
    public Transform betIconArea;
    public GameObject betObj;
    public Text resultText;
    public Text bustText;
    public Text playerShuffleText;
    public Text enemyShuffleText;
    public GameObject blackJackPanel;
    public GameObject clearPanel;
    public GameObject dropPanel;
    public Text loseText;
    public GameObject attackObj;
    public GameObject attackObj2;
    /// <summary>
    /// Rebuilt by TotalData from the card objects in the hand areas; Damage then adds bet bonuses
    /// and blackjack doubling on top before computing damage.
    /// </summary>
    private int playerTotalNum;
    private int playerTotalAttack;
    private int playerTotalDefence;
    private int enemyTotalNum;
    private int enemyTotalAttack;
    private int enemyTotalDefence;
    /// <summary>
    /// Set by Deal, Stand, ResultOn and BustOn, re-derived by Damage, and read by DamageTutorial
    /// and TutorialDamage to pick who takes damage.
    /// </summary>
    public Result result;
    public GameObject countingPanel;
    public GameObject countingSelect;
    public Image backGround;
    public GameObject tutorialPanel;

    /// <summary>
    /// One card as stored in the piles: cardNum is the blackjack rank that CardDraw maps (1 as ace,
    /// 11 to 13 as faces), and cardID indexes both cardDatabase.cards and monsterDatabase.monsters.
    /// </summary>
    [System.Serializable]
    public struct CardSet
    {
        public int cardNum;
        public int cardID;

        public CardSet(int _cardNum, int _cardID)
        {
            cardNum = _cardNum;
            cardID = _cardID;
        }
    }

    /// <summary>
    /// Card ranks in draw order; TalonStruct reads only entries 0 to 12, pairing entry i with deck
    /// entry i.
    /// </summary>
    public List<int> playerNumberList = new List<int>();
    public List<int> enemyNumberList = new List<int>();

    /// <summary>
    /// playerDeck is assigned player.deck in Start, so both names refer to the same List object.
    /// </summary>
    public List<int> playerDeck = new List<int>();
    public List<int> enemyDeck = new List<int>();

    /// <summary>
    /// Draw piles; every draw takes index 0 and removes it, so cards come out in the order they
    /// were added.
    /// </summary>
    public List<CardSet> playerTalon = new List<CardSet>();
    public List<CardSet> enemyTalon = new List<CardSet>();

    /// <summary>
    /// Cards dealt this round; Damage and TutorialDamage move them all into the trash lists at
    /// round end.
    /// </summary>
    public List<CardSet> playerHand = new List<CardSet>();
    public List<CardSet> enemyHand = new List<CardSet>();

    /// <summary>
    /// Played cards; TalonZero copies entries from here back into the talons.
    /// </summary>
    public List<CardSet> playerTrash = new List<CardSet>();
    public List<CardSet> enemyTrash = new List<CardSet>();

    public Button[] buttons = new Button[2];

    public enum Result
    {
        WIN,
        LOSE,
        DROW
    }

    /// <summary>
    /// The databases must be found before BattleStart, which indexes monsterDatabase and, through
    /// TalonStruct, the deck lists.
    /// </summary>
    void Start()
    {
        monsterDatabase = GameObject.Find("MonsterDatabase").GetComponent<MonsterDatabase>();
        cardDatabase = GameObject.Find("CardDatabase").GetComponent<CardDatabase>();
        player = GameObject.Find("Player").GetComponent<PlayerScript>();
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // The background sprite path is "Map/" followed by the stage number, loaded from a
        // Resources folder.
        backGround.sprite = Resources.Load<Sprite>("Map/" + SceneManagerScript.stageNumber);

        playerMaxHP = player.maxHP;
        //BPバー表示
        playerMaxBP = player.maxBP;

        playerHP = playerMaxHP;
        playerBP = playerMaxBP;

        // HP and BP start full each battle, while the deck is shared with the player object rather
        // than copied.
        playerDeck = player.deck;

        BattleStart();
    }

    /// <summary>
    /// Sets up the fixed enemy and both piles; it must run after Start has filled playerDeck and
    /// the database fields.
    /// </summary>
    private void BattleStart()
    {
        // The enemy is always monster entry 13, and its sprite loads from "Enemy/13".
        int ID = 13;
        enemySprite.sprite = Resources.Load<Sprite>("Enemy/" + ID);
        enemySprite.SetNativeSize();

        enemyDeck = monsterDatabase.monsters[ID].deck;

        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            enemyName.text = monsterDatabase.monsters[ID].monsterName;
        }
        else
        {
            enemyName.text = monsterDatabase.monsters[ID].englishMonsterName;
        }

        // The enemy's HP is fixed here rather than read from the monster database.
        enemyMaxHP  = 12;

        enemyHP = enemyMaxHP;

        // Talons are built in list order with no shuffle call, so the draw sequence follows the
        // number lists and decks exactly.
        TalonStruct(playerTalon, playerNumberList, playerDeck);
        TalonStruct(enemyTalon, enemyNumberList, enemyDeck);

        SetSlider(playerHPSlider, playerHPText, playerHP, playerMaxHP);
        SetSlider(playerBPSlider, playerBPText, playerBP, playerMaxBP);
        SetSlider(enemyHPSlider, enemyHPText, enemyHP, enemyMaxHP);
    }

    /// <summary>
    /// Builds 13 cards, where card i takes numList[i] as its rank and deckList[i] as its ID. Both
    /// lists need at least 13 entries or indexing throws, and any entries past 12 are ignored.
    /// </summary>
    private void TalonStruct(List<CardSet> talon, List<int> numList, List<int> deckList)       //情報を構造体に入れる処理
    {
        for (int i = 0; i < 13; i++)
        {
            CardSet cardSet = new CardSet(numList[i], deckList[i]);
            talon.Add(cardSet);
        }
    }
    /// <summary>
    /// Swaps each position with a random position from itself to the end, which gives each ordering
    /// an equal chance.
    /// </summary>
    private void Shuffle(List<int> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            var temp = list[i];
            // Random.Range with integers excludes the upper bound, so randomIndex runs from i to
            // Count-1 and can be i itself.
            var randomIndex = UnityEngine.Random.Range(i, list.Count);
            list[i] = list[randomIndex];
            list[randomIndex] = temp;
        }
    }
    /// <summary>
    /// The same in-place swap as Shuffle, applied to CardSet structs, which are copied by value
    /// during the swap.
    /// </summary>
    private void ShuffleDeck(List<CardSet> talon)
    {
        for (int i = 0; i < talon.Count; i++)
        {
            var temp = talon[i];
            var randomIndex = UnityEngine.Random.Range(i, talon.Count);
            talon[i] = talon[randomIndex];
            talon[randomIndex] = temp;
        }
    }

    /// <summary>
    /// Refills a talon from its trash in a fixed scripted order: 0 selects the player, and any
    /// other value the enemy. Both branches need at least five trash entries. The enemy branch
    /// reads index 4 directly. The player branch removes three entries and still reads index 1
    /// afterwards.
    /// </summary>
    public void TalonZero(int p)
    {
        if (p == 0)
        {
            playerTalon.Add(playerTrash[0]);
            playerTrash.RemoveAt(0);
            playerTalon.Add(playerTrash[1]);
            playerTrash.RemoveAt(1);
            playerTalon.Add(playerTrash[1]);
            playerTrash.RemoveAt(1);
            playerTalon.Add(playerTrash[1]);
            playerTalon.Add(playerTrash[1]);
            playerTalon.Add(playerTrash[1]);
            playerTalon.Add(playerTrash[1]);
        }
        else
        {
            enemyTalon.Add(enemyTrash[2]);
            enemyTalon.Add(enemyTrash[4]);
            enemyTalon.Add(enemyTrash[0]);
            enemyTalon.Add(enemyTrash[1]);
            enemyTalon.Add(enemyTrash[0]);
            enemyTalon.Add(enemyTrash[1]);
            enemyTalon.Add(enemyTrash[0]);
            enemyTalon.Add(enemyTrash[1]);
        }
    }

    /// <summary>
    /// Opens the betting area with deal, plus and minus all disabled; BetPlus and BetMinus change
    /// these flags only after they are invoked.
    /// </summary>
    public void BetStart()
    {
        soundManager.Set();

        betArea.SetActive(true);
        dealButton.interactable = false;
        betMinusButton.interactable = false;
        betPlusButton.interactable = false;
    }

    /// <summary>
    /// Places one bet and spends one BP. Example with 5 BP: the first click gives betCount 1 and BP
    /// 4, and plus stays enabled. The second click gives betCount 2 and BP 3, which locks plus and
    /// either shows the tutorial panel or enables deal.
    /// </summary>
    public void BetPlus()
    {
        soundManager.BetPlus();

        betCount++;
        // The icon name includes the new count so the most recent bet can be found again by name.
        GameObject betObject = Instantiate(betObj);
        betObject.name = "betObj" + betCount;
        betObject.transform.SetParent(betIconArea.transform, false);

        playerBP--;
        SetSlider(playerBPSlider, playerBPText, playerBP, playerMaxBP);

        // Plus locks when BP reaches 0 or after the second bet. Deal opens only once the tutorial
        // panel's count has reached 47; below that, the panel is shown again after one second.
        if (playerBP > 0)
        {
            if (betCount > 1)
            {
                betPlusButton.interactable = false;
                TutorialBattleText tutorialBattleText = tutorialPanel.GetComponent<TutorialBattleText>();
                if (tutorialBattleText.count < 47)
                {
                    Invoke("TutorialOn", 1f);
                }
                else
                {
                    dealButton.interactable = true;
                }
            }
            else
            {
                betPlusButton.interactable = true;
            }
        }
        else
        {
            betPlusButton.interactable = false;
        }
    }

    /// <summary>
    /// Undoes the most recent bet: it refunds one BP and destroys that bet's icon.
    /// </summary>
    public void BetMinus()
    {
        soundManager.BetMinus();

        betCount--;
        // After the decrement, betCount + 1 is the old count, so with three bets this finds
        // "betObj3".
        GameObject betObject = betIconArea.Find("betObj" + (betCount + 1)).gameObject;
        Destroy(betObject);

        playerBP++;
        SetSlider(playerBPSlider, playerBPText, playerBP, playerMaxBP);

        // With no bets left, only minus is disabled; otherwise both plus and minus are re-enabled.
        if (betCount < 1)
        {
            betMinusButton.interactable = false;
        }
        else
        {
            betPlusButton.interactable = true;
            betMinusButton.interactable = true;
        }
    }

    /// <summary>
    /// Starting the coroutine by its string name ties this call to the method name Deal.
    /// </summary>
    public void FirstDraw()
    {
        betArea.SetActive(false);
        StartCoroutine("Deal");
    }

    /// <summary>
    /// Deals two cards each, alternating player, enemy, player, enemy, with short pauses between
    /// draws. The first enemy card becomes the face-down card. Each draw that empties a talon adds
    /// one extra second of wait.
    /// </summary>
    private IEnumerator Deal()
    {
        CardDraw(playerTalon, playerHand, playerHandArea, 0);
        // The talon is only checked here, not refilled, so a later draw from an empty talon would
        // fail on index 0.
        if (playerTalon.Count == 0)
        {
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(0.2f);

        CardDraw(enemyTalon, enemyHand, enemyHandArea, 1);
        if (enemyTalon.Count == 0)
        {
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(0.2f);

        CardDraw(playerTalon, playerHand, playerHandArea, 0);
        if (playerTalon.Count == 0)
        {
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(0.2f);

        CardDraw(enemyTalon, enemyHand, enemyHandArea, 1);
        if (enemyTalon.Count == 0)
        {
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(1);

        soundManager.Draw();

        totalPanel.gameObject.SetActive(true);

        // CardDraw has already updated playerTotalNum through TotalData, so 21 here means two
        // cards totalling 21. The enemy's hidden card flips open and the round is won at once.
        if (playerTotalNum == 21)
        {
            foreach (Transform child in enemyHandArea)                      //敵裏面のとき、表にして表示
            {
                if (child.name == "secretCard")
                {
                    Animator animator = child.gameObject.AddComponent<Animator>();
                    animator.runtimeAnimatorController = animCon;
                    child.gameObject.GetComponent<Animator>().SetBool("Open", true);
                }
            }

            soundManager.BlackJack();
            result = Result.WIN;
            blackJackPanel.SetActive(true);
        }
        else
        {

            buttons[0].interactable = false;      //スタンド用
            buttons[1].interactable = false;      //ヒット用
        }
    }

    /// <summary>
    /// Moves the top card of talon into hand and builds its UI object under handArea. i of 1 marks
    /// the enemy side for the face-down check, and i is passed on to TotalData.
    /// </summary>
    public void CardDraw(List<CardSet> talon, List<CardSet> hand, Transform handArea, int i)           //talonからhandに移動して、areaに配置
    {
        soundManager.Draw();

        // A count of 1 means this draw takes the last card, so the shuffle text is shown.
        if (talon.Count == 1)
        {
            if (i == 0)
            {
                playerShuffleText.gameObject.SetActive(true);
            }
            else
            {
                enemyShuffleText.gameObject.SetActive(true);
            }
        }

        GameObject cardPrefab = Instantiate(cardObj);
        cardPrefab.transform.SetParent(handArea, false);
        CardStatus card = cardPrefab.GetComponent<CardStatus>();
        // For the enemy, the card is face-down only if no "secretCard" exists yet. The new object
        // already sits under handArea but keeps its instantiated name, so it never matches itself.
        // In Deal, the first enemy card is hidden and the second is dealt face up.
        bool isSecret = true;
        if (i == 1)
        {
            foreach (Transform child in handArea)
            {
                if (child.name == "secretCard")
                {
                    isSecret = false;
                }
            }
        }
        // For the player (i of 0), isSecret stays true, so the hand area's name is what keeps
        // player cards face up.
        if (handArea.name == "EnemyHand" && isSecret)
        {
            cardPrefab.name = "secretCard";
        }


        int num = talon[0].cardNum;
        string text;

        // Ranks map to blackjack values: ace counts 11, J, Q and K count 10, and the rest count
        // their own number. TotalData later brings an ace down to 1 when needed.
        if (num == 1)
        {
            text = "A";
            num = 11;
        }
        else if (num == 11)
        {
            text = "J";
            num = 10;
        }
        else if (num == 12)
        {
            text = "Q";
            num = 10;
        }
        else if (num == 13)
        {
            text = "K";
            num = 10;
        }
        else
        {
            text = num.ToString();
        }

        // The card ID must be a valid index into both cardDatabase.cards and
        // monsterDatabase.monsters; the monster entry gives the sprite size.
        int ID = talon[0].cardID;
        card.id = ID;
        card.attack = cardDatabase.cards[ID].cardAttack;
        card.defence = cardDatabase.cards[ID].cardDefence;
        card.battleNum = num;
        cardPrefab.transform.Find("CardNum").GetComponent<Text>().text = text;
        cardPrefab.transform.Find("Attack").GetComponent<Text>().text = cardDatabase.cards[ID].cardAttack.ToString();
        cardPrefab.transform.Find("Defence").GetComponent<Text>().text = cardDatabase.cards[ID].cardDefence.ToString();
        Image image = cardPrefab.transform.Find("CardSprite").GetComponent<Image>();
        image.sprite = Resources.Load<Sprite>("Enemy/" + ID.ToString());
        image.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(monsterDatabase.monsters[ID].x, monsterDatabase.monsters[ID].y);

        // The whole hidden card is blanked by turning off each child, rather than hiding its
        // fields one by one.
        if (cardPrefab.name == "secretCard")
        {
            foreach (Transform child in cardPrefab.transform)           //裏面のとき、個別にせず全部にするため。
            {
                child.gameObject.SetActive(false);
            }
        }

        // The hand list is updated after the UI is built, but TotalData counts the UI children,
        // not this list.
        hand.Add(talon[0]);
        talon.RemoveAt(0);

        TotalData(i);
    }

    /// <summary>
    /// Only n of 0 does anything, and it always draws for the player.
    /// </summary>
    public void Hit(int n)
    {
        if (n == 0)
        {
            TutorialBattleText tutorialBattleText = tutorialPanel.GetComponent<TutorialBattleText>();
            // Unless the tutorial panel's count is exactly 47, the panel is shown again one second
            // after the hit.
            if (tutorialBattleText.count != 47)
            {
                Invoke("TutorialOn", 1f);
            }
            CardDraw(playerTalon, playerHand, playerHandArea, 0);
            buttons[0].interactable = false;

            // playerTotalNum is current here because CardDraw ended by calling TotalData(0).
            if (BustCheck(playerTotalNum))
            {
                buttons[0].interactable = false;
                buttons[1].interactable = false;
                BustOn(n);
            }

        }
    }

    /// <summary>
    /// Reveals the enemy's hidden card and either ends with an enemy 21 or lets the enemy draw.
    /// </summary>
    public void Stand()
    {
        buttons[0].interactable = false;
        buttons[1].interactable = false;

        // Renaming the card to "BattleCard" makes TotalData(1) count it from now on, since
        // TotalData skips "secretCard".
        foreach (Transform child in enemyHandArea)
        {
            if (child.name == "secretCard")
            {
                soundManager.Rotation();

                Animator animator = child.gameObject.AddComponent<Animator>();
                animator.runtimeAnimatorController = animCon;
                child.gameObject.GetComponent<Animator>().SetBool("Open", true);
                child.name = "BattleCard";
            }
        }
        // With the hidden card counted, 21 here is the enemy's first two cards.
        TotalData(1);

        // Example: a hidden K plus an up-card A gives 10 + 11 = 21 and an immediate loss.
        if (enemyTotalNum == 21)
        {
            soundManager.BlackJack();
            result = Result.LOSE;
            blackJackPanel.SetActive(true);
        }
        else
        {
            StartCoroutine("EnemyDraw");
        }
    }

    /// <summary>
    /// The enemy draws while its total is under 17. Example: 10 + 2 = 12 draws a 5, reaches 17 and
    /// stops. An ace-and-6 hand counts 17 and also stops.
    /// </summary>
    private IEnumerator EnemyDraw()
    {
        yield return new WaitForSeconds(1);

        // AddCard does not update the total, so the loop condition changes only when TotalData(1)
        // runs after the card is flipped.
        while (enemyTotalNum < 17)
        {
            AddCard();
            if (enemyTalon.Count == 0)
            {
                yield return new WaitForSeconds(1);
            }
            yield return new WaitForSeconds(0.5f);
            // Each newly added card is face-down under the name "addCard"; after the half-second
            // pause it is flipped and renamed so it is counted.
            foreach (Transform child in enemyHandArea)
            {
                if (child.name == "addCard")
                {
                    soundManager.Rotation();

                    Animator animator = child.gameObject.AddComponent<Animator>();
                    animator.runtimeAnimatorController = animCon;
                    child.gameObject.GetComponent<Animator>().SetBool("Open", true);
                    child.name = "BattleCard";
                }
            }

            // The 0.75 second wait after each recount paces the next draw.
            TotalData(1);

            yield return new WaitForSeconds(0.75f);
        }

        // Only an enemy total over 21 counts as a bust here; otherwise ResultOn compares the two
        // totals.
        if (BustCheck(enemyTotalNum))
        {
            BustOn(1);
        }
        else
        {
            ResultOn();
        }
    }

    /// <summary>
    /// Builds an enemy card in the same way as CardDraw, but always face-down under the name
    /// "addCard", and without calling TotalData; EnemyDraw flips it and recounts.
    /// </summary>
    public void AddCard()
    {
        soundManager.Draw();

        if (enemyTalon.Count == 1)
        {
            enemyShuffleText.gameObject.SetActive(true);
        }

        GameObject cardPrefab = Instantiate(cardObj);
        cardPrefab.transform.SetParent(enemyHandArea, false);
        CardStatus card = cardPrefab.GetComponent<CardStatus>();
        // The fixed name lets EnemyDraw find this card and flip it.
        cardPrefab.name = "addCard";

        int num = enemyTalon[0].cardNum;
        string text;

        if (num == 1)
        {
            text = "A";
            num = 11;
        }
        else if (num == 11)
        {
            text = "J";
            num = 10;
        }
        else if (num == 12)
        {
            text = "Q";
            num = 10;
        }
        else if (num == 13)
        {
            text = "K";
            num = 10;
        }
        else
        {
            text = num.ToString();
        }

        int ID = enemyTalon[0].cardID;
        card.id = ID;
        card.attack = cardDatabase.cards[ID].cardAttack;
        card.defence = cardDatabase.cards[ID].cardDefence;
        card.battleNum = num;
        cardPrefab.transform.Find("CardNum").GetComponent<Text>().text = text;
        cardPrefab.transform.Find("Attack").GetComponent<Text>().text = cardDatabase.cards[ID].cardAttack.ToString();
        cardPrefab.transform.Find("Defence").GetComponent<Text>().text = cardDatabase.cards[ID].cardDefence.ToString();
        Image image = cardPrefab.transform.Find("CardSprite").GetComponent<Image>();
        image.sprite = Resources.Load<Sprite>("Enemy/" + ID.ToString());
        image.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(monsterDatabase.monsters[ID].x, monsterDatabase.monsters[ID].y);

        foreach (Transform child in cardPrefab.transform)
        {
            child.gameObject.SetActive(false);
        }

        enemyHand.Add(enemyTalon[0]);
        enemyTalon.RemoveAt(0);
    }

    /// <summary>
    /// Strictly greater than 21, so exactly 21 is not a bust.
    /// </summary>
    public bool BustCheck(int num)
    {
        return num > 21;
    }

    /// <summary>
    /// Compares totals when neither side busted: equal totals give DROW, and a lower player total
    /// gives LOSE.
    /// </summary>
    public void ResultOn()
    {
        if (playerTotalNum == enemyTotalNum)
        {
            result = Result.DROW;
            resultText.text = "DRAW";
            soundManager.Drow();
        }
        else if (playerTotalNum < enemyTotalNum)
        {
            result = Result.LOSE;
            resultText.text = "LOSE";
            soundManager.Lose();

            // The totals panel gets "Win" when the enemy wins and "Lose" when the player wins, the
            // same pairing BustOn and PlayerBJ use.
            totalPanel.gameObject.GetComponent<Animator>().SetBool("Win", true);
        }
        else
        {
            result = Result.WIN;
            resultText.text = "WIN";
            soundManager.Win();

            totalPanel.gameObject.GetComponent<Animator>().SetBool("Lose", true);
        }

        resultText.gameObject.SetActive(true);
    }

    /// <summary>
    /// i == 0 is a player bust: the enemy's hidden card is revealed, the player's attack and
    /// defence are cleared, the bet icons are removed, and the round is lost. Any other value is an
    /// enemy bust and gives the player the win.
    /// </summary>
    public void BustOn(int i)
    {
        if (i == 0)
        {
            foreach (Transform child in enemyHandArea)
            {
                if (child.name == "secretCard")
                {
                    soundManager.Rotation();

                    Animator animator = child.gameObject.AddComponent<Animator>();
                    animator.runtimeAnimatorController = animCon;
                    child.gameObject.GetComponent<Animator>().SetBool("Open", true);
                    child.name = "BattleCard";
                }
            }
            soundManager.Bust();

            playerTotalDefence = 0;
            playerTotalAttack = 0;
            playerAttackText.text = playerTotalAttack.ToString();
            playerDefenceText.text = playerTotalDefence.ToString();

            // The enemy is recounted after the rename so the revealed card appears in the enemy
            // total shown.
            TotalData(1);
            totalPanel.gameObject.GetComponent<Animator>().SetBool("Win", true);
            result = Result.LOSE;

            // On a player bust the bets are forfeited: icons are destroyed and no BP is refunded.
            betCount = 0;
            foreach (Transform child in betIconArea)
            {
                Destroy(child.gameObject);
            }
        }
        else
        {
            soundManager.Bust();

            // Zeroing the enemy's defence means a later damage step deals the player's full
            // attack; for example, attack 4 deals 4.
            enemyTotalDefence = 0;
            enemyTotalAttack = 0;
            enemyDefenceText.text = enemyTotalDefence.ToString();
            enemyAttackText.text = enemyTotalAttack.ToString();
            totalPanel.gameObject.GetComponent<Animator>().SetBool("Lose", true);
            result = Result.WIN;
        }

        bustText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets the same totals-panel flag that a player win uses in ResultOn and BustOn.
    /// </summary>
    public void PlayerBJ()
    {
        totalPanel.gameObject.GetComponent<Animator>().SetBool("Lose", true);
    }

    /// <summary>
    /// Recomputes a side's rank total, attack and defence from the CardStatus on each card object
    /// under its hand area: 0 selects the player, and any other value the enemy.
    /// </summary>
    public void TotalData(int i)
    {
        if (i == 0)
        {
            playerTotalNum = 0;
            playerTotalAttack = 0;
            playerTotalDefence = 0;
            // At most 10 is taken off, however many aces are held. A + A counts 22 and drops to
            // 12, and A + 9 + 5 counts 25 and drops to 15.
            bool ace = false;   //エースがいるかどうか

            foreach (Transform child in playerHandArea)
            {
                CardStatus card = child.gameObject.GetComponent<CardStatus>();
                if (card.battleNum == 11)
                {
                    ace = true;       //エースがいたら
                }
                playerTotalNum += card.battleNum;
                playerTotalAttack += card.attack;
                playerTotalDefence += card.defence;
            }

            // The subtraction applies only to totals over 21, so A + K stays 21.
            if (ace)            //エースがいて、21を超えていたら
            {
                if (playerTotalNum > 21)
                {
                    playerTotalNum -= 10;
                }
            }

            playerNumText.text = playerTotalNum.ToString();
            playerAttackText.text = playerTotalAttack.ToString();
            playerDefenceText.text = playerTotalDefence.ToString();
        }
        else
        {
            enemyTotalNum = 0;
            enemyTotalAttack = 0;
            enemyTotalDefence = 0;
            bool ace = false;

            foreach (Transform child in enemyHandArea)
            {
                CardStatus card = child.gameObject.GetComponent<CardStatus>();
                // A face-down card adds nothing to the enemy's rank, attack or defence. With a
                // hidden 10 and an up-card 7, the enemy shows 7.
                if (child.name != "secretCard")
                {
                    if (card.battleNum == 11)
                    {
                        ace = true;
                    }
                    enemyTotalNum += card.battleNum;
                    enemyTotalAttack += card.attack;
                    enemyTotalDefence += card.defence;
                }
            }

            if (ace)
            {
                if (enemyTotalNum > 21)
                {
                    enemyTotalNum -= 10;
                }
            }

            enemyNumText.text = enemyTotalNum.ToString();
            enemyAttackText.text = enemyTotalAttack.ToString();
            enemyDefenceText.text = enemyTotalDefence.ToString();
        }
    }
    /// <summary>
    /// Shows "value ⁄ max" and moves the slider.
    /// </summary>
    public void SetSlider(Slider _slider, Text _text, int _value, int _maxValue)
    {
        _text.text = _value.ToString() + " ⁄ " + _maxValue.ToString();
        // maxValue is set before value because the slider clamps value to its current range.
        // Setting 15 against an old maximum of 10 would first clamp it to 10.
        _slider.maxValue = _maxValue;
        _slider.value = _value;
    }

    public void DamageOn()
    {
        StartCoroutine("Damage");
    }

    /// <summary>
    /// Applies the round outcome. Bets become stat bonuses, or are refunded on a draw. The result
    /// is re-derived with two-card 21 doubling, damage is dealt, and the hands move to the trash.
    /// </summary>
    private IEnumerator Damage()
    {
        bool blackJack = false;

        // On a draw, every bet is returned as BP and all icons are removed.
        if (result == Result.DROW)
        {
            playerBP += betCount;
            betCount = 0;
            SetSlider(playerBPSlider, playerBPText, playerBP, playerMaxBP);

            foreach (Transform betIcon in betIconArea)
            {
                Destroy(betIcon.gameObject);
            }
        }
        else
        {
            // Each bet adds +1 attack and +1 defence to the player. Example: attack 3, defence 2
            // and two bets give 5 and 4.
            while (betCount > 0)
            {
                soundManager.BetPlus();

                playerAttackText.color = new Color(1, 1, 0.3843137f);
                playerDefenceText.color = new Color(1, 1, 0.3843137f);

                // The highest-numbered icon is found through childCount. The 0.2 second wait lets
                // Destroy finish so the count drops before the next pass: two bets remove
                // "betObj2" and then "betObj1".
                int i = betIconArea.childCount;
                GameObject betObject = betIconArea.transform.Find("betObj" + i).gameObject;
                Destroy(betObject);

                playerTotalAttack += 1;
                playerAttackText.text = playerTotalAttack.ToString();
                playerTotalDefence += 1;
                playerDefenceText.text = playerTotalDefence.ToString();
                betCount--;
                yield return new WaitForSeconds(0.2f);
            }
        }

        // Checks run in priority order: player two-card 21, player bust, enemy two-card 21, enemy
        // bust, then a plain comparison. A player blackjack outranks an enemy blackjack.
        int doubleAttack = 0;
        // The doubled attack counts up one point every 0.1 seconds; attack 5 climbs to 10 in five
        // steps, and attack 0 does not change.
        if (playerTotalNum == 21 && playerHand.Count == 2)
        {
            blackJack = true;
            doubleAttack = playerTotalAttack * 2;

            playerAttackText.color = new Color(1, 1, 0.3843137f);

            while (playerTotalAttack < doubleAttack)
            {
                soundManager.BetPlus();

                playerTotalAttack++;
                playerAttackText.text = playerTotalAttack.ToString();
                yield return new WaitForSeconds(0.1f);
            }
            result = Result.WIN;
        }
        else if (playerTotalNum > 21)
        {
            result = Result.LOSE;
        }
        else if (enemyTotalNum == 21 && enemyHand.Count == 2)
        {
            blackJack = true;
            doubleAttack = enemyTotalAttack * 2;

            enemyAttackText.color = new Color(1, 1, 0.3843137f);

            while (enemyTotalAttack < doubleAttack)
            {
                soundManager.BetPlus();

                enemyTotalAttack++;
                enemyAttackText.text = enemyTotalAttack.ToString();
                yield return new WaitForSeconds(0.1f);
            }
            result = Result.LOSE;
        }
        else if (enemyTotalNum > 21)
        {
            result = Result.WIN;
        }
        else if (playerTotalNum > enemyTotalNum)
        {
            result = Result.WIN;
        }
        else if (playerTotalNum < enemyTotalNum)
        {
            result = Result.LOSE;
        }
        else
        {
            result = Result.DROW;
        }

        int attack;
        int defence;
        int damage;
        GameObject effect;

        // Only the draw case calls TurnEnd here; after a win or loss the round closes without
        // reopening betting.
        switch (result)
        {
            case Result.WIN:
                attack = playerTotalAttack;
                defence = enemyTotalDefence;
                // Defence absorbs attack, but at least 1 damage always lands; attack 6 against
                // defence 8 deals 1.
                damage = attack - defence;
                if (damage < 1)
                {
                    damage = 1;
                }

                if (!blackJack)
                {
                    effect = Instantiate(attackObj);
                    soundManager.Attack();
                }
                else
                {
                    effect = Instantiate(attackObj2);
                    soundManager.Attack2();
                }

                effect.transform.SetParent(enemySprite.transform.parent, false);
                effect.transform.Find("Text").GetComponent<Text>().text = damage.ToString();

                enemyHP = enemyHP - damage;
                SetSlider(enemyHPSlider, enemyHPText, enemyHP, enemyMaxHP);
                break;

            case Result.LOSE:
                attack = enemyTotalAttack;
                defence = playerTotalDefence;
                damage = attack - defence;
                if (damage < 1)
                {
                    damage = 1;
                }

                effect = Instantiate(attackObj);
                if (!blackJack)
                {
                    soundManager.Attack();
                }
                else
                {
                    soundManager.Attack2();
                }

                effect.transform.SetParent(playerHandArea.transform.parent, false);
                effect.transform.Find("Text").GetComponent<Text>().text = damage.ToString();

                playerHP = playerHP - damage;
                SetSlider(playerHPSlider, playerHPText, playerHP, playerMaxHP);
                break;

            // DROW is the only value left, since WIN and LOSE have their own cases.
            default:
                TurnEnd();
                break;
        }

        // Enemy card objects are destroyed here, while the player's card objects stay until
        // TurnEnd destroys them.
        resultText.gameObject.SetActive(false);
        bustText.gameObject.SetActive(false);
        foreach (Transform child in enemyHandArea)
        {
            Destroy(child.gameObject);
        }
        while (playerHand.Count > 0)
        {
            playerTrash.Add(playerHand[0]);
            playerHand.RemoveAt(0);
        }
        while (enemyHand.Count > 0)
        {
            enemyTrash.Add(enemyHand[0]);
            enemyHand.RemoveAt(0);
        }
    }

    public void DamageTutorialOn()
    {
        StartCoroutine("DamageTutorial");
    }

    /// <summary>
    /// Runs the same bet conversion as Damage but deals no damage. After a win or loss it shows the
    /// tutorial panel, leaving TutorialDamage to apply the hit.
    /// </summary>
    private IEnumerator DamageTutorial()
    {

        if (result == Result.DROW)
        {
            playerBP += betCount;
            betCount = 0;
            SetSlider(playerBPSlider, playerBPText, playerBP, playerMaxBP);

            foreach (Transform betIcon in betIconArea)
            {
                Destroy(betIcon.gameObject);
            }
        }
        else
        {
            while (betCount > 0)
            {
                soundManager.BetPlus();

                playerAttackText.color = new Color(1, 1, 0.3843137f);
                playerDefenceText.color = new Color(1, 1, 0.3843137f);

                int i = betIconArea.childCount;
                GameObject betObject = betIconArea.transform.Find("betObj" + i).gameObject;
                Destroy(betObject);

                playerTotalAttack += 1;
                playerAttackText.text = playerTotalAttack.ToString();
                playerTotalDefence += 1;
                playerDefenceText.text = playerTotalDefence.ToString();
                betCount--;
                yield return new WaitForSeconds(0.2f);
            }
        }



        // A draw has already refunded the bets, so no panel is shown for it.
        if (result != Result.DROW)
        {
            TutorialOn();
        }
    }

    /// <summary>
    /// Deals damage from the stored result and the current totals without re-deriving the result or
    /// doubling for blackjack, then moves both hands to the trash.
    /// </summary>
    public void TutorialDamage()
    {


        GameObject effect;
        // Because blackJack stays false, this method always uses the basic attack effect and
        // sound.
        bool blackJack = false;
        int attack;
        int defence;
        int damage;

        resultText.gameObject.SetActive(false);
        bustText.gameObject.SetActive(false);

        foreach (Transform child in enemyHandArea)
        {
            Destroy(child.gameObject);
        }

        // Damage is computed as in Damage: attack minus defence, at least 1, and a draw goes
        // straight to TurnEnd.
        switch (result)
        {
            case Result.WIN:
                attack = playerTotalAttack;
                defence = enemyTotalDefence;
                damage = attack - defence;
                if (damage < 1)
                {
                    damage = 1;
                }

                if (!blackJack)
                {
                    soundManager.Attack();
                }
                else
                {
                    soundManager.Attack2();
                }

                effect = Instantiate(attackObj);
                effect.transform.SetParent(enemySprite.transform.parent, false);

                effect.transform.Find("Text").GetComponent<Text>().text = damage.ToString();

                enemyHP = enemyHP - damage;
                SetSlider(enemyHPSlider, enemyHPText, enemyHP, enemyMaxHP);
                break;

            case Result.LOSE:
                attack = enemyTotalAttack;
                defence = playerTotalDefence;
                damage = attack - defence;
                if (damage < 1)
                {
                    damage = 1;
                }

                effect = Instantiate(attackObj);
                if (!blackJack)
                {
                    soundManager.Attack();
                }
                else
                {
                    soundManager.Attack2();
                }

                effect.transform.SetParent(playerHandArea.transform.parent, false);

                effect.transform.Find("Text").GetComponent<Text>().text = damage.ToString();

                playerHP = playerHP - damage;
                SetSlider(playerHPSlider, playerHPText, playerHP, playerMaxHP);
                break;

            default:
                TurnEnd();
                break;
        }


        while (playerHand.Count > 0)
        {
            playerTrash.Add(playerHand[0]);
            playerHand.RemoveAt(0);
        }
        while (enemyHand.Count > 0)
        {
            enemyTrash.Add(enemyHand[0]);
            enemyHand.RemoveAt(0);
        }
    }

    /// <summary>
    /// Resets the round: bets cleared, highlighted stat texts set back to white, result and bust
    /// texts hidden, player cards destroyed and totals panel hidden, then betting reopens.
    /// </summary>
    public void TurnEnd()
    {

        betCount = 0;

        playerAttackText.color = new Color(1, 1, 1);
        playerDefenceText.color = new Color(1, 1, 1);
        enemyAttackText.color = new Color(1, 1, 1);

        resultText.gameObject.SetActive(false);
        bustText.gameObject.SetActive(false);

        // This destroys the player card objects that Damage and TutorialDamage leave in place.
        foreach (Transform child in playerHandArea)
        {
            Destroy(child.gameObject);
        }

        totalPanel.gameObject.SetActive(false);

        BetStart();
    }

    /// <summary>
    /// 0 shows the player's defeat; any other value shows the clear and drop panels. The drop is
    /// card 13, granted only when it is in neither the inventory nor the deck.
    /// </summary>
    public void Dead(int i)
    {
        totalPanel.gameObject.SetActive(false);

        if (i == 0)
        {
            playerHandArea.gameObject.SetActive(false);
            loseText.gameObject.SetActive(true);
        }
        else
        {
            Destroy(enemySprite.gameObject);
            clearPanel.SetActive(true);

            dropPanel.SetActive(true);
            int ID = 13;
            GameObject dropCard = dropPanel.transform.Find("EnemyCard").gameObject;
            // The drop is checked against both the inventory and the deck, so an owned copy
            // anywhere hides the drop card and its cost text.
            bool alreadyDrop = player.inventory.Exists(x => x == ID);
            alreadyDrop = alreadyDrop || player.deck.Exists(x => x == ID);
            if (!alreadyDrop)
            {
                Image image = dropCard.transform.Find("Image").GetComponent<Image>();
                image.sprite = Resources.Load<Sprite>("Enemy/" + ID);
                image.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(monsterDatabase.monsters[ID].x, monsterDatabase.monsters[ID].y);
                dropCard.transform.Find("Cost").GetComponent<Text>().text = cardDatabase.cards[ID].cardCost.ToString();
                dropCard.transform.Find("Attack").GetComponent<Text>().text = cardDatabase.cards[ID].cardAttack.ToString();
                dropCard.transform.Find("Defence").GetComponent<Text>().text = cardDatabase.cards[ID].cardDefence.ToString();
                dropCard.transform.Find("HP").GetComponent<Text>().text = cardDatabase.cards[ID].cardHP.ToString();
                dropCard.transform.Find("BP").GetComponent<Text>().text = cardDatabase.cards[ID].cardBP.ToString();

                player.maxCost++;
                player.inventory.Add(ID);

                // The flag is saved only in the branch that grants the card, together with the
                // cost increase and inventory entry.
                SaveData.SetInt("tutorialFlag", 1);     //チュートリアルを終わらせたことを教えるフラグ
                SaveData.Save();
            }
            else
            {
                dropCard.SetActive(false);
                dropPanel.transform.Find("CostPlusText").gameObject.SetActive(false);
            }


        }
        soundManager.Dead();
    }

    public void CountingNo()
    {
        countingSelect.SetActive(false);    //忘れたときのパネル非表示
    }

    public void CountingSelect()
    {
        countingSelect.SetActive(true);    //忘れたときのパネル表示
    }

    /// <summary>
    /// Colours each number label in the count panel by whether that rank is still unseen. Label
    /// names must parse as integers, or int.Parse throws.
    /// </summary>
    public void Counting()
    {
        countingSelect.SetActive(false);
        countingPanel.SetActive(true);      //カード枚数パネル表示

        // Stays 0 when no hidden card exists, so only a real hidden card's rank is forced to
        // unseen.
        int backCard = 0;
        foreach (Transform child in enemyHandArea)
        {
            if (child.name == "secretCard")
            {
                // The face-down card is the enemy's first card of the round.
                backCard = enemyHand[0].cardNum;
            }
        }

        Transform countEnemy = countingPanel.transform.Find("EnemyPanel/Numbers");
        foreach (Transform child in countEnemy)
        {
            // A rank counts as unseen if any card of that rank remains in the enemy talon. The
            // hidden card's rank also counts: a hidden 7 with no 7 left in the talon still shows
            // as unseen.
            bool unseen = enemyTalon.Exists(x => x.cardNum == int.Parse(child.name));
            if (child.name == backCard.ToString())
            {
                unseen = true;
            }

            Text text = child.GetComponent<Text>();

            if (unseen)
            {
                text.color = new Color(255, 255, 255);
            }
            else
            {
                text.color = new Color(0.47843137f, 0, 0);
            }
        }

        Transform countPlayer = countingPanel.transform.Find("PlayerPanel/Numbers");
        foreach (Transform child in countPlayer)
        {
            // The player side checks only the talon, since none of the player's cards are hidden.
            bool unseen = playerTalon.Exists(x => x.cardNum == int.Parse(child.name));

            Text text = child.GetComponent<Text>();

            if (unseen)
            {
                text.color = new Color(255, 255, 255);
            }
            else
            {
                text.color = new Color(0, 0.12156863f, 0.3372549f);
            }
        }
    }

    /// <summary>
    /// BetPlus and Hit call this through Invoke with the string "TutorialOn", so renaming the
    /// method would silently stop those calls.
    /// </summary>
    public void TutorialOn()
    {
        tutorialPanel.SetActive(true);
    }
}
