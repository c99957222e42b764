/*
 * Holds one card's stats for a deck-editor tile and writes them into its child labels and image.
 * Test begins a swap: it clones this card into the change area, hides the inventory and enables
 * the deck tiles, whose RemoveCard listeners DeckGenerator added.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardStatus : MonoBehaviour {

	public int id;
	public int cost;
	public int attack; 
	public int defence;
	public int hp;
	public int bp;
	public int battleNum;
	public float x;
	public float y;

	void Start () {
		
	}

	public void CardStatusLoad () {
		transform.Find("Cost").GetComponent<Text>().text = cost.ToString();
		transform.Find("Attack").GetComponent<Text>().text = attack.ToString();
		transform.Find("Defence").GetComponent<Text>().text = defence.ToString();
		transform.Find("HP").GetComponent<Text>().text = hp.ToString();
		transform.Find("BP").GetComponent<Text>().text = bp.ToString();
		Transform targetObj = transform.Find("CardSprite");
		// The sprite path is the card ID, so id 7 loads Enemy/7; the size comes from the monster
		// row with the same ID.
		targetObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("Enemy/"+id.ToString());
		targetObj.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
	}
	
	public void Test(){
		DeckGenerator dg =  GameObject.Find("DeckGenerator").GetComponent<DeckGenerator>();
		SoundManager sm = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		sm.Select();
		dg.deckArea.transform.parent.parent.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;
		dg.changeArea.SetActive(true);
		dg.inventoryLabel.gameObject.SetActive(false);
		dg.inventoryArea.gameObject.SetActive(false);
		GameObject chCard = Instantiate(this.gameObject);
		chCard.transform.SetParent(dg.changeArea.transform.Find("ChangeCardWrap"), false);
		chCard.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 75);
		chCard.transform.Find("ChangeButton").gameObject.SetActive(false);
		// A swap must keep total cost within maxCost. With a total of 20, a max of 25 and this
		// card at cost 8, a deck card costing 2 gives 26 and is greyed out, while one costing 4
		// gives 24 and stays usable.
		foreach(Transform temp in dg.deckArea.transform){
			if (dg.totalCost + cost - temp.GetComponent<CardStatus>().cost <= dg.maxCost) {
				temp.GetComponent<Button>().enabled = true;
				continue;
			}
			temp.GetComponent<Button>().enabled = true;
			temp.GetComponent<Button>().interactable = false;
		}

	}

}
