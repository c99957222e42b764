/*
 * Sets up a dungeon map from the player's cards and clear list, and shows an enemy's details on
 * request. Start shows the clear panel for the selected stage, and the end door or the jukebox
 * extras depending on card 91. Infomation fills the info panel from both databases and stores the
 * chosen ID in SceneManagerScript.selectNumber, which ClearTextFlag later reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
 
public class DungeonController : MonoBehaviour {
 
	private CardDatabase cardDatabase;
	private MonsterDatabase monsterDatabase;
	private PlayerScript player;
	private SoundManager sm;

	public GameObject infoPanel;
	public GameObject cardImage;
	public Text enemyName;
	public Text enemyHP;
	public Text enemyBP;
	public Text enemyAttack;
	public Text enemyDefence;
	public Text enemyDeckHP;
	public GameObject endDoor;
	public GameObject jukeBox;
	public GameObject extraImage;
	public GameObject clearPanel;

	void Start () {
		cardDatabase = GameObject.Find("CardDatabase").GetComponent<CardDatabase>();
		monsterDatabase = GameObject.Find("MonsterDatabase").GetComponent<MonsterDatabase>();
		player = GameObject.Find("Player").GetComponent<PlayerScript>();
		sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		bool invenCheck = player.inventory.Exists(x => x == SceneManagerScript.selectNumber);
		bool deckCheck = player.deck.Exists(x => x == SceneManagerScript.selectNumber);
		bool owned = false;
		if (invenCheck || deckCheck) {
			owned = true;
		}
		bool idCheck = player.clearID.Exists(x => x == SceneManagerScript.selectNumber);


		// The panel shows only when the stage's card is owned, in the inventory or the deck, and
		// its ID is not yet in clearID.
		if ((owned) && (!idCheck)) {
			clearPanel.SetActive(true);
		}
		
		//FinalBossCheck
		if (SceneManagerScript.selectNumber == 91) {
			//カードのチェック

			invenCheck = player.inventory.Exists(x => x == 91);
			deckCheck = player.deck.Exists(x => x == 91);
			if (invenCheck || deckCheck) {
				endDoor.SetActive(true);
			}
		}
		// In the Dungeon0 scene the extras unlock by owning card 91, whatever stage is selected.
		if (SceneManager.GetActiveScene().name == "Dungeon0") {
			invenCheck = player.inventory.Exists(x => x == 91);
			deckCheck = player.deck.Exists(x => x == 91);
			if (invenCheck || deckCheck) {
				jukeBox.SetActive(true);
				extraImage.SetActive(true);
				extraImage.transform.parent.GetComponent<Button>().enabled = true;
			}
		}
	}
	
	public void Infomation(int id){
		sm.Select();
		infoPanel.SetActive(true);
		cardImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("Enemy/"+id.ToString());
		// The image is sized from the monster row's x and y; both tables are indexed by the same
		// ID.
		cardImage.GetComponent<RectTransform>().sizeDelta = new Vector2(monsterDatabase.monsters[id].x, monsterDatabase.monsters[id].y);
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			enemyName.text = monsterDatabase.monsters[id].monsterName;
		} else {
			enemyName.text = monsterDatabase.monsters[id].englishMonsterName;
		}
    	enemyHP.text = cardDatabase.cards[id].cardHP.ToString();
    	enemyBP.text = cardDatabase.cards[id].cardBP.ToString();
    	enemyAttack.text = cardDatabase.cards[id].cardAttack.ToString();
    	enemyDefence.text = cardDatabase.cards[id].cardDefence.ToString();
    	enemyDeckHP.text = monsterDatabase.monsters[id].monsterHP.ToString();
    	// Stored last, after every lookup for this id has succeeded.
    	SceneManagerScript.selectNumber = id;
	}
}
