/*
 * Drives the battle scene through text commands and checks the blackjack rules and their results
 * in the shown texts, the printed sounds and the player's data. Each test loads a battle against a
 * numbered monster and puts both talons in a fixed card order through Deal and Stack. It then
 * clicks buttons, waits and runs named steps on objects one by one, and reads results through the
 * finders of the Game base. Stack clears the talons right after the scene builds them, so every
 * draw is known in advance and each asserted total can be traced as a sum. Clean runs last, so a
 * printed exception or error fails a test whose other assertions passed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : Game
{
	/// <summary>
	/// The battle's controller, found after the scene loads, so that tests can read its talons,
	/// hands, trash piles, bet icons and buttons.
	/// </summary>
	BattleController bc;

	// Loads the battle, stacks both talons in draw order (player cards of card ID p, enemy cards of
	// card ID e, the enemy's own card if e < 0), bets and deals: player, enemy (face down), player, enemy.
	void Deal(int enemy, int[] player, int[] foe, int bets = 0, int p = 0, int e = -1)
	{
		Run("scene Battle " + enemy, "EnemySprite BetTrigger");
		bc = Find<BattleController>("BattleController");
		// The talons are replaced only after the scene has built them, so the scene's own shuffle
		// has no effect on the cards drawn.
		Stack(bc.playerTalon, player, p);
		Stack(bc.enemyTalon, foe, e < 0 ? enemy : e);
		for (int i = 0; i < bets; i++) Run("click BetPlusButton");
		// The wait lets the four dealt cards land before any assertion. For example, player {10,
		// 7} and foe {10, 9} deal 10, then 10 hidden, then 7, then 9.
		Run("click DealButton", "wait 3");
	}

	static void Stack(List<BattleController.CardSet> talon, int[] ranks, int id)
	{
		// Clearing first makes the given ranks the whole talon, and an empty array leaves it
		// empty.
		talon.Clear();
		talon.AddRange(ranks.Select(r => new BattleController.CardSet(r, id)));
	}

	void Clean()
	{
		// Checks every line printed since the test began, not only the lines of the last command.
		Assert.DoesNotContain(printed, l => l.StartsWith("Exception:") || l.StartsWith("Error:"));
	}

	[Fact]
	public void J8_ARoundIsLostThenTheNextWinsAndEnemy14DropsItsCard()
	{
		// The talons built at battle start: the player's deck and monster 14's, ranks 1-13 each.
		Run("scene Battle 14");
		bc = Find<BattleController>("BattleController");
		Assert.Equal(Enumerable.Range(0, 13), bc.playerTalon.Select(c => c.cardID).OrderBy(i => i));
		Assert.Equal(Enumerable.Repeat(14, 13), bc.enemyTalon.Select(c => c.cardID));
		Assert.Equal(Scenes.Ranks, bc.playerTalon.Select(c => c.cardNum).OrderBy(n => n));
		Assert.Equal(Scenes.Ranks, bc.enemyTalon.Select(c => c.cardNum).OrderBy(n => n));
		// Round one deals the player 10 and 7 (17) against the enemy's hidden 10 and its 9 (19),
		// with a bet of 1.
		Deal(14, new[] { 10, 7, 5, 6, 10, 2 }, new[] { 10, 9, 10, 9, 2 }, 1);
		Assert.Equal("17", TextOf("PlayerNumText"));
		Run("click StandButton", "wait 3", "TotalPanel DamageOn", "wait 1");
		Assert.Contains("sound: Lose", printed);
		// The loss costs 1 HP and the 1 BP bet: HP goes from 26 to 25 and BP from 22 to 21.
		Assert.Equal("25 ⁄ 26", TextOf("PlayerHPText"));
		Assert.Equal("21 ⁄ 22", TextOf("PlayerBPText"));
		// Round two deals 5 and 6 (11) against 10 and 9, and the hit takes the next 10 for 21.
		Run("TotalPanel TurnEnd", "click BetPlusButton", "click DealButton", "wait 3", "click HitButton");
		Assert.Equal("21", TextOf("PlayerNumText"));
		Run("click StandButton", "wait 3", "TotalPanel DamageOn", "wait 1", "TotalPanel TurnEnd");
		Assert.Contains("sound: Win", printed);
		// Monster 14 drops from 1 HP to -1, and the battle ends as a clear that drops its card.
		Assert.Equal("-1 ⁄ 1", TextOf("EnemyHPText"));
		Assert.NotNull(GameObject.Find("ClearPanel"));
		Assert.Equal("2", TextOf("EnemyCard/Attack"));
		Assert.Equal(new[] { 14 }, Player.inventory);
		Assert.Equal(14, Player.maxCost);
		Assert.Equal("sound: Dead", printed.Last());
		Clean();
	}

	[Fact]
	public void SeveralAcesDropTo1OneAtATimeAndA21OfThreeCardsIsNotDoubled()
	{
		// The deal gives the player 1 and 1, counted as 11 + 1 = 12. The enemy shows 11 because
		// only its face-up ace counts. The hit adds 9: 11 + 1 + 9 = 21.
		Deal(13, new[] { 1, 1, 9 }, new[] { 1, 1, 8, 5 });
		Assert.Equal("12", TextOf("PlayerNumText"));
		Assert.Equal("11", TextOf("EnemyNumText"));
		Run("click HitButton");
		Assert.Equal("21", TextOf("PlayerNumText"));
		Run("click StandButton");
		// Standing reveals the hidden ace, 11 + 1 = 12. That is below 17, so the enemy draws 8 for
		// 20 and stops.
		Assert.Equal("12", TextOf("EnemyNumText"));
		Run("wait 4");
		Assert.Equal("20", TextOf("EnemyNumText"));
		Assert.Equal("WIN", TextOf("ResultText"));
		Run("TotalPanel DamageOn", "wait 1");
		// A 21 made of three cards gives attack 3 and no Attack2 sound, unlike the dealt blackjack
		// in the next test.
		Assert.Equal("3", TextOf("PlayerAttackText"));
		Assert.DoesNotContain("sound: Attack2", printed);
		Clean();
	}

	[Fact]
	public void AceAndKingDealtAreABlackjackThatDoublesAttack()
	{
		// The deal gives the player 1 and 13, which make 21 at once without a hit. The enemy holds
		// a hidden 10 and a 9.
		Deal(13, new[] { 1, 13, 2 }, new[] { 10, 9, 2 }, 1);
		Assert.Equal("21", TextOf("PlayerNumText"));
		Assert.NotNull(GameObject.Find("BlackJackPanel"));
		Assert.Contains("sound: BlackJack", printed);
		Assert.False(bc.buttons[0].interactable);
		Run("TotalPanel DamageOn", "wait 2");
		Assert.Equal("6", TextOf("PlayerAttackText"));
		// Attack 6 leaves monster 13 at 7 of its 12 HP.
		Assert.Equal("7 ⁄ 12", TextOf("EnemyHPText"));
		Assert.Contains("sound: Attack2", printed);
		Clean();
	}

	[Fact]
	public void PlayerOver21BustsLosesTheBetAndAttackAndDefence()
	{
		// The player's 10 and 6 (16) hit a 10 for 26. The bet of 2 was already taken from BP, 22
		// to 20.
		Deal(14, new[] { 10, 6, 10, 2 }, new[] { 10, 9, 2 }, 2);
		Run("click HitButton");
		Assert.Equal("BUST", TextOf("BustText"));
		Assert.Contains("sound: Bust", printed);
		Assert.Equal(0, bc.betIconArea.childCount);
		// The bust zeroes attack and defence and shows the enemy's full 10 + 9 = 19 at once.
		Assert.Equal(new[] { "0", "0", "19" }, new[] { TextOf("PlayerAttackText"), TextOf("PlayerDefenceText"), TextOf("EnemyNumText") });
		Assert.False(bc.buttons[1].interactable);
		Run("TotalPanel DamageOn", "wait 1");
		Assert.Equal("22 ⁄ 26", TextOf("PlayerHPText"));
		Assert.Equal("20 ⁄ 22", TextOf("PlayerBPText"));
		Clean();
	}

	[Theory]
	[InlineData(10, 7, 2, "17", "WIN")]
	[InlineData(2, 3, 4, "17", "WIN")]
	[InlineData(10, 2, 4, "24", "BUST")]
	public void TheEnemyDrawsBelow17AndStandsOn17OrMore(int hidden, int face, int cards, string total, string result)
	{
		// The player stands on 10 + 8 = 18. With hidden 10 and face 7 the enemy has 17 and stands
		// with 2 cards. With 2 + 3 = 5 it draws 4 for 9, then 8 for 17, and stands with 4 cards.
		// With 10 + 2 = 12 it draws 4 for 16, then 8 for 24, and busts with 4 cards.
		Deal(13, new[] { 10, 8, 2 }, new[] { hidden, face, 4, 8, 10, 10 });
		Run("click StandButton", "wait 5");
		Assert.Equal(cards, bc.enemyHand.Count);
		Assert.Equal(total, TextOf("EnemyNumText"));
		Assert.Equal(result, TextOf(result == "BUST" ? "BustText" : "ResultText"));
		Clean();
	}

	[Fact]
	public void ADrawReturnsTheBetThenAnEmptyTalonIsRefilledFromTheTrash()
	{
		// Both sides are dealt 10 and 7 for 17 each, a draw. The bet of 2 comes back at DamageOn,
		// so BP goes from 20 back to 22.
		Deal(14, new[] { 10, 7, 9, 8 }, new[] { 10, 7, 10, 9 }, 2);
		Run("click StandButton", "wait 3");
		Assert.Equal("DRAW", TextOf("ResultText"));
		Assert.Equal("20 ⁄ 22", TextOf("PlayerBPText"));
		Run("TotalPanel DamageOn");
		Assert.Contains("sound: Drow", printed);
		Assert.Equal("22 ⁄ 22", TextOf("PlayerBPText"));
		Assert.Equal(0, bc.betIconArea.childCount);
		// The second deal takes the last cards of each talon (9 and 8, then 10 and 9), leaving
		// both talons empty.
		Run("click DealButton", "wait 4");
		Assert.Empty(bc.playerTalon);
		Assert.Empty(bc.enemyTalon);
		// The refill brings back only the first round's discarded 10 and 7, because the second
		// round's cards are still in hand.
		Run("PlayerShuffleText Refill", "EnemyShuffleText Refill");
		Assert.Equal(new[] { 7, 10 }, bc.playerTalon.Select(c => c.cardNum).OrderBy(n => n));
		Assert.Equal(new[] { 7, 10 }, bc.enemyTalon.Select(c => c.cardNum).OrderBy(n => n));
		Assert.Empty(bc.playerTrash);
		Assert.Empty(bc.enemyTrash);
		// buttons[0] stays locked until ShuffleEnd runs.
		Assert.False(bc.buttons[0].interactable);
		Run("PlayerShuffleText ShuffleEnd");
		Assert.True(bc.buttons[0].interactable);
		Clean();
	}

	[Theory]
	[InlineData(9, 8, "EnemyHPText", "11 ⁄ 12")]
	[InlineData(8, 9, "PlayerHPText", "25 ⁄ 26")]
	public void DamageIsNeverBelow1(int player, int enemy, string hp, string left)
	{
		// Attack 2 against defence 2 on either side.
		Deal(13, new[] { 10, player, 2 }, new[] { 10, enemy, 2 }, 0, 0, 0);
		// The player's 10 + 9 = 19 beats 18 in the first case and loses to 19 in the second.
		// Either way exactly 1 HP is lost.
		Run("click StandButton", "wait 3", "TotalPanel DamageOn", "wait 1");
		Assert.Equal(left, TextOf(hp));
		Clean();
	}

	[Theory]
	[InlineData(22, 2)]
	[InlineData(80, 5)]
	public void TheBetIsAtMost5AndATenthOfMaxBP(int maxBP, int cap)
	{
		// Six presses try to go past the cap. A tenth of 22 gives 2, while 80 gives 8, which is
		// held at 5.
		Player.maxBP = maxBP;
		Run("scene Battle 14", "EnemySprite BetTrigger");
		for (int i = 0; i < 6; i++) Run("click BetPlusButton");
		Assert.Equal(cap, Find<BattleController>("BattleController").betIconArea.childCount);
		Assert.Equal((maxBP - cap) + " ⁄ " + maxBP, TextOf("PlayerBPText"));
		Assert.False(Find<Button>("BetPlusButton").interactable);
		// Each minus press hands back one BP. After as many presses as the cap, the bet is empty
		// and the minus button locks.
		Run("click BetMinusButton");
		Assert.Equal((maxBP - cap + 1) + " ⁄ " + maxBP, TextOf("PlayerBPText"));
		for (int i = 1; i < cap; i++) Run("click BetMinusButton");
		Assert.Equal(0, Find<BattleController>("BattleController").betIconArea.childCount);
		Assert.False(Find<Button>("BetMinusButton").interactable);
		Clean();
	}

	[Theory]
	[InlineData(13, false)]
	[InlineData(95, true)]
	public void HPBelow1OnTurnEndLosesAndAnExtraFloorResetsItsProgress(int enemy, bool reset)
	{
		// With maxHP at 1, losing 18 to 19 is fatal. Two extra-floor IDs are preset so that a
		// reset can be seen.
		Player.maxHP = 1;
		Player.extraID.AddRange(new[] { 92, 93 });
		Deal(enemy, new[] { 10, 8, 2 }, new[] { 10, 9, 2 }, 0, 0, 0);
		Run("click StandButton", "wait 3", "TotalPanel DamageOn", "wait 1", "TotalPanel TurnEnd");
		Assert.Equal("LOSE", TextOf("LoseText"));
		Assert.Null(GameObject.Find("PlayerHandArea"));
		Assert.Equal("sound: Dead", printed.Last());
		// Only the fight with monster 95 clears extraID; the fight with 13 keeps both entries.
		Assert.Equal(reset ? 0 : 2, Player.extraID.Count);
		Clean();
	}

	[Theory]
	[InlineData(14, true, 0)]
	[InlineData(95, false, 2)]
	[InlineData(95, true, 1)]
	public void OnlyAFirstWinDropsTheCardAndExtraFloorsAddCostEachClear(int enemy, bool owned, int costUp)
	{
		if (owned) Player.inventory.Add(enemy);
		int cost = Player.maxCost;
		// Player cards get ID 101 and enemy cards ID 0. The dealt 1 and 13 make a blackjack
		// against the enemy's 19.
		Deal(enemy, new[] { 1, 13, 2 }, new[] { 10, 9, 2 }, 0, 101, 0);
		Run("TotalPanel DamageOn", "wait 3", "TotalPanel TurnEnd");
		Assert.NotNull(GameObject.Find("ClearPanel"));
		// maxCost rises by 0 for monster 14, by 2 for a first clear of 95 and by 1 for a repeat
		// clear of 95.
		Assert.Equal(cost + costUp, Player.maxCost);
		// An already owned card is not added to the inventory a second time.
		Assert.Equal(new[] { enemy }, Player.inventory);
		Assert.Equal(!owned, GameObject.Find("EnemyCard") != null);
		Assert.Null(GameObject.Find("CostPlusText"));
		Assert.Equal(enemy > 91, Player.extraID.Contains(enemy));
		Clean();
	}

	// The hidden card's rank (not its blackjack value, ace 11) stays lit as unknown.
	[Fact]
	public void CountingShowsTheHiddenCardsRankAsUnknown()
	{
		// The enemy is dealt a hidden 1 and a face-up 5, and its talon holds no 11. After
		// counting, 1 (hidden) and 2 (still in the talon) show white, while 5 (seen) and 11 (none
		// left) show dark red.
		Deal(13, new[] { 10, 8, 2 }, new[] { 1, 5, 2, 3, 4, 6, 7, 8, 9, 10, 12, 13 });
		Run("BattleController CountingSelect", "BattleController Counting");
		foreach (string n in new[] { "1", "2" })
		{
			Color c = Find<Text>("EnemyPanel/Numbers/" + n).color;
			Assert.True(c.r >= 1 && c.g >= 1 && c.b >= 1, n + " should be white");
		}
		foreach (string n in new[] { "11", "5" })
		{
			Color c = Find<Text>("EnemyPanel/Numbers/" + n).color;
			Assert.Equal((122 / 255f, 0f, 0f), (c.r, c.g, c.b));
		}
		Clean();
	}
}
