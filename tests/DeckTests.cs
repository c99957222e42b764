/*
 * Drives the Deck and Zukan scenes through text commands and checks that deck editing keeps the
 * player's data and the shown totals in step. Each test presets the player's deck, inventory or
 * cost limit, loads a scene and clicks cards by area and child index. It then compares the
 * player's lists with what the areas show. A swap goes in three steps: pick an inventory card,
 * press ChangeButton, then pick a deck slot. The change area is asserted to appear only after
 * ChangeButton.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeckTests : Game
{
	/// <summary>
	/// This throws when the named object is absent or inactive, because GameObject.Find returns
	/// null then.
	/// </summary>
	static Transform Area(string name) { return GameObject.Find(name).transform; }

	/// <summary>
	/// The order is cost, HP, BP, attack and defence, the same order as the arrays the tests
	/// compare against.
	/// </summary>
	static string[] Totals() { return new[] { "CostText", "HpText", "BpText", "AttackText", "DefenceText" }.Select(TextOf).ToArray(); }

	void Clean() { Assert.DoesNotContain(printed, l => l.StartsWith("Exception:")); }

	[Fact]
	public void J9_ChosenInventoryCardSwapsIntoTheDeckAndTheTotalsBecomeThePlayersStats()
	{
		Player.maxCost = 14;
		Player.inventory = new List<int> { 14, 13 };
		Run("scene Deck");
		Assert.Equal(13, Area("DeckArea").childCount);
		// Loading the scene sorts the inventory in ascending order, so {14, 13} becomes {13, 14}.
		Assert.Equal(new[] { 13, 14 }, Player.inventory);
		Assert.Equal("2", Area("InventoryArea").GetChild(0).Find("Cost").GetComponent<Text>().text);
		Assert.Equal(new[] { "13 / 14", "26", "22", "13", "13" }, Totals());
		Run("click InventoryArea 0", "click ChangeButton");
		Assert.True(GameObject.Find("ChangeArea") != null && GameObject.Find("InventoryArea") == null);
		int removed = Area("DeckArea").GetChild(12).GetComponent<CardStatus>().id;
		// Expected BP: the removed card's BP comes off the 22 and card 13 adds its 2.
		int bp = 22 - Find<CardDatabase>("CardDatabase").cards[removed].cardBP + 2;
		Run("click DeckArea 12");
		Assert.Contains(13, Player.deck);
		Assert.DoesNotContain(removed, Player.deck);
		Assert.Equal(13, Player.deck.Count);
		Assert.Equal(new[] { removed, 14 }.OrderBy(i => i), Player.inventory);
		// Cost goes from 13 to 14, so the removed card costs 1 less than card 13's 2. HP goes from
		// 26 to 27, while attack and defence stay at 13.
		Assert.Equal(new[] { "14 / 14", "27", bp.ToString(), "13", "13" }, Totals());
		Assert.Equal(new[] { 27, bp, 13, 13 }, new[] { Player.maxHP, Player.maxBP, Player.totalAttack, Player.totalDefence });
		Assert.Null(GameObject.Find("ChangeArea"));
		Assert.Equal(2, Area("InventoryArea").childCount);
		Assert.Contains("sound: Equip", printed);
		Clean();
	}

	[Fact]
	public void SwapMovesOneCopyEachWayWhenTheDeckAndInventoryHoldCopies()
	{
		// The deck holds two copies of card 0 and the inventory two of card 13. The slot of a 0 is
		// looked up by its CardStatus rather than assumed from its position.
		Player.deck = Enumerable.Range(0, 12).Append(0).ToList();
		Player.maxCost = 14;
		Player.inventory = new List<int> { 13, 13 };
		Run("scene Deck", "click InventoryArea 0", "click ChangeButton");
		Transform deck = Area("DeckArea");
		int zero = Enumerable.Range(0, 13).First(i => deck.GetChild(i).GetComponent<CardStatus>().id == 0);
		Run("click DeckArea " + zero);
		// Exactly one copy moves each way: one 0 leaves the deck and one 13 enters it.
		Assert.Equal(Enumerable.Range(0, 12).Append(13), Player.deck);
		Assert.Equal(new[] { 0, 13 }, Player.inventory);
		Clean();
	}

	[Fact]
	public void SwapOverTheCostLimitIsLockedAndChangesNothing()
	{
		Player.deck = Enumerable.Range(0, 12).Append(14).ToList();
		Player.maxCost = 15;
		Player.inventory = new List<int> { 29 };
		Run("scene Deck", "click InventoryArea 0", "click ChangeButton");
		Transform deck = Area("DeckArea");
		// Cost stays at 14 of 15. With card 29 picked, only slot 12 stays clickable and the other
		// twelve slots are locked.
		Assert.True(deck.GetChild(12).GetComponent<Button>().interactable);
		Assert.All(Enumerable.Range(0, 12), i => Assert.False(deck.GetChild(i).GetComponent<Button>().interactable));
		// A click on a locked slot changes nothing: the deck, the inventory, the cost text and the
		// open change area all stay as they were.
		Run("click DeckArea 0");
		Assert.Equal(Enumerable.Range(0, 12).Append(14), Player.deck.OrderBy(i => i));
		Assert.Equal(new[] { 29 }, Player.inventory);
		Assert.Equal("14 / 15", TextOf("CostText"));
		Assert.NotNull(GameObject.Find("ChangeArea"));
		Assert.DoesNotContain("sound: Equip", printed);
		Clean();
	}

	[Fact]
	public void SortChangeCyclesThroughEachModeAndOrdersTheInventory()
	{
		Player.inventory = new List<int> { 29, 13, 20, 14, 16, 25 };
		Run("scene Deck");
		string[] labels = { "Cost", "Attack", "Defence", "HP", "BP", "ID" };
		foreach (string label in labels)
		{
			// Each call moves to the next mode, and the first call gives Cost. The shown order
			// always matches Player.inventory.
			Run("DeckGenerator SortChange");
			Assert.Equal(label, TextOf("SortText"));
			Transform area = Area("InventoryArea");
			List<CardStatus> shown = Enumerable.Range(0, area.childCount).Select(i => area.GetChild(i).GetComponent<CardStatus>()).ToList();
			Assert.Equal(Player.inventory, shown.Select(c => c.id));
			if (label == "ID")
			{
				Assert.Equal(new[] { 13, 14, 16, 20, 25, 29 }, Player.inventory);
				continue;
			}
			List<int> keys = shown.Select(c => int.Parse(c.transform.Find(label).GetComponent<Text>().text)).ToList();
			// The numeric modes sort by the shown value, highest first; the ID mode sorts in
			// ascending order, as checked above.
			Assert.Equal(keys.OrderByDescending(k => k), keys);
		}
		Clean();
	}

	[Fact]
	public void J10_CollectionShowsOwnedCardsAndSilhouettesWithCountAndPercent()
	{
		// Cards 0 to 12 of the starting deck plus owned 13 and 50 make 15 owned of 102. 15 / 102
		// is about 14.7, which shows as 15 %.
		Player.inventory = new List<int> { 50, 13 };
		Run("scene Zukan");
		Transform area = Area("ZukanArea");
		Assert.Equal(Enumerable.Range(0, 102).Select(i => i <= 13 || i == 50 ? "Card(Clone)" : "NoCard(Clone)"),
			Enumerable.Range(0, area.childCount).Select(i => area.GetChild(i).name));
		// An owned slot shows that card's data, here an attack of 5 for card 50, and carries its
		// ID.
		Assert.Equal("5", area.GetChild(50).Find("Attack").GetComponent<Text>().text);
		Assert.Equal(50, area.GetChild(50).GetComponent<CardStatus>().id);
		Assert.Equal("15 / 102", TextOf("CardNumText"));
		Assert.Equal("15 %", TextOf("PerNumText"));
		Clean();
	}
}
