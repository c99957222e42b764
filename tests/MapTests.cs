/*
 * Checks the dungeon map screens: which stage buttons unlock, which show as cleared, what the info
 * panel shows, and when clears are recorded and saved. Each test sets Player and
 * SceneManagerScript.selectNumber directly, drives scenes with Run command strings, then reads
 * buttons, animator bools and printed output.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : Game
{
	/// <summary>
	/// GameObject.Find only returns active objects, so this is false for panels that exist but are
	/// hidden.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }

	static bool Anim(string name, string state) { return Find<Animator>(name).GetBool(state); }

	void Clean() { Assert.DoesNotContain(printed, l => l.StartsWith("Exception:")); }

	[Fact]
	public void J5_StageButtonsUnlockFromOwnedCardsAndClearedStagesShowAsCleared()
	{
		// Owning card N unlocks Stage N+1: card 13 in the inventory opens Stage14 and card 15 in
		// deck slot 12 opens Stage16, so both sources count.
		Player.inventory = new List<int> { 13 };
		Player.deck[12] = 15;
		Player.clearID = new List<int> { 18 };
		SceneManagerScript.selectNumber = 50;
		Run("scene Dungeon0", "click Stage15");
		Assert.True(Find<Button>("Stage14").interactable && Anim("Stage14", "FlagStay"));
		Assert.True(Find<Button>("Stage16").interactable && Anim("Stage16", "FlagStay"));
		// Stage15 stays locked because card 14 is owned by neither source, and clicking it opens
		// no info panel.
		Assert.False(Find<Button>("Stage15").interactable || Anim("Stage15", "FlagStay"));
		Assert.False(Shown("InfoPanel"));
		// A cleared stage stays clickable but plays AlreadyClear instead of FlagStay.
		Assert.True(Find<Button>("Stage18").interactable && Anim("Stage18", "AlreadyClear"));
		Assert.False(Anim("Stage18", "FlagStay") || Anim("Stage14", "AlreadyClear"));
		Clean();
	}

	[Fact]
	public void J6_InfomationShowsTheEnemyAndPicksItForBattle()
	{
		Player.inventory = new List<int> { 36 };
		SceneManagerScript.selectNumber = 50;
		Run("scene Dungeon2", "click Stage37");
		Assert.True(Shown("InfoPanel"));
		Assert.Equal(new[] { "Monster 37", "5", "2", "4", "3", "8" }, new[] { TextOf("EnemyName"), TextOf("EnemyHP"),
			TextOf("EnemyBP"), TextOf("EnemyAttack"), TextOf("EnemyDefence"), TextOf("EnemyDeckHP") });
		Assert.Equal(37, SceneManagerScript.selectNumber);
		Assert.Contains("sound: Select", printed);
		Clean();
	}

	[Fact]
	public void J6_NewClearShowsThePanelWhichRecordsSavesAndMarksTheStage()
	{
		Player.inventory = new List<int> { 13, 14 };
		SceneManagerScript.selectNumber = 14;
		Run("scene Dungeon0");
		// selectNumber 14 with card 14 owned counts as a new clear of Stage14 on arrival, recorded
		// in clearID before any animation runs.
		Assert.Equal("Card 14", TextOf("EnemyNameText"));
		Assert.Equal(new[] { 14 }, Player.clearID);
		Assert.False(Anim("Stage14", "Clear"));
		Run("ClearText FlagIn");
		Assert.True(Anim("Stage14", "Clear"));
		Assert.False(Anim("Stage15", "Clear") || Shown("ClearPanel"));
		Clean();
		// Restart without Host.Quit: the clear is still present, so it was saved as soon as it was
		// recorded.
		Start();
		Assert.Equal(new[] { 14 }, Player.clearID);
	}

	[Fact]
	public void J6_CardNinetyOneOpensTheEndDoorJukeboxAndExtraImage()
	{
		SceneManagerScript.selectNumber = 91;
		Run("scene Dungeon0");
		// Without card 91 none of the ending objects appear and the extra button is disabled.
		Assert.False(Shown("EndDoor") || Shown("JukeBox") || Shown("ExtraImage") || Find<Button>("ExtraButton").enabled);
		Player.inventory = new List<int> { 91 };
		Player.clearID = new List<int> { 91 };
		Run("scene Dungeon7");
		Assert.True(Shown("EndDoor"));
		Assert.False(Shown("JukeBox") || Shown("ExtraImage"));
		SceneManagerScript.selectNumber = 90;
		// With selectNumber 90 the door hides and the jukebox, extra image and extra button appear
		// instead.
		Run("scene Dungeon0");
		Assert.False(Shown("EndDoor"));
		Assert.True(Shown("JukeBox") && Shown("ExtraImage") && Find<Button>("ExtraButton").enabled);
		Clean();
	}

	[Fact]
	public void J7_ExtraFloorShowsInfoAndTheClearPanelOfARecordedExtraClear()
	{
		Player.extraID = new List<int> { 95 };
		// The number after the scene name selects the extra floor; 95 is already in extraID.
		Run("scene ExtraDungeon 95");
		Assert.Equal("カード95 フロア", TextOf("EnemyNameText"));
		Run("ClearText FlagIn");
		Assert.True(Anim("Extra95", "Clear"));
		Assert.False(Anim("Extra96", "Clear") || Shown("ClearPanel"));
		Run("click Extra97");
		Assert.Equal(new[] { "Monster 97", "11", "4", "9", "7", "28" }, new[] { TextOf("EnemyName"), TextOf("EnemyHP"),
			TextOf("EnemyBP"), TextOf("EnemyAttack"), TextOf("EnemyDefence"), TextOf("EnemyDeckHP") });
		Assert.Equal(97, SceneManagerScript.selectNumber);
		Assert.Equal(new[] { 95 }, Player.extraID);
		Clean();
	}

	[Fact]
	public void BossNeedsBothOfItsCardsWhereOneUnlocksAStage()
	{
		SceneManagerScript.selectNumber = 50;
		// Case by case: {22} gives inventory 22 and deck slot 12 set to 22, {23} gives 23 and 23,
		// {22, 23} gives inventory 22 and deck slot 12 set to 23; only the last owns both boss
		// cards, and Stage23 opens whenever card 22 is owned.
		foreach (int[] owned in new[] { new[] { 22 }, new[] { 23 }, new[] { 22, 23 } })
		{
			Player.inventory = new List<int> { owned[0] };
			Player.deck[12] = owned[owned.Length - 1];
			Run("scene Dungeon0");
			Assert.Equal(owned.Length == 2, Find<Button>("BOSS").interactable);
			Assert.Equal(owned.Length == 2, Anim("BOSS", "FlagStay"));
			Assert.Equal(owned[0] == 22, Find<Button>("Stage23").interactable);
		}
		Clean();
	}

	[Fact]
	public void ClearPanelShowsOnlyForANewMainClearOrARecordedExtraClear()
	{
		Player.inventory = new List<int> { 14, 96 };
		Player.clearID = new List<int> { 14 };
		Player.extraID = new List<int> { 95 };
		// 14 is already cleared and card 15 is not owned, so neither arrival shows the panel.
		foreach (int id in new[] { 14, 15 })
		{
			SceneManagerScript.selectNumber = id;
			Run("scene Dungeon0");
			Assert.False(Shown("ClearPanel"));
		}
		// 96 is owned but not in extraID, so no panel; clearID stays {14}, so stage 15 was not
		// recorded.
		Run("scene ExtraDungeon 96");
		Assert.False(Shown("ClearPanel"));
		Assert.Equal(new[] { 14 }, Player.clearID);
		Clean();
	}
}
