/*
 * Drives the deck editor. It builds a tile for each card ID in the player's deck and inventory,
 * totals the deck's stats into the player, and swaps cards between the two lists. A swap passes
 * through three steps: SelectCard remembers the clicked inventory tile, CardStatus.Test unlocks
 * the deck tiles, and a deck tile's RemoveCard listener trades the two IDs and rebuilds both
 * views. SortChange cycles the inventory order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DeckGenerator : MonoBehaviour {

	private PlayerScript player;
	private CardDatabase cardDatabase;
	private MonsterDatabase monsterDatabase;
	private SoundManager sm;

	/// <summary>
	/// Read by CardStatus.Test to decide which deck cards can be swapped out.
	/// </summary>
	public int totalCost;
	public int maxCost;
	private int totalHP;
	private int totalBP;
	private int totalAttack;
	private int totalDefence;
	public Text costText;
	public Text hpText;
	public Text bpText;
	public Text attackText;
	public Text defenceText;
	public Transform deckArea;
	public Transform inventoryArea;
	public Transform inventoryLabel;
	public GameObject cardObj;
	public GameObject changeArea;
	public GameObject selectObj;
	public GameObject preSelectObj;
	public int removeID;
	private int sort;
	public Text sortText;

	void Start () {
		player = GameObject.Find("Player").GetComponent<PlayerScript>();
		cardDatabase = GameObject.Find("CardDatabase").GetComponent<CardDatabase>();
		monsterDatabase = GameObject.Find("MonsterDatabase").GetComponent<MonsterDatabase>();
		sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		maxCost = player.maxCost;
		totalCost = 0;
		totalHP = 0;
		totalBP = 0;
		totalAttack = 0;
		totalDefence = 0;
		DeckGenerate();
		InventoryGenerate();

	}

	private void DeckGenerate(){
	
		totalCost = 0;
		totalHP = 0;
		totalBP = 0;
		totalAttack = 0;
		totalDefence = 0;
		
		// Old tiles are destroyed before the rebuild so the area matches the deck after every
		// swap.
		foreach(Transform obj in deckArea){
			Destroy(obj.gameObject);
		}
		
		// Sorts by ascending cost: the comparator is negative when a is cheaper. Card IDs index
		// cardDatabase.cards directly.
		player.deck.Sort((a,b) =>
				  		 cardDatabase.cards[a].cardCost - cardDatabase.cards[b].cardCost);
		
		for (int i = 0; i < player.deck.Count; i++) {
			GameObject cardPrefab = Instantiate(cardObj);
			cardPrefab.transform.SetParent (deckArea.transform);
			cardPrefab.transform.localScale = Vector3.one;
			int cardID = player.deck[i];
			CardStatus status = cardPrefab.GetComponent<CardStatus>();
			status.id = cardID;
			status.cost = cardDatabase.cards[cardID].cardCost;
			status.attack = cardDatabase.cards[cardID].cardAttack;
			status.defence = cardDatabase.cards[cardID].cardDefence;
			status.hp = cardDatabase.cards[cardID].cardHP;
			status.bp = cardDatabase.cards[cardID].cardBP;
			status.x = monsterDatabase.monsters[cardID].x;
			status.y = monsterDatabase.monsters[cardID].y;
			Button button = status.GetComponent<Button>();
			// The lambda captures the per-iteration cardID, not i, so each tile's listener removes
			// its own card.
			button.onClick.AddListener(() => RemoveCard(cardID));
			// Deck tiles start disabled; CardStatus.Test enables them only while a swap is
			// pending.
			button.enabled = false;
			status.CardStatusLoad();
			totalCost += cardDatabase.cards[cardID].cardCost;
			totalHP += cardDatabase.cards[cardID].cardHP;
			totalBP += cardDatabase.cards[cardID].cardBP;
			totalAttack += cardDatabase.cards[cardID].cardAttack;
			totalDefence += cardDatabase.cards[cardID].cardDefence;
			// Called on every iteration, so after the last card the texts and player fields hold
			// the full deck totals.
			PlayerStatusLoad();
		}		
	}

	private void InventoryGenerate(){
		if (inventoryArea.childCount != 0) {
			foreach(Transform temp in inventoryArea){
				Destroy(temp.gameObject);
			}
		}
		
		// Mode 0 sorts by ID ascending. Modes 1 to 5 sort descending by cost, attack, defence, HP
		// and BP, because each comparator subtracts a's value from b's: costs 3 and 5 give 2,
		// which puts the cost-5 card first.
		if (sort == 0) {
			player.inventory.Sort();
		}
		else if (sort == 1) {
			player.inventory.Sort((a,b) =>
					  		 cardDatabase.cards[b].cardCost - cardDatabase.cards[a].cardCost);
		}
		else if (sort == 2) {
			player.inventory.Sort((a,b) =>
					  		 cardDatabase.cards[b].cardAttack - cardDatabase.cards[a].cardAttack);
		}
		else if (sort == 3) {
			player.inventory.Sort((a,b) =>
					  		 cardDatabase.cards[b].cardDefence - cardDatabase.cards[a].cardDefence);
		}
		else if (sort == 4) {
			player.inventory.Sort((a,b) =>
					  		 cardDatabase.cards[b].cardHP - cardDatabase.cards[a].cardHP);
		}
		else if (sort == 5) {
			player.inventory.Sort((a,b) =>
					  		 cardDatabase.cards[b].cardBP - cardDatabase.cards[a].cardBP);
		}

		for (int i = 0; i < player.inventory.Count; i++) {
			GameObject cardPrefab = Instantiate(cardObj);
			cardPrefab.transform.SetParent (inventoryArea);
			cardPrefab.transform.localScale = Vector3.one;
			int cardID = player.inventory[i];
			CardStatus status = cardPrefab.GetComponent<CardStatus>();
			status.id = cardID;
			status.cost = cardDatabase.cards[cardID].cardCost;
			status.attack = cardDatabase.cards[cardID].cardAttack;
			status.defence = cardDatabase.cards[cardID].cardDefence;
			status.hp = cardDatabase.cards[cardID].cardHP;
			status.bp = cardDatabase.cards[cardID].cardBP;
			status.x = monsterDatabase.monsters[cardID].x;
			status.y = monsterDatabase.monsters[cardID].y;
			Button button = status.GetComponent<Button>();
			button.onClick.AddListener(() => SelectCard(cardID));
			status.CardStatusLoad();

		}
	}
		
	/// <summary>
	/// Pushes the deck totals into the player's max HP, max BP, attack and defence, and shows cost
	/// as total over limit, for example "18 / 25".
	/// </summary>
	public void PlayerStatusLoad(){
		player = GameObject.Find("Player").GetComponent<PlayerScript>();
		costText.text = totalCost.ToString() + " / " + maxCost.ToString();
		player.maxHP = totalHP;
		hpText.text = totalHP.ToString();
		player.maxBP = totalBP;
		bpText.text = totalBP.ToString();
		player.totalAttack = totalAttack;
		attackText.text = totalAttack.ToString();
		player.totalDefence = totalDefence;
		defenceText.text = totalDefence.ToString();
	}

	private void SelectCard(int id){
		sm.Select();
		if (selectObj != null) {
			preSelectObj = selectObj;
			preSelectObj.transform.Find("ChangeButton").gameObject.SetActive(false);
		}
		// The tile is taken from the event system's current selection, which is the button whose
		// click ran this listener.
		selectObj = EventSystem.current.currentSelectedGameObject;
		selectObj.transform.Find("ChangeButton").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// id is the clicked deck card and selectID is the inventory card chosen earlier, so selectObj
	/// must already be set by SelectCard. With deck [2,5] and selection 9, clicking 5 leaves the
	/// deck as [2,9] and moves 5 into the inventory.
	/// </summary>
	private void RemoveCard(int id){
		sm.Equip();
		//deck内のカードを外しinventoryに移動させる
		int selectID = selectObj.GetComponent<CardStatus>().id;
		player.deck.Add(selectID);
		// Remove drops one copy of id, so other copies and an added copy of the same ID stay.
		player.deck.Remove(id);
		player.deck.Sort();
		player.inventory.Add(id);
		player.inventory.Remove(selectID);
		player.inventory.Sort();
		DeckGenerate();
		InventoryGenerate();
		// Clears the clone placed by CardStatus.Test and shows the inventory again, which ends
		// swap mode.
		foreach(Transform temp in changeArea.transform.Find("ChangeCardWrap")){
			Destroy(temp.gameObject);
		}
		changeArea.SetActive(false);
		inventoryLabel.gameObject.SetActive(true);
		inventoryArea.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Each call moves sort to the next mode, wrapping from 5 to 0. It then sets the label for the
	/// new mode in the device language and rebuilds the inventory.
	/// </summary>
	public void SortChange(){
		sm.Select();
		if (sort == 0) {
			sort = 1;
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				sortText.text = "コスト順";
			} else {
				sortText.text = "Cost";
			}
		}
		else if (sort == 1) {
			sort = 2;
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				sortText.text = "攻撃力順";
			} else {
				sortText.text = "Attack";
			}
		}
		else if (sort == 2) {
			sort = 3;
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				sortText.text = "防御力順";
			} else {
				sortText.text = "Defence";
			}
		}
		else if (sort == 3) {
			sort = 4;
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				sortText.text = "HP順";
			} else {
				sortText.text = "HP";
			}
		}
		else if (sort == 4) {
			sort = 5;
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				sortText.text = "BP順";
			} else {
				sortText.text = "BP";
			}
		}
		else if (sort == 5) {
			sort = 0;
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				sortText.text = "ID順";
			} else {
				sortText.text = "ID";
			}
		}
		InventoryGenerate();
	}

}
