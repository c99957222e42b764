/*
 * Builds a card collection grid at Start. For each database card it places a filled card when the
 * player holds that ID in inventory or deck, and a blank placeholder otherwise. It then shows the
 * owned count and the completion percentage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZukanGenerator : MonoBehaviour
{
    private PlayerScript player;
    private CardDatabase cardDatabase;
    private MonsterDatabase monsterDatabase;
    public Transform zukanArea;
    public GameObject cardObj;
    public GameObject noCardObj;
    int syoji = 0;
    public Text cardNumText;
    public Text perNumText;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player").GetComponent<PlayerScript>();
        cardDatabase = GameObject.Find("CardDatabase").GetComponent<CardDatabase>();
        monsterDatabase = GameObject.Find("MonsterDatabase").GetComponent<MonsterDatabase>();
        ZukanGenerate();
    }

    private void ZukanGenerate()//カード図鑑生成
    {
        for (int i = 0; i < cardDatabase.cards.Count; i++)
        {
            int id = cardDatabase.cards[i].cardID;
            GameObject obj;

            // A card found in both the inventory and the deck is still counted once, because each
            // database entry is checked only once.
            if (player.inventory.Exists(x => x == id) ||
                player.deck.Exists(x => x == id))//所持カード内にidがある場合
            {
                obj = Instantiate(cardObj);//カード生成
                CardStatus value = obj.GetComponent<CardStatus>();
                value.id = id;
                // Stats are read with cards[id] and monsters[id], not cards[i], so each cardID
                // must equal its position in both lists.
                value.cost = cardDatabase.cards[id].cardCost;
                value.attack = cardDatabase.cards[id].cardAttack;
                value.defence = cardDatabase.cards[id].cardDefence;
                value.hp = cardDatabase.cards[id].cardHP;//parameterをコピー
                value.bp = cardDatabase.cards[id].cardBP;
                value.x = monsterDatabase.monsters[id].x;//黒点座標変更
                value.y = monsterDatabase.monsters[id].y;

                syoji++;//所持カード数をインクリメント

                value.CardStatusLoad();//子要素ステータス変更
            }
            else//持っていないカードはシルエット
            {
                obj = Instantiate(noCardObj);//黒塗りカード生成
            }
            // Passing false keeps the prefab's local layout under the grid instead of its world
            // placement.
            obj.transform.SetParent(zukanArea, false);//親子関係
            obj.transform.localScale = Vector3.one;//元に戻す
        }
        cardNumText.text = syoji.ToString() + " / " + cardDatabase.cards.Count.ToString();//カード図鑑欄更新
        float card_max_num = cardDatabase.cards.Count;
        // Dividing the int by a float gives a float result, so owning 3 of 12 cards gives 25,
        // shown as "25 %"; F0 rounds to a whole number.
        float perNum = syoji / card_max_num * 100;
        perNumText.text = perNum.ToString("F0") + " %";
    }
}
