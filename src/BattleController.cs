/*
 * Runs one blackjack-style battle between the player and a monster, where card ranks decide who
 * wins a round and the cards' attack and defence decide the damage. Start and BattleStart load the
 * monster, shuffle ranks and card ids separately and pair them into two 13-card talons. Each round
 * then runs through betting (BetStart, BetPlus, BetMinus), the deal (FirstDraw, Deal), the
 * player's turn (Hit, Stand), the enemy's turn (EnemyDraw), the outcome display (ResultOn, BustOn)
 * and settlement (Damage, TurnEnd). Cards move as CardSet values from talon to hand to trash, and
 * TalonZero returns the trash to the talon. TotalData rebuilds the running totals from the card
 * objects under a hand area, and dealTime keeps the reshuffle handlers from re-enabling buttons[0]
 * during the deal and after a Stand or a bust.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class BattleController : MonoBehaviour
{
	/// <summary>
	/// Resolved in Start with GameObject.Find on fixed scene object names, so those objects must
	/// exist when the scene starts.
	/// </summary>
	MonsterDatabase monsterDatabase;
	CardDatabase cardDatabase;
	PlayerScript player;
	SoundManager soundManager;

	//プレイヤーHP
	public int playerHP;
	public int playerMaxHP;
	public Slider playerHPSlider;
	public Text playerHPText;
	//プレイヤーBP
	public int playerBP;
	public int playerMaxBP;
	public Slider playerBPSlider;
	public Text playerBPText;

	//プレイヤー手札エリア
	public Transform playerHandArea;

	public Text playerNumText;
	public Text playerAttackText;
	public Text playerDefenceText;
	/// <summary>
	/// Rebuilt by TotalData from the cards under playerHandArea. Damage adds bet bonuses to the
	/// attack and defence totals, and BustOn zeroes them on a player bust.
	/// </summary>
	int playerTotalNum = 0;
	int playerTotalAttack = 0;
	int playerTotalDefence = 0;

	/// <summary>
	/// TalonStruct pairs these rank values by position with the card ids in the matching deck. The
	/// two lists are shuffled separately, so any rank can land on any card id, and only the first
	/// 13 entries are used.
	/// </summary>
	public List<int> playerNumberList = new List<int>();
	public List<int> enemyNumberList = new List<int>();
	public List<int> playerDeck = new List<int>();
	public List<int> enemyDeck = new List<int>();

	//トレジャーゾーン
	[System.Serializable]
	public struct CardSet
	{
		/// <summary>
		/// cardNum is the rank that CardDraw turns into a face and a blackjack value; cardID
		/// indexes cardDatabase.cards and monsterDatabase.monsters.
		/// </summary>
		public int cardNum;
		public int cardID;

		public CardSet(int _cardNum, int _cardID)
		{
			cardNum = _cardNum;
			cardID = _cardID;
		}
	}

	//プレイヤーの山札の中身を入れておく箱
	public List<CardSet> playerTalon = new List<CardSet>();
	//エネミーの山札の中身を入れておく箱
	public List<CardSet> enemyTalon = new List<CardSet>();

	//プレイヤーの手札
	public List<CardSet> playerHand = new List<CardSet>();
	//エネミーの手札
	public List<CardSet> enemyHand = new List<CardSet>();

	//プレイヤーの捨て札
	public List<CardSet> playerTrash = new List<CardSet>();
	//エネミーの捨て札
	public List<CardSet> enemyTrash = new List<CardSet>();

	//リアルタイムに描写を反映する系
	//エネミーHP
	public int enemyHP;
	public int enemyMaxHP;
	public Slider enemyHPSlider;
	public Text enemyHPText;
	//エネミーの画像
	public Image enemySprite;
	public Text enemyName;
	//エネミーの手札エリア
	public Transform totalPanel;
	public Transform enemyHandArea;

	public Text enemyNumText;
	public Text enemyAttackText;
	public Text enemyDefenceText;
	int enemyTotalNum = 0;
	int enemyTotalAttack = 0;
	int enemyTotalDefence = 0;

	//ベットエリア
	public GameObject betArea;
	public Button betPlusButton;
	public Button betMinusButton;
	public GameObject cardObj;
	public RuntimeAnimatorController animCon;
	/// <summary>
	/// Number of BP chips staked this round. Each chip has an icon named betObj1, betObj2 and so
	/// on, and BetMinus and Damage look the icons up by that number.
	/// </summary>
	public int betCount = 0;
	public Transform betIconArea;
	public GameObject betObj;
	//Shuffleの演出
	public Text resultText;
	public Text bustText;
	public Text playerShuffleText;
	public Text enemyShuffleText;
	public GameObject blackJackPanel;
	public GameObject clearPanel;
	public GameObject dropPanel;				//クリアした時に出現するドロップカードのパネル
	public Text loseText;

	public GameObject attackObj;

	//リザルト
	public Result result;
	/// <summary>
	/// Deal, Stand, ResultOn and BustOn set this for display, but Damage decides it again from the
	/// totals and hand sizes before it deals damage.
	/// </summary>
	public enum Result //選択肢用の列挙型
	{
		WIN,
		LOSE,
		DROW,
	}

	/// <summary>
	/// True while cards are being dealt and after a Stand or a player bust; while it is true,
	/// TalonZero and ShuffleEnd leave buttons[0] alone.
	/// </summary>
	public bool dealTime;

	//カウンティング用
	public Button[] buttons = new Button[2];
	public GameObject countingPanel;
	public GameObject countingSelect;
	public Image backGround;

	/// <summary>
	/// The stage and selection numbers come from static fields on SceneManagerScript and choose the
	/// background, the music and the monster.
	/// </summary>
	void Start()
	{
		monsterDatabase = GameObject.Find("MonsterDatabase").GetComponent<MonsterDatabase>();
		cardDatabase = GameObject.Find("CardDatabase").GetComponent<CardDatabase>();
		player = GameObject.Find("Player").GetComponent<PlayerScript>();
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		backGround.sprite = Resources.Load<Sprite>("Map/" + SceneManagerScript.stageNumber);

		AudioSource audioSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		// Selection numbers above 91 get a random clip from Music/0 to Music/16, because the int
		// overload of Random.Range excludes its upper bound of 17. Selections 76 and 91 get fixed
		// clips, and every other selection plays the clip named after the stage number.
		if (SceneManagerScript.selectNumber > 91)
		{
			int num = Random.Range(0, 17);
			audioSource.clip = Resources.Load<AudioClip>("Music/" + num);
		}
		else if (SceneManagerScript.selectNumber == 76)
		{
			audioSource.clip = Resources.Load<AudioClip>("Music/" + 16);
		}
		else if (SceneManagerScript.selectNumber == 91)
		{
			audioSource.clip = Resources.Load<AudioClip>("Music/" + 15);
		}
		else
		{
			audioSource.clip = Resources.Load<AudioClip>("Music/" + SceneManagerScript.stageNumber);
		}
		audioSource.Play();

		// Both pools start full in each battle; playerBP is then spent as bet chips and refunded
		// on a draw.
		playerMaxHP = player.maxHP;
		playerMaxBP = player.maxBP;
		playerHP = playerMaxHP;
		playerBP = playerMaxBP;

		// This shares the player's list rather than copying it, so the Shuffle in BattleStart
		// reorders player.deck itself.
		playerDeck = player.deck;
		dealTime = false;

		BattleStart();
	}

	/// <summary>
	/// The selection number indexes monsterDatabase.monsters and names the Enemy sprite resource.
	/// As with playerDeck, enemyDeck shares the monster's list, so shuffling it reorders that list
	/// in place.
	/// </summary>
	void BattleStart()
	{
		int num = SceneManagerScript.selectNumber;

		enemySprite.sprite = Resources.Load<Sprite>("Enemy/" + num);
		enemySprite.SetNativeSize();

		//まずはエネミーのデッキの中に何が入っているか確認
		enemyDeck = monsterDatabase.monsters[num].deck;

		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			enemyName.text = monsterDatabase.monsters[num].monsterName;
		}
		else
		{
			enemyName.text = monsterDatabase.monsters[num].englishMonsterName;
		}

		enemyMaxHP = monsterDatabase.monsters[num].monsterHP;
		enemyHP = enemyMaxHP;

		//カードエリアにあるカードデータを参照してシャッフル用のランダムデータを作る
		Shuffle(playerNumberList);
		Shuffle(playerDeck);

		Shuffle(enemyNumberList);
		Shuffle(enemyDeck);

		TalonStruct(playerTalon, playerNumberList, playerDeck);
		TalonStruct(enemyTalon, enemyNumberList, enemyDeck);


		//SliderとHPの数字を直接結びつける
		SetSlider(playerHPSlider, playerHPText, playerHP, playerMaxHP);
		SetSlider(playerBPSlider, playerBPText, playerBP, playerMaxBP);
		SetSlider(enemyHPSlider, enemyHPText, enemyHP, enemyMaxHP);

	}

	//シャッフルしたデータをトレジャーに代入する
	void TalonStruct(List<CardSet> talon, List<int> numList, List<int> deckList)
	{
		// Takes exactly the first 13 pairs and appends them without clearing the talon. Lists
		// shorter than 13 throw ArgumentOutOfRangeException, and any entries past 13 are never
		// used.
		for (int i = 0; i < 13; i++)
		{
			CardSet cardSet = new CardSet(numList[i], deckList[i]);
			talon.Add(cardSet);
		}
	}

	//山札をシャッフル
	void Shuffle(List<int> list)
	{
		// Fisher–Yates shuffle: position i swaps with a random index from i to Count - 1, i
		// included, so every order is equally likely. An empty list is left unchanged.
		for (var i = 0; i < list.Count; i++)
		{
			var temp = list[i];
			var randomIndex = Random.Range(i, list.Count);
			list[i] = list[randomIndex];
			list[randomIndex] = temp;
		}
	}

	//キーシャッフル
	void ShuffleDeck(List<CardSet> talon)
	{
		// Same shuffle as Shuffle, but on CardSet pairs, so each rank stays with its card id.
		for (var i = 0; i < talon.Count; i++)
		{
			var temp = talon[i];
			var randomIndex = Random.Range(i, talon.Count);
			talon[i] = talon[randomIndex];
			talon[randomIndex] = temp;
		}
	}

	/*------------バトルルーム中の操作------------*/


	//手札をトレジャーに戻してシャッフルする
	public void TalonZero(int p) // p = 誰がシャッフルするのか
	{
		//捨て札が0枚になるまでいっぱいAdd
		int numAdd;
		// p == 0 refills the player's talon and any other value refills the enemy's. Index 0 is
		// taken a fixed numAdd times, which moves every trash card in its trash order. The whole
		// talon, including cards still left in it, is then shuffled.
		if (p == 0)
		{
			numAdd = playerTrash.Count;
			{
				for (int i = 0; i < numAdd; i++)
				{
					playerTalon.Add(playerTrash[0]);
					playerTrash.RemoveAt(0);
				}
			}

			ShuffleDeck(playerTalon);
		}
		else
		{
			numAdd = enemyTrash.Count;
			{
				for (int i = 0; i < numAdd; i++)
				{
					enemyTalon.Add(enemyTrash[0]);
					enemyTrash.RemoveAt(0);
				}
			}

			ShuffleDeck(enemyTalon);
		}

		// Outside the deal, buttons[0] stays disabled until ShuffleEnd runs. During the deal, Deal
		// sets the button state itself when it finishes.
		if (!dealTime)
		{
			buttons[0].interactable = false;
		}
	}

	public void ShuffleEnd()
	{
		if (!dealTime)
		{
			buttons[0].interactable = true;
		}
	}

	//ベットの開始
	public void BetStart()
	{
		// The minus button starts disabled because TurnEnd resets betCount to zero before calling
		// this. Adding a chip needs at least 1 BP.
		soundManager.Set();
		betArea.SetActive(true);
		betMinusButton.interactable = false;

		if (playerBP < 1)
		{
			betPlusButton.interactable = false;
		}
		else
		{
			betPlusButton.interactable = true;
		}
	}

	/// <summary>
	/// Stakes one chip: takes 1 BP, adds a betObj icon numbered with the new betCount and updates
	/// the BP slider.
	/// </summary>
	public void BetPlus()
	{
		soundManager.BetPlus();
		betCount++;

		GameObject betObject = Instantiate(betObj);
		betObject.name = "betObj" + betCount;

		betObject.transform.SetParent(betIconArea.transform, false);

		//BPを減らす・表記の変更
		playerBP -= 1;
		SetSlider(playerBPSlider, playerBPText, playerBP, playerMaxBP);
		betMinusButton.interactable = true;

		if (playerBP > 0)
		{
			// Plus stays enabled only while fewer than 5 chips are staked, the count is below
			// playerMaxBP / 10 (integer division) and BP remains. For example, a maxBP of 30
			// allows 3 chips and 80 is held to 5. A maxBP under 10 gives 0, so the first chip
			// already disables the button.
			if (betCount > 4 || betCount >= playerMaxBP / 10)
			{
				betPlusButton.interactable = false;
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

	public void BetMinus()
	{
		soundManager.BetMinus();
		betCount--;

		// The icon removed is the one numbered with the count before the decrement: with 3 chips,
		// betCount becomes 2 and betObj3 is destroyed.
		GameObject betObject = betIconArea.Find("betObj" + (betCount + 1)).gameObject;
		Destroy(betObject);

		playerBP += 1;
		SetSlider(playerBPSlider, playerBPText, playerBP, playerMaxBP);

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
	/// Plays the bet area's closing animation and starts Deal by its name string, so that coroutine
	/// must keep the name Deal.
	/// </summary>
	public void FirstDraw()
	{
		betArea.GetComponent<Animator>().SetBool("BetEnd", true);
		StartCoroutine("Deal");

	}

	public void DealFlag()
	{
		dealTime = false;
	}

	/// <summary>
	/// Deals two cards to each side, alternating player and enemy. It waits 0.2 s between draws and
	/// an extra second whenever a draw empties a talon. After the last card it clears dealTime and
	/// checks the player's opening total.
	/// </summary>
	IEnumerator Deal()
	{
		dealTime = true;
		CardDraw(playerTalon, playerHand, playerHandArea, 0);

		if (playerTalon.Count == 0)
		{
			yield return new WaitForSeconds(1f);
		}

		yield return new WaitForSeconds(0.2f);

		CardDraw(enemyTalon, enemyHand, enemyHandArea, 1);

		if (enemyTalon.Count == 0)
		{
			yield return new WaitForSeconds(1f);
		}

		yield return new WaitForSeconds(0.2f);

		CardDraw(playerTalon, playerHand, playerHandArea, 0);

		if (playerTalon.Count == 0)
		{
			yield return new WaitForSeconds(1f);
		}

		yield return new WaitForSeconds(0.2f);

		CardDraw(enemyTalon, enemyHand, enemyHandArea, 1);

		if (enemyTalon.Count == 0)
		{
			yield return new WaitForSeconds(1f);
		}



		yield return new WaitForSeconds(1f);


		soundManager.Draw();

		totalPanel.gameObject.SetActive(true);

		DealFlag();

		// A 21 from the opening cards turns the enemy's face-down card over, marks the round as a
		// win and leaves buttons[0] and buttons[1] as they are. Any other total enables both
		// buttons for the player's turn.
		if (playerTotalNum == 21)
		{

			foreach (Transform child in enemyHandArea)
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
			PlayerBJ();

		}
		else
		{
			buttons[0].interactable = true;
			buttons[1].interactable = true;
		}


	}

	/// <summary>
	/// Moves the top CardSet of talon into hand and builds its card object under handArea, so the
	/// talon must not be empty. i is 0 for the player and 1 for the enemy. It selects which shuffle
	/// text is shown and which totals TotalData rebuilds at the end.
	/// </summary>
	public void CardDraw(List<CardSet> talon, List<CardSet> hand, Transform handArea, int i)
	{
		soundManager.Draw();

		// When this draw takes the last card, that side's shuffle text is shown.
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

		GameObject card = Instantiate(cardObj);
		card.transform.SetParent(handArea, false);
		CardStatus cardStatus = card.GetComponent<CardStatus>();

		bool flag = true; //エネミー最初の一枚目かどうか判定するフラグ

		// The new card is already parented to handArea but still has its instantiated name, so
		// this loop only finds an earlier face-down card. Only an enemy card dealt while no
		// secretCard is present becomes face down, and the hand area must also be named EnemyHand.
		if (i == 1)
		{
			foreach (Transform child in handArea)
			{
				if (child.name == "secretCard")
				{
					flag = false;
				}
			}
		}

		if (handArea.name == "EnemyHand" && flag == true)
		{
			card.name = "secretCard";
		}


		int myNum = talon[0].cardNum;

		string text;

		// Rank 1 shows A and counts 11, which TotalData may later reduce to 1. Ranks 11 to 13 show
		// J, Q and K and count 10. Any other rank shows and counts its own number; for example,
		// rank 12 gives Q with a battleNum of 10.
		if (myNum == 1)
		{
			text = "A";
			myNum = 11;
		}
		else if (myNum == 11)
		{
			text = "J";
			myNum = 10;
		}
		else if (myNum == 12)
		{
			text = "Q";
			myNum = 10;
		}
		else if (myNum == 13)
		{
			text = "K";
			myNum = 10;
		}
		else
		{
			text = myNum.ToString();
		}

		int id = talon[0].cardID;

		cardStatus.id = id;
		cardStatus.attack = cardDatabase.cards[id].cardAttack;
		cardStatus.defence = cardDatabase.cards[id].cardDefence;
		cardStatus.battleNum = myNum;

		card.transform.Find("CardNum").GetComponent<Text>().text = text;
		card.transform.Find("Attack").GetComponent<Text>().text = cardDatabase.cards[id].cardAttack.ToString();
		card.transform.Find("Defence").GetComponent<Text>().text = cardDatabase.cards[id].cardDefence.ToString();


		// The card art reuses the Enemy sprite and the monster's width and height for the card id,
		// so each card id must also be a valid monster index.
		Image image = card.transform.Find("CardSprite").GetComponent<Image>();
		image.sprite = Resources.Load<Sprite>("Enemy/" + id.ToString());
		image.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(monsterDatabase.monsters[id].x, monsterDatabase.monsters[id].y);

		// Hides every child of the face-down card, so its rank, attack, defence and art stay out
		// of sight until it is turned over.
		if (card.name == "secretCard")
		{
			foreach (Transform child in card.transform)
			{
				child.gameObject.SetActive(false);
			}
		}

		hand.Add(talon[0]);
		talon.RemoveAt(0);

		TotalData(i);
	}




	/// <summary>
	/// Only n == 0 draws, and only for the player. A bust locks both buttons and sets dealTime, so
	/// a reshuffle cannot re-enable buttons[0], then hands over to BustOn.
	/// </summary>
	public void Hit(int n)
	{
		if (n == 0)
		{
			CardDraw(playerTalon, playerHand, playerHandArea, 0);

			if (BustCheck(playerTotalNum))
			{
				buttons[0].interactable = false;
				buttons[1].interactable = false;
				dealTime = true;
				BustOn(n);
			}
		}

		// With an empty talon another Hit could not draw, so buttons[0] is disabled; ShuffleEnd
		// can enable it again after a refill.
		if (playerTalon.Count == 0)
		{
			buttons[0].interactable = false;
		}
	}

	/// <summary>
	/// Ends the player's turn: locks both buttons, turns the enemy's face-down card and renames it
	/// BattleCard so that TotalData(1) now counts it.
	/// </summary>
	public void Stand()
	{
		dealTime = true;

		buttons[0].interactable = false;
		buttons[1].interactable = false;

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

		TotalData(1);

		// An enemy total of 21 right after the reveal ends the round as a loss with no further
		// draws; otherwise the enemy draws in EnemyDraw.
		if (enemyTotalNum == 21)
		{
			soundManager.BlackJack();
			result = Result.LOSE;
			blackJackPanel.SetActive(true);
			EnemyBJ();
		}
		
		else
		{
			StartCoroutine("EnemyDraw");
		}
	}

	/// <summary>
	/// The enemy keeps drawing while its total is below 17, so it stops on any total from 17 up, a
	/// bust included. AddCard draws each card face down, which is turned after 0.5 s and then
	/// counted.
	/// </summary>
	IEnumerator EnemyDraw()
	{
		yield return new WaitForSeconds(1f);

		while (enemyTotalNum < 17)
		{
			AddCard();

			if (enemyTalon.Count == 0)
			{
				yield return new WaitForSeconds(1f);
			}

			yield return new WaitForSeconds(0.5f);

			// Every card still named addCard is turned and renamed, so the next pass finds only
			// the card AddCard has just created.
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

			TotalData(1);
			yield return new WaitForSeconds(0.75f);
		}

		// Only the enemy can bust here; a total from 17 to 21 goes to ResultOn for the comparison.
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
	/// Enemy-only version of CardDraw's card building. The card is always hidden and named addCard,
	/// and TotalData is not called, so EnemyDraw counts the card after turning it.
	/// </summary>
	public void AddCard()
	{
		soundManager.Draw();

		if (enemyTalon.Count == 1)
		{
			enemyShuffleText.gameObject.SetActive(true);
		}

		GameObject card = Instantiate(cardObj);
		card.transform.SetParent(enemyHandArea, false);
		CardStatus cardStatus = card.GetComponent<CardStatus>();

		card.name = "addCard"; //加算するカードパネルはAddCardにしとく

		int myNum = enemyTalon[0].cardNum;

		string text;

		if (myNum == 1)
		{
			text = "A";
			myNum = 11;
		}
		else if (myNum == 11)
		{
			text = "J";
			myNum = 10;
		}
		else if (myNum == 12)
		{
			text = "Q";
			myNum = 10;
		}
		else if (myNum == 13)
		{
			text = "K";
			myNum = 10;
		}
		else
		{
			text = myNum.ToString();
		}

		int id = enemyTalon[0].cardID;

		cardStatus.id = id;
		cardStatus.attack = cardDatabase.cards[id].cardAttack;
		cardStatus.defence = cardDatabase.cards[id].cardDefence;
		cardStatus.battleNum = myNum;

		card.transform.Find("CardNum").GetComponent<Text>().text = text;
		card.transform.Find("Attack").GetComponent<Text>().text = cardDatabase.cards[id].cardAttack.ToString();
		card.transform.Find("Defence").GetComponent<Text>().text = cardDatabase.cards[id].cardDefence.ToString();
		Image image = card.transform.Find("CardSprite").GetComponent<Image>();
		image.sprite = Resources.Load<Sprite>("Enemy/" + id.ToString());
		image.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(monsterDatabase.monsters[id].x, monsterDatabase.monsters[id].y);

		foreach (Transform child in card.transform)
		{
			child.gameObject.SetActive(false);
		}

		enemyHand.Add(enemyTalon[0]);
		enemyTalon.RemoveAt(0);
	}

	/// <summary>
	/// Only a total over 21 is a bust; exactly 21 is not.
	/// </summary>
	public bool BustCheck(int num)
	{
		return num > 21;
	}

	/// <summary>
	/// Compares the final totals for the on-screen result only; Damage decides the result again
	/// before it deals damage.
	/// </summary>
	public void ResultOn()
	{
		//最終的な点数を比べて勝敗をつける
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
	/// i == 0 is a player bust: the enemy's hidden card is turned, the player's attack and defence
	/// are zeroed and the enemy total is rebuilt. The chip icons are removed and betCount is reset,
	/// so the staked BP is lost without adding to the stats. Any other i is an enemy bust, which
	/// zeroes the enemy's attack and defence and marks a win.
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

			TotalData(1);

			totalPanel.gameObject.GetComponent<Animator>().SetBool("Win", true);

			betCount = 0;
			foreach (Transform child in betIconArea)
			{
				Destroy(child.gameObject);
			}
		}
		else
		{
			soundManager.Bust();

			enemyTotalDefence = 0;
			enemyTotalAttack = 0;
			enemyDefenceText.text = enemyTotalDefence.ToString();
			enemyAttackText.text = enemyTotalAttack.ToString();
			totalPanel.gameObject.GetComponent<Animator>().SetBool("Lose", true);
			result = Result.WIN;
		}

		bustText.gameObject.SetActive(true);
	}

	public void PlayerBJ()
	{
		totalPanel.gameObject.GetComponent<Animator>().SetBool("Lose", true);
	}

	public void EnemyBJ()
	{
		totalPanel.gameObject.GetComponent<Animator>().SetBool("Win", true);
	}

	/// <summary>
	/// Rebuilds one side's number, attack and defence totals from the CardStatus of each card
	/// object under its hand area, counting each ace as 11 at first. The enemy side skips the card
	/// named secretCard, so its shown total covers only face-up cards.
	/// </summary>
	public void TotalData(int i)
	{
		if (i == 0)
		{
			playerTotalNum = 0;
			playerTotalAttack = 0;
			playerTotalDefence = 0;
			int ace = 0;

			foreach (Transform child in playerHandArea)
			{


				CardStatus cardStatus = child.gameObject.GetComponent<CardStatus>();
				if (cardStatus.battleNum == 11)
				{
					ace++;
				}

				playerTotalNum += cardStatus.battleNum;
				playerTotalAttack += cardStatus.attack;
				playerTotalDefence += cardStatus.defence;
			}


			// Aces drop from 11 to 1, one at a time, only while the total is over 21. For example,
			// A, A and 9 sum to 31; one ace is reduced to give 21, and the other stays at 11.
			while (ace > 0 && playerTotalNum > 21)
			{
				playerTotalNum -= 10;
				ace--;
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
			int ace = 0;

			foreach (Transform child in enemyHandArea)
			{
				CardStatus cardStatus = child.gameObject.GetComponent<CardStatus>();

				if (child.name != "secretCard")
				{
					if (cardStatus.battleNum == 11)
					{
						ace++;
					}

					enemyTotalNum += cardStatus.battleNum;
					enemyTotalAttack += cardStatus.attack;
					enemyTotalDefence += cardStatus.defence;
				}
			}


			while (ace > 0 && enemyTotalNum > 21)
			{
				enemyTotalNum -= 10;
				ace--;
			}


			enemyNumText.text = enemyTotalNum.ToString();
			enemyAttackText.text = enemyTotalAttack.ToString();
			enemyDefenceText.text = enemyTotalDefence.ToString();
		}
	}

	public void SetSlider(Slider _slider, Text _text, int _value, int _maxValue)
	{
		// maxValue is set before value because a Slider clamps its value to its current range, and
		// a value above the old maximum would otherwise be cut.
		_text.text = _value + " ⁄ " + _maxValue;
		_slider.maxValue = _maxValue;
		_slider.value = _value;
	}

	
	/// <summary>
	/// Starts Damage by its name string, so that coroutine must keep the name Damage.
	/// </summary>
	public void DamageOn()
	{
		StartCoroutine("Damage");
	}


	//決着をつける
	IEnumerator Damage()
	{
		// Settles the round: the bet becomes stat bonuses or a refund, a two-card 21 doubles the
		// attack, the result is decided from the totals and the loser takes damage. The enemy's
		// card objects are then destroyed and both hands are moved to the trash.
		bool blackJack = false;

		// A draw refunds every staked chip as BP and removes the chip icons.
		if (result == Result.DROW)
		{
			playerBP += betCount;
			betCount = 0;
			SetSlider(playerBPSlider, playerBPText, playerBP, playerMaxBP);

			foreach (Transform child in betIconArea)
			{
				Destroy(child.gameObject);
			}
		}
		else
		{
			// Otherwise each chip adds 1 to both the player's attack and defence; for example, 3
			// chips turn attack 5 and defence 2 into 8 and 5. Destroy takes effect at the end of
			// the frame, and the 0.2 s wait lets that happen before the next pass reads childCount
			// to find the highest-numbered icon.
			while (betCount > 0)
			{
				soundManager.BetPlus();

				playerAttackText.color = new Color(255 / 255f, 255 / 255f, 98 / 255f);
				playerDefenceText.color = new Color(255 / 255f, 255 / 255f, 98 / 255f);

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


		int doubleAttack = 0;

		// Outcomes are checked in this order: player two-card 21, player bust, enemy two-card 21,
		// enemy bust, higher total, and otherwise a draw. A two-card 21 counts its attack up one
		// point every 0.125 s until it has doubled, for example from 8 to 16.
		if (playerTotalNum == 21 && playerHand.Count == 2)
		{
			blackJack = true;
			doubleAttack = playerTotalAttack * 2;
			playerAttackText.color = new Color(255 / 255f, 255 / 255f, 98 / 255f);

			while (playerTotalAttack < doubleAttack)
			{
				soundManager.BetPlus();
				playerTotalAttack += 1;
				playerAttackText.text = playerTotalAttack.ToString();
				yield return new WaitForSeconds(0.125f);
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
			enemyAttackText.color = new Color(255 / 255f, 255 / 255f, 98 / 255f);

			while (enemyTotalAttack < doubleAttack)
			{
				soundManager.BetPlus();
				enemyTotalAttack += 1;
				enemyAttackText.text = enemyTotalAttack.ToString();
				yield return new WaitForSeconds(0.125f);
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

		switch (result)
		{
			case Result.WIN:
				{
					int attack = playerTotalAttack;
					int defence = enemyTotalDefence;
					// Damage is the attacker's attack minus the defender's defence, and never less
					// than 1: an attack of 8 against a defence of 10 gives -2, which is raised to
					// 1.
					int damage = attack - defence;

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
					GameObject effect = Instantiate(attackObj);
					effect.transform.SetParent(enemySprite.transform.parent, false);
					effect.transform.Find("Text").GetComponent<Text>().text = damage.ToString();

					enemyHP = enemyHP - damage;

					SetSlider(enemyHPSlider, enemyHPText, enemyHP, enemyMaxHP);
				}
				break;

			case Result.LOSE:
				{
					int attack = enemyTotalAttack;
					int defence = playerTotalDefence;
					int damage = attack - defence;

					if (damage < 1)
					{
						damage = 1;
					}

					GameObject effect = Instantiate(attackObj);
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
				}
				break;


			// Only a draw calls TurnEnd from here; the WIN and LOSE branches only spawn the damage
			// effect and update HP.
			default:
				{
					TurnEnd();
				}
				break;
		}


		resultText.gameObject.SetActive(false);
		bustText.gameObject.SetActive(false);

		//手札のパネルは消して捨て札に代入しておく
		foreach (Transform child in enemyHandArea)
		{
			Destroy(child.gameObject);
		}

		// The hands are emptied into the trash in order, which feeds TalonZero's next refill. The
		// player's card objects stay for TurnEnd to destroy.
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
	/// Resets the round: clears betCount, restores the text colours, hides the result texts,
	/// removes the player's card objects and the total panel, then reopens betting.
	/// </summary>
	public void TurnEnd()
	{
		betCount = 0;
		playerAttackText.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
		playerDefenceText.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
		enemyAttackText.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
		resultText.gameObject.SetActive(false);
		bustText.gameObject.SetActive(false);

		foreach (Transform child in playerHandArea)
		{
			Destroy(child.gameObject);
		}

		totalPanel.gameObject.SetActive(false);
		BetStart();
	}

	/// <summary>
	/// i == 0 shows the defeat screen and, for selection numbers above 91, clears player.extraID.
	/// Any other i removes the enemy sprite and shows the clear and drop panels.
	/// </summary>
	public void Dead(int i)
	{
		totalPanel.gameObject.SetActive(false);

		if (i == 0)
		{
			//敗北
			playerHandArea.gameObject.SetActive(false);
			loseText.gameObject.SetActive(true);

			//もし新ステージなら記録をリセット
			if (SceneManagerScript.selectNumber > 91)
			{
				player.extraID.Clear();
				Debug.Log("リセット");
			}
		}
		else
		{
			//勝利
			Destroy(enemySprite.gameObject);
			clearPanel.SetActive(true);
			dropPanel.SetActive(true);

			//ドロップされるカードを用意して、カードデータをコピー
			int id = SceneManagerScript.selectNumber;
			GameObject dropCard = dropPanel.transform.Find("EnemyCard").gameObject;

			//もし初クリアなら
			bool inInventory = player.inventory.Exists(x => x == id);
			bool inDeck = player.deck.Exists(x => x == id);

			// Selection numbers above 91 raise maxCost by 1 and record the selection in extraID,
			// which is written through SaveData at once.
			if (SceneManagerScript.selectNumber > 91)
			{
				//コストを1増やす

				dropPanel.transform.Find("CostPlusText").gameObject.SetActive(false);
				player.maxCost += 1;
				player.extraID.Add(SceneManagerScript.selectNumber);
				SaveData.SetList("extraID", player.extraID);
				SaveData.Save();

				Debug.Log("クリア&Cost+1");
			}

			if (!inInventory && !inDeck)
			{
				Image image = dropCard.transform.Find("Image").GetComponent<Image>();
				image.sprite = Resources.Load<Sprite>("Enemy/"+id.ToString());
				image.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(monsterDatabase.monsters[id].x, monsterDatabase.monsters[id].y);
				dropCard.transform.Find("Cost").GetComponent<Text>().text = cardDatabase.cards[id].cardCost.ToString();
				dropCard.transform.Find("Attack").GetComponent<Text>().text = cardDatabase.cards[id].cardAttack.ToString();
				dropCard.transform.Find("Defence").GetComponent<Text>().text = cardDatabase.cards[id].cardDefence.ToString();
				dropCard.transform.Find("HP").GetComponent<Text>().text = cardDatabase.cards[id].cardHP.ToString();
				dropCard.transform.Find("BP").GetComponent<Text>().text = cardDatabase.cards[id].cardBP.ToString();

				// A new card also raises maxCost by 1, so a first clear of a selection above 91
				// raises it by 2 in total.
				player.maxCost += 1;
				player.inventory.Add(id);
			}
			else
			{
				dropCard.SetActive(false);
				dropPanel.transform.Find("CostPlusText").gameObject.SetActive(false);
			}

		}

		soundManager.Dead();

	}


	/*	カウンティング用のメソッド	*/

	//何もしない方が得だとわかったので、カウンティングに入らない

	public void CountingNo()
	{
		soundManager.Cancel();
		countingSelect.SetActive(false);
	}

	public void CountingSelect()
	{
		soundManager.Select();
		countingSelect.SetActive(true);
	}

	/// <summary>
	/// Shows which ranks are still in each talon: a label stays white if at least one card of that
	/// rank remains and is tinted otherwise. The children of each Numbers panel must be named with
	/// integers, because int.Parse reads those names.
	/// </summary>
	public void Counting()
	{
		soundManager.Select();
		countingSelect.SetActive(false);
		countingPanel.SetActive(true);

		int backCard = 0;
		// backCard stays 0 when the enemy has no face-down card.
		foreach (Transform child in enemyHandArea)
		{
			if (child.name == "secretCard")
			{
				// The face-down card is the enemy's first card of the round.
				backCard = enemyHand[0].cardNum;
			}
		}

		foreach (Transform child in countingPanel.transform.Find("EnemyPanel/Numbers"))
		{
			bool flag = enemyTalon.Exists(x => x.cardNum == int.Parse(child.name));

			// The face-down card is no longer in the talon but the player cannot see it, so its
			// rank is also shown as still unknown.
			if (child.name == backCard.ToString())
			{
				flag = true;
			}

			Text text = child.GetComponent<Text>();

			if (flag)
			{
				text.color = new Color(255, 255, 255);
			}
			else
			{
				text.color = new Color(122 / 255f, 0, 0);
			}

		}

		// The player's side has no hidden card to allow for, so only the talon is checked.
		foreach (Transform child in countingPanel.transform.Find("PlayerPanel/Numbers"))
		{
			bool flag = playerTalon.Exists(x => x.cardNum == int.Parse(child.name));

			Text text = child.GetComponent<Text>();

			if (flag)
			{
				text.color = new Color(255, 255, 255);
			}
			else
			{
				text.color = new Color(0, 31 / 255f, 86 / 255f);
			}

		}

	}
}
