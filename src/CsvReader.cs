/*
 * Loads the card and monster tables from CSV text assets into the two database lists, as a
 * singleton kept across scenes. Awake finds the database objects and Start fills them, so both
 * databases must exist when this object wakes. Rows are added in file order, so a row's position
 * after the header becomes its list index, and other classes use that index as the card ID.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
 
public class CsvReader : MonoBehaviour {
 
	public static CsvReader instanceCSVR;
	
	CardDatabase cardDatabase;
	MonsterDatabase monsterDatabase;
	/// <summary>
	/// These buffers are reused for each row's fields; a row with more fields than the buffer
	/// length throws.
	/// </summary>
	string[] card = new string[8];
	string[] monster = new string[19];
 
	// Use this for initialization
	void Awake () {
		if (instanceCSVR == null) {
			instanceCSVR = this;
    		cardDatabase = GameObject.Find("CardDatabase").GetComponent<CardDatabase>();
    		monsterDatabase = GameObject.Find("MonsterDatabase").GetComponent<MonsterDatabase>();
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
		}
	}
	void Start () {
		CardDatabaseLoad();
		MonsterDatabaseLoad();
	}

	private void CardDatabaseLoad(){
		//Resourcesフォルダから読み込む
		TextAsset csv = Resources.Load("CSV/card") as TextAsset;
        StringReader reader = new StringReader(csv.text);
 
		int lineCount = 0;
 
		//1行ずつ
        while (reader.Peek () > -1) {
			lineCount++;
			string line = reader.ReadLine();
 
			//splitArea:1行をコンマで分割
            string[] splitArea = line.Split(',');
 
			//1行目は項目が書いてあるので値の取得はしない
			if (lineCount > 1) {
				//値を取得
				for (int i = 0; i < splitArea.Length; i++) {
					card[i] = splitArea[i];
				}
				// The column order matches the Card constructor: name, ID, cost, HP, BP, attack,
				// defence, English name. int.Parse throws on any non-numeric stat.
				cardDatabase.cards.Add(new Card(card[0], int.Parse(card[1]), int.Parse(card[2]), int.Parse(card[3]), int.Parse(card[4]), int.Parse(card[5]), int.Parse(card[6]), card[7] ));
			}
        }
	}

	private void MonsterDatabaseLoad(){
		//Resourcesフォルダから読み込む
		TextAsset csv = Resources.Load("CSV/monster") as TextAsset;
        StringReader reader = new StringReader(csv.text);
 
		int lineCount = 0;
 
		//1行ずつ
        while (reader.Peek () > -1) {
			lineCount++;
			string line = reader.ReadLine();
 
			//1行をコンマで分割
            string[] splitArea = line.Split(',');
 
			//1行目は項目が書いてあるので値の取得はしない
			if (lineCount > 1) {
				//値を取得
				for (int i = 0; i < splitArea.Length; i++) {
					monster[i] = splitArea[i];
				}
				// The two float columns are parsed with the invariant culture, so a value like 1.5
				// reads the same on devices whose decimal separator is a comma.
				monsterDatabase.monsters.Add(
					new Monster
					(monster[0], 
					monster[1], 
					int.Parse(monster[2]), 
					float.Parse(monster[3], CultureInfo.InvariantCulture), 
					float.Parse(monster[4], CultureInfo.InvariantCulture), 
					int.Parse(monster[5]), 
					int.Parse(monster[6]), 
					int.Parse(monster[7]), 
					int.Parse(monster[8]), 
					int.Parse(monster[9]), 
					int.Parse(monster[10]), 
					int.Parse(monster[11]), 
					int.Parse(monster[12]), 
					int.Parse(monster[13]), 
					int.Parse(monster[14]), 
					int.Parse(monster[15]), 
					int.Parse(monster[16]), 
					int.Parse(monster[17]), 
					int.Parse(monster[18])));
			}
        }
	}
}
