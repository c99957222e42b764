// The start's scenes: what Unity's scene files would hold, built in code. Each scene creates the
// game's own components with their inspector values; a controller's other public fields get a
// child named after the field, capitalised.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Holds 1 to 13 once each. The normal battle deals both talons from it, and the counting panel
	/// makes one number text for each value.
	/// </summary>
	public static readonly int[] Ranks = Enumerable.Range(1, 13).ToArray();
	// Tutorial talons in draw order, so the cards match what the dialogue says at each step.
	public static readonly int[] TutorialPlayerRanks = { 4, 6, 1, 10, 8, 5, 7, 13, 9, 11, 2, 3, 12 };
	/// <summary>
	/// Like the player's talon, it holds each of 1 to 13 exactly once, so a tutorial battle uses
	/// the same cards as a normal one, only in a fixed order.
	/// </summary>
	public static readonly int[] TutorialEnemyRanks = { 10, 13, 9, 11, 2, 3, 4, 1, 7, 12, 5, 6, 8 };

	// Creates the objects that live across scenes, then loads the title.
	public static void Boot()
	{
		// Removing the handler before adding it means a second Boot, for example after Host.Reset,
		// still leaves one Build per load; otherwise each scene would be built twice.
		SceneManager.sceneLoaded -= Build;
		SceneManager.sceneLoaded += Build;
		// Host.Build runs Awake only after every object in the block exists. The singletons' Awake
		// can then find their components, and each Awake keeps its object across loads.
		Host.Build(() =>
		{
			Add<CardDatabase>("CardDatabase", null);
			Add<MonsterDatabase>("MonsterDatabase", null);
			Add<CsvReader>("CsvReader", null);
			Add<PlayerScript>("Player", null);
			SoundManager sm = Add<SoundManager>("SoundManager", null);
			// The AudioSource must be added before the block ends, because SoundManager's Awake
			// fetches it then.
			sm.gameObject.AddComponent<AudioSource>();
			foreach (FieldInfo f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			{
				// Each AudioClip field gets a clip named after the field with its first letter
				// capitalised, so betMinus gets "BetMinus", the same name as the method that plays
				// it.
				f.SetValue(sm, AudioClip.Create(char.ToUpper(f.Name[0]) + f.Name.Substring(1), 1, 1, 44100, false));
			}
			UnityEngine.Object.DontDestroyOnLoad(Add<AudioSource>("Main Camera", null));
		});
		// LoadScene only marks the scene as pending. The first Frame ends that frame and builds
		// Title, waking its objects; the second Frame runs their Start.
		SceneManager.LoadScene("Title");
		Host.Frame();
		Host.Frame();
	}

	/// <summary>
	/// This handler runs inside Host.Build for each load, so Awake waits until the whole scene
	/// exists. A name like "Dungeon3" gives floor 3 through Substring(7). "ExtraDungeon" does not
	/// start with "Dungeon", so it reaches its own branch. An unknown name logs an error and builds
	/// nothing.
	/// </summary>
	static void Build(Scene scene, LoadSceneMode mode)
	{
		string name = scene.name;
		// Cleared first, so Program only counts the new scene's hidden objects as ones to report.
		BuiltHidden.Clear();
		if (name == "Title") Title();
		else if (name == "TutorialBattle") Battle<TutorialBattleController>(TutorialPlayerRanks, TutorialEnemyRanks);
		else if (name == "Battle") Battle<BattleController>(Ranks, Ranks);
		else if (name.StartsWith("Dungeon")) Dungeon(int.Parse(name.Substring(7)));
		else if (name == "ExtraDungeon") ExtraDungeon();
		else if (name == "Deck") Deck();
		else if (name == "Zukan") Zukan();
		else if (name == "Ending") Ending();
		else Debug.LogError("Scene '" + name + "' is unknown");
	}

	static void Title()
	{
		TutorialFlag flag = Add<TutorialFlag>("TutorialFlag", null);
		flag.gameObject.AddComponent<SceneManagerScript>();
		// The child named T carries both the Text that TutorialFlag's t field points at and a
		// TextLocalizer holding the English line.
		TextLocalizer hello = Add<TextLocalizer>("T", flag.transform);
		flag.t = hello.gameObject.AddComponent<Text>();
		flag.t.text = "はじめましてだに。";
		hello.englishText = "Nice to meet you.";
	}

	/// <summary>
	/// One builder serves both battle controllers. Set skips fields the controller type lacks, and
	/// Get is only used on fields the chosen branch needs.
	/// </summary>
	static void Battle<T>(int[] playerRanks, int[] enemyRanks) where T : MonoBehaviour
	{
		bool tutorial = typeof(T) == typeof(TutorialBattleController);
		Type trigger = tutorial ? typeof(TBCTrigger) : typeof(BCTrigger);
		T bc = Add<T>(typeof(T).Name, null);
		Transform root = bc.transform;
		// ToList gives the controller its own list, so anything the battle removes from it leaves
		// Ranks and the tutorial arrays untouched.
		Set(bc, "playerNumberList", playerRanks.ToList());
		Set(bc, "enemyNumberList", enemyRanks.ToList());
		Set(bc, "animCon", new RuntimeAnimatorController());
		Set(bc, "cardObj", CardPrefab());
		// Prefab marks the icon as an asset, so it is not on screen; only its copies are.
		Set(bc, "betObj", Host.Prefab(new GameObject("BetIcon")));
		Set(bc, "attackObj", Effect("AttackEffect"));
		Set(bc, "attackObj2", Effect("AttackEffect2"));
		// Also parents the new transform to root and still returns it, so it fits in one Set call.
		Set(bc, "enemyHandArea", new GameObject("EnemyHand").transform.Also(t => t.SetParent(root)));

		GameObject total = Hidden("TotalPanel", root);
		total.AddComponent<Animator>();
		total.AddComponent(trigger);
		Set(bc, "totalPanel", total.transform);
		// Each named field gets a child named after it under TotalPanel, for example playerNumText
		// becomes PlayerNumText, carrying the field's component type.
		Fill(bc, total.transform, "playerNumText", "playerAttackText", "playerDefenceText", "enemyNumText", "enemyAttackText", "enemyDefenceText");

		GameObject bet = Hidden("BetArea", root);
		bet.AddComponent<Animator>();
		Set(bc, "betArea", bet);
		Fill(bc, bet.transform, "betPlusButton", "betMinusButton", "dealButton", "betIconArea");
		Listen((Button)Get(bc, "betPlusButton"), bc, "BetPlus");
		Listen((Button)Get(bc, "betMinusButton"), bc, "BetMinus");
		// In the normal battle, the deal button is made here under BetArea rather than read from a
		// field.
		Listen(tutorial ? (Button)Get(bc, "dealButton") : Add<Button>("DealButton", bet.transform), bc, "FirstDraw");

		Button hit = Add<Button>("HitButton", root);
		Button stand = Add<Button>("StandButton", root);
		hit.interactable = stand.interactable = false;
		// The argument 0 makes UnityEvent look for a Hit with one parameter; Stand is called with
		// none.
		Listen(hit, bc, "Hit", 0);
		Listen(stand, bc, "Stand");
		Set(bc, "buttons", new[] { hit, stand });

		GameObject drop = Hidden("DropPanel", root);
		Set(bc, "dropPanel", drop);
		Transform card = new GameObject("EnemyCard").transform;
		card.SetParent(drop.transform);
		Add<Image>("Image", card);
		foreach (string n in new[] { "Cost", "Attack", "Defence", "HP", "BP" }) Add<Text>(n, card);
		Add<Text>("CostPlusText", drop.transform).text = "Cost +1";
		// The drop panel's button is locked in the tutorial and can be pressed in a normal battle.
		Add<Button>("Button", drop.transform).interactable = !tutorial;

		GameObject counting = Hidden("CountingPanel", root);
		Set(bc, "countingPanel", counting);
		foreach (string side in new[] { "EnemyPanel/Numbers", "PlayerPanel/Numbers" })
		{
			Transform numbers = counting.transform;
			// The lambda runs before the assignment, so each part is parented to the one before
			// it. This gives CountingPanel/EnemyPanel/Numbers and
			// CountingPanel/PlayerPanel/Numbers.
			foreach (string part in side.Split('/')) numbers = new GameObject(part).transform.Also(t => t.SetParent(numbers));
			// Each Numbers object gets 13 texts, named and reading "1" to "13".
			foreach (int n in Ranks) Add<Text>(n.ToString(), numbers).text = n.ToString();
		}

		string[] hidden = { "resultText", "bustText", "playerShuffleText", "enemyShuffleText", "blackJackPanel", "clearPanel", "loseText", "countingSelect", "tutorialPanel" };
		Fill(bc, root, hidden);
		// Only fields the controller has are hidden. A Component field is hidden through its
		// gameObject, a GameObject field directly. These are not added to BuiltHidden.
		foreach (string n in hidden.Where(n => bc.GetType().GetField(n) != null))
		{
			object value = Get(bc, n);
			((value as Component)?.gameObject ?? (GameObject)value).SetActive(false);
		}
		((Text)Get(bc, "playerShuffleText")).gameObject.AddComponent(trigger);
		((Text)Get(bc, "enemyShuffleText")).gameObject.AddComponent(trigger);
		((GameObject)Get(bc, "clearPanel")).AddComponent(trigger);
		((Text)Get(bc, "bustText")).text = "BUST";
		((Text)Get(bc, "loseText")).text = "LOSE";
		((Text)Get(bc, "playerShuffleText")).text = ((Text)Get(bc, "enemyShuffleText")).text = "Shuffle";
		// With no names, Fill gives an object to every Component or GameObject field still null,
		// such as enemySprite, which the next line needs. It comes after the named fills so those
		// stay under their panels.
		Fill(bc, root);
		((Image)Get(bc, "enemySprite")).gameObject.AddComponent(trigger);
		if (tutorial)
		{
			TutorialBattleController tbc = bc as TutorialBattleController;
			// Only the tutorial controller has tutorialPanel; it gets the script and a T child
			// with both language lines.
			TutorialBattleText text = tbc.tutorialPanel.AddComponent<TutorialBattleText>();
			TextLocalizer hello = Add<TextLocalizer>("T", tbc.tutorialPanel.transform);
			text.t = hello.gameObject.AddComponent<Text>();
			text.t.text = "チュートリアルを始めるだに。";
			hello.englishText = "Let's start the tutorial.";
		}
	}

	static void Dungeon(int floor)
	{
		DungeonController dc = Add<DungeonController>("DungeonController", null);
		Panels(dc);
		dc.endDoor = Hidden("EndDoor", dc.transform);
		dc.jukeBox = Hidden("JukeBox", dc.transform);
		Button extra = Add<Button>("ExtraButton", dc.transform);
		// With the button component disabled, Host.Click refuses it until the game enables it.
		extra.enabled = false;
		dc.extraImage = Hidden("ExtraImage", extra.transform);
		// Stage IDs for a floor: floor 0 gives 14 to 24, floor 6 gives 80 to 90, and floor 7 gives
		// first 91 and last 91, so that floor has only the boss.
		int first = 14 + 11 * floor;
		int last = Math.Min(first + 10, 91);
		GameObject[] stages = new GameObject[last - first + 1];
		for (int id = first; id <= last; id++)
		{
			// The last ID is named BOSS and lists the two IDs before it as flags; every other
			// stage lists only the one before it.
			StageFlag stage = Add<StageFlag>(id == last ? "BOSS" : "Stage" + id, dc.transform);
			stage.stageID = id;
			stage.flagID = id == last ? new[] { id - 2, id - 1 }.ToList() : new[] { id - 1 }.ToList();
			Marker(stage.gameObject, dc, id);
			stages[id - first] = stage.gameObject;
		}
		// ClearText is ClearPanel's first child because Panels creates it first.
		dc.clearPanel.transform.GetChild(0).gameObject.AddComponent<ClearTextFlag>().enemy = stages;
	}

	static void ExtraDungeon()
	{
		ExtraDungeoonController dc = Add<ExtraDungeoonController>("ExtraDungeoonController", null);
		Panels(dc);
		// Extra stages get IDs 92 to 101. They have no StageFlag, so Marker leaves their buttons
		// pressable.
		GameObject[] stages = Enumerable.Range(92, 10).Select(id =>
		{
			ExtraStageFlag stage = Add<ExtraStageFlag>("Extra" + id, dc.transform);
			stage.stageID = id;
			Marker(stage.gameObject, dc, id);
			return stage.gameObject;
		}).ToArray();
		dc.clearPanel.transform.GetChild(0).gameObject.AddComponent<ExtraClearFlag>().enemy = stages;
	}

	// The enemy info panel and the clear panel that both floor maps have.
	static void Panels(MonoBehaviour dc)
	{
		Transform root = dc.transform;
		GameObject info = Hidden("InfoPanel", root);
		Set(dc, "infoPanel", info);
		Fill(dc, info.transform, "enemyName", "enemyHP", "enemyBP", "enemyAttack", "enemyDefence", "enemyDeckHP");
		Set(dc, "cardImage", Add<Image>("CardImage", info.transform).gameObject);
		GameObject clear = Hidden("ClearPanel", root);
		Set(dc, "clearPanel", clear);
		// ClearText must stay the first child of ClearPanel, because both floor builders reach it
		// with GetChild(0).
		Add<Text>("EnemyNameText", new GameObject("ClearText").transform.Also(t => t.SetParent(clear.transform)));
	}

	// A stage button: a tap shows the enemy's info. A main-floor one is locked until its flag
	// unlocks it.
	static void Marker(GameObject stage, MonoBehaviour dc, int id)
	{
		stage.AddComponent<Animator>();
		Button button = stage.AddComponent<Button>();
		// Only extra-floor stages, which have no StageFlag, start pressable.
		button.interactable = stage.GetComponent<StageFlag>() == null;
		// Passing id makes the tap call an Infomation method that takes one parameter.
		Listen(button, dc, "Infomation", id);
	}

	static void Deck()
	{
		DeckGenerator dg = Add<DeckGenerator>("DeckGenerator", null);
		Transform scroll = Add<ScrollRect>("DeckScroll", dg.transform).transform;
		// The chain DeckScroll/Viewport/Content/Wrap is built the same way as the counting panel,
		// and DeckArea goes under Wrap.
		foreach (string n in new[] { "Viewport", "Content", "Wrap" }) scroll = new GameObject(n).transform.Also(t => t.SetParent(scroll));
		dg.deckArea = new GameObject("DeckArea").transform.Also(t => t.SetParent(scroll));
		dg.changeArea = Hidden("ChangeArea", dg.transform);
		new GameObject("ChangeCardWrap").transform.SetParent(dg.changeArea.transform);
		dg.cardObj = CardPrefab();
		Fill(dg, dg.transform, "costText", "hpText", "bpText", "attackText", "defenceText", "inventoryArea", "inventoryLabel", "sortText");
		// The sort label starts with the Japanese text, and the TextLocalizer holds "ID" as the
		// English one.
		dg.sortText.text = "ID順";
		dg.sortText.gameObject.AddComponent<TextLocalizer>().englishText = "ID";
	}

	static void Zukan()
	{
		ZukanGenerator zg = Add<ZukanGenerator>("ZukanGenerator", null);
		zg.cardObj = CardPrefab();
		// NoCard is a prefab, so only its copies appear.
		zg.noCardObj = Host.Prefab(new GameObject("NoCard"));
		Fill(zg, zg.transform, "zukanArea", "cardNumText", "perNumText");
	}

	static void Ending()
	{
		Ending ending = Add<Ending>("Ending", null);
		ending.music = ending.gameObject.AddComponent<AudioSource>();
		ending.music.clip = AudioClip.Create("Ending", 1, 1, 44100, false);
		ending.img = Hidden("Img", ending.transform);
		ending.text = Hidden("Credits", ending.transform);
		ending.button = Hidden("Button", ending.transform);
		// With no names given, every Component or GameObject field of EndingTextChange gets a
		// child under Credits.
		Fill(ending.text.AddComponent<EndingTextChange>(), ending.text.transform);
		EndCardScript end = Add<EndCardScript>("EndCard", ending.img.transform);
		end.gameObject.AddComponent<Animator>();
		end.img = Add<Image>("CardSprite", end.transform);
		// EndCard's own Image fills card; the CardSprite child's Image fills img.
		end.card = end.gameObject.AddComponent<Image>();
	}

	// The card prefab of the battle, deck and collection screens.
	static GameObject CardPrefab()
	{
		// Each call makes a separate prefab, so the battle, deck and collection screens do not
		// share one.
		GameObject card = Host.Prefab(new GameObject("Card"));
		CardStatus status = card.AddComponent<CardStatus>();
		card.AddComponent<Button>();
		foreach (string n in new[] { "Cost", "Attack", "Defence", "HP", "BP", "CardNum" }) Add<Text>(n, card.transform);
		Add<Image>("CardSprite", card.transform);
		Button change = Add<Button>("ChangeButton", card.transform);
		change.gameObject.SetActive(false);
		// ChangeButton starts inactive and calls Test on this card's own CardStatus.
		Listen(change, status, "Test");
		return card;
	}

	static GameObject Effect(string name)
	{
		GameObject effect = Host.Prefab(new GameObject(name));
		Add<Text>("Text", effect.transform);
		return effect;
	}

	// Gives each named public field (all still empty ones if none are named) an object of its own.
	static void Fill(MonoBehaviour owner, Transform parent, params string[] names)
	{
		foreach (FieldInfo f in owner.GetType().GetFields())
		{
			// With names given, only those fields are filled; with none, only fields whose value
			// is still null.
			if (names.Length > 0 ? !names.Contains(f.Name) : f.GetValue(owner) != null) continue;
			// Only fields whose type is a Component or a GameObject can be given an object.
			if (!typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(GameObject)) continue;
			var go = new GameObject(char.ToUpper(f.Name[0]) + f.Name.Substring(1));
			go.transform.SetParent(parent);
			// A Transform field takes the new object's own transform, since every object already
			// has one; other component types get a new component added.
			f.SetValue(owner, f.FieldType == typeof(GameObject) ? go
				: f.FieldType == typeof(Transform) ? go.transform : go.AddComponent(f.FieldType));
		}
	}

	static void Listen(Button button, MonoBehaviour target, string method, object argument = null)
	{
		// A persistent call is stored by target and method name, which copies of the object keep.
		button.onClick.AddPersistentListener(target, method, argument);
	}

	static T Add<T>(string name, Transform parent) where T : Component
	{
		var go = new GameObject(name);
		// A null parent leaves the object at the root.
		go.transform.SetParent(parent);
		return (T)go.AddComponent(typeof(T));
	}

	// Objects the scene holds hidden, for the game to show: the start tells them when they appear.
	public static readonly HashSet<GameObject> BuiltHidden = new HashSet<GameObject>();

	static GameObject Hidden(string name, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		// Host.Build only wakes active objects, so anything built hidden has not run Awake when it
		// is first shown.
		go.SetActive(false);
		BuiltHidden.Add(go);
		return go;
	}

	/// <summary>
	/// It throws if the field does not exist, so it is only used on fields the current controller
	/// has.
	/// </summary>
	static object Get(object owner, string field) { return owner.GetType().GetField(field).GetValue(owner); }

	static void Set(object owner, string field, object value)
	{
		FieldInfo f = owner.GetType().GetField(field);
		// A missing field is skipped without error.
		if (f != null) f.SetValue(owner, value);
	}

	/// <summary>
	/// Runs the action on the value and returns the value, so setup can sit inside an expression.
	/// </summary>
	static T Also<T>(this T value, Action<T> action)
	{
		action(value);
		return value;
	}
}
