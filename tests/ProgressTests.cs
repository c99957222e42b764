/*
 * Checks saving and restoring of player progress, the title hint that leads into the tutorial, a
 * scripted tutorial battle, and the sound effect commands. Tests read and set Player fields and
 * SaveData directly and drive the game through Run command strings.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : Game
{
	[Fact]
	public void J2_ProgressIsSavedAndRestoredOnTheNextStart()
	{
		Player.inventory.Add(14);
		SceneManagerScript.selectNumber = 14;
		Run("scene Dungeon0");
		// The clear panel saves the clear at once; a restart without quitting keeps it.
		Start();
		Assert.Equal(new[] { 14 }, Player.clearID);
		// Card 14 added before the restart is gone, so the inventory was not saved along with the
		// clear.
		Assert.Empty(Player.inventory);

		Player.inventory.Add(14);
		Player.extraID.Add(92);
		Player.deck[0] = 13;
		Player.maxCost = 15;
		Player.maxHP = 27;
		Player.maxBP = 23;
		Player.totalAttack = 14;
		Player.totalDefence = 12;
		// Quitting saves inventory, extra clears, deck and stats, which the next Start restores.
		Host.Quit();
		Start();
		Assert.Equal(new[] { 14 }, Player.inventory);
		Assert.Equal(new[] { 92 }, Player.extraID);
		Assert.Equal(13, Player.deck[0]);
		Assert.Equal(new[] { 15, 27, 23, 14, 12 }, new[] { Player.maxCost, Player.maxHP, Player.maxBP, Player.totalAttack, Player.totalDefence });
	}

	[Fact]
	public void J3_TitleHintLeadsToTheTutorialUntilItIsCleared()
	{
		Assert.Equal("Nice to meet you.", Find<Text>("TutorialFlag/T").text);
		Run("TutorialFlag NextText");
		Assert.StartsWith("Let's go to the tutorial dungeon", Find<Text>("TutorialFlag/T").text);
		Run("TutorialFlag NextText");
		Assert.Equal("TutorialBattle", SceneManager.GetActiveScene().name);

		// Once the tutorial flag is saved as 1, the title no longer shows the hint object.
		SaveData.SetInt("tutorialFlag", 1);
		Run("scene Title");
		Assert.Null(GameObject.Find("TutorialFlag"));
	}

	[Fact]
	public void J4_TutorialPlaysToItsClearAndDropsCard13Once()
	{
		Run("scene TutorialBattle");
		TutorialBattleController tbc = Find<TutorialBattleController>("TutorialBattleController");
		// Tutorial.txt holds one command per line; blank lines and lines starting with # are
		// skipped.
		Run(File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Tutorial.txt")).Where(l => l != "" && !l.StartsWith("#")).ToArray());

		Assert.DoesNotContain(printed, p => p.StartsWith("Exception") || p.StartsWith("Error"));
		Assert.Equal(0, tbc.enemyHP);
		Assert.Equal(23, tbc.playerHP);
		Assert.True(tbc.clearPanel.activeSelf);
		Assert.True(tbc.dropPanel.transform.Find("Button").GetComponent<Button>().interactable);
		Assert.Equal(new[] { 13 }, Player.inventory);
		Assert.Equal(14, Player.maxCost);
		// Clearing the tutorial adds card 13, raises maxCost to 14 and saves the tutorial flag.
		Assert.Equal(1, SaveData.GetInt("tutorialFlag", 0));
		// A second defeat of the same enemy drops nothing more.
		Run("ClearPanel TurnEnd");
		Assert.Equal(new[] { 13 }, Player.inventory);
		Assert.Equal(14, Player.maxCost);

		Run("scene Deck");
		// The only inventory card, 13, shows cost 2 in the deck screen.
		Assert.Equal("2", GameObject.Find("InventoryArea").transform.GetChild(0).Find("Cost").GetComponent<Text>().text);
	}

	[Fact]
	public void J13_EachSoundEffectPlaysItsOwnClip()
	{
		string[] sounds = { "Attack", "Attack2", "BetMinus", "BetPlus", "BlackJack", "Bust", "Cancel", "Clear", "Dead", "Draw", "Drow", "Equip", "Lose", "Rotation", "Select", "Set", "Win" };
		// Cleared first so the printed lines must equal the sound lines exactly and in order.
		printed.Clear();
		Run(sounds.Select(s => "SoundManager " + s).ToArray());
		Assert.Equal(sounds.Select(s => "sound: " + s), printed);
	}
}
