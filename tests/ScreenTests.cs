/*
 * Checks the ending sequence timing and paging, and that screen text follows the system language
 * read from LC_ALL. Tests advance time with wait commands and call animation-event methods by name
 * through Run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : Game
{
	[Fact]
	public void J11_EndingStartsMusicAndCreditsThenPagesAndTheCardParadeFades()
	{
		Run("scene Ending", "wait 0.9");
		Assert.DoesNotContain("music: Ending", printed);
		Assert.Null(GameObject.Find("Credits"));
		// Music and credits start between 0.9 and 1.1 seconds after the scene loads.
		Run("wait 0.2");
		Assert.Contains("music: Ending", printed);
		Assert.True(GameObject.Find("Img") != null && GameObject.Find("Button") != null);
		Run("Credits ChangeText");
		Assert.Equal(new[] { "Character Sprite", "Etolier" }, new[] { TextOf("Label"), TextOf("SiteName") });
		// Ten more calls reach the last page, and one call past it removes the credits.
		for (int i = 2; i <= 11; i++) Run("Credits ChangeText");
		Assert.Equal("See you again next app!", TextOf("SiteName"));
		Run("Credits ChangeText");
		Assert.Null(GameObject.Find("Credits"));
		for (int i = 0; i < 102; i++) Run("EndCard ChangeSprite");
		Animator end = Find<Animator>("EndCard");
		Assert.False(end.GetBool("End"));
		// The End flag is set on the 103rd sprite change, after which the card fades: partly faded
		// at once, fully transparent within 5 seconds.
		Run("EndCard ChangeSprite");
		Assert.True(end.GetBool("End"));
		Image card = Find<Image>("EndCard");
		Assert.InRange(card.color.a, 0.5f, 0.99f);
		Run("wait 5");
		Assert.True(card.color.a <= 0);
		Assert.DoesNotContain(printed, l => l.StartsWith("Exception:"));
	}

	[Fact]
	public void J12_JapaneseSystemShowsJapaneseTextWhereEnglishShowsEnglish()
	{
		Assert.Equal("Nice to meet you.", TextOf("T"));
		try
		{
			Environment.SetEnvironmentVariable("LC_ALL", "ja_JP.UTF-8");
			Run("scene Title");
			Assert.Equal("はじめましてだに。", TextOf("T"));
			Run("TutorialFlag NextText");
			Assert.StartsWith("まずは", TextOf("T"));
			Player.inventory = new List<int> { 36 };
			SceneManagerScript.selectNumber = 36;
			Run("scene Dungeon2", "click Stage37");
			Assert.Equal("カード36", TextOf("EnemyNameText"));
			Assert.Equal("モンスター37", TextOf("EnemyName"));
			Run("scene Deck", "DeckGenerator SortChange");
			Assert.Equal("コスト順", TextOf("SortText"));
			Run("scene Battle 14");
			Assert.Equal("モンスター14", TextOf("EnemyName"));
			// A language other than Japanese falls back to English.
			Environment.SetEnvironmentVariable("LC_ALL", "fr_FR.UTF-8");
			Run("scene Title");
			Assert.Equal("Nice to meet you.", TextOf("T"));
		}
		finally
		{
			// Restored in finally so later tests still see English text even if an assertion
			// fails.
			Environment.SetEnvironmentVariable("LC_ALL", "en_US.UTF-8");
		}
		Assert.DoesNotContain(printed, l => l.StartsWith("Exception:"));
	}
}
