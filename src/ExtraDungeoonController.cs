/*
 * Extra-dungeon counterpart of DungeonController. Start shows the clear panel when the selected ID
 * is in the player's extraID list, and Infomation fills the info panel from both databases and
 * stores the chosen ID.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
 
public class ExtraDungeoonController : MonoBehaviour {
 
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
	public GameObject clearPanel;

	void Start () {
		cardDatabase = GameObject.Find("CardDatabase").GetComponent<CardDatabase>();
		monsterDatabase = GameObject.Find("MonsterDatabase").GetComponent<MonsterDatabase>();
		player = GameObject.Find("Player").GetComponent<PlayerScript>();
		sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		// Membership alone shows the panel here; unlike DungeonController, card ownership is not
		// checked.
		bool idCheck = player.extraID.Exists(x => x == SceneManagerScript.selectNumber);
		if (idCheck) {
			clearPanel.SetActive(true);
		}
	}
	
	public void Infomation(int id){
		sm.Select();
		infoPanel.SetActive(true);
		cardImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("Enemy/"+id.ToString());
		// Card and monster rows are both looked up by the same index, so an id past the end of
		// either list throws before selectNumber is updated.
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
    	SceneManagerScript.selectNumber = id;
	}
}
