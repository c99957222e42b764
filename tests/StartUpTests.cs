/*
 * Checks that the card and monster databases are filled from the shipped CSV files at start and
 * kept when another scene loads.
 */
using System.Linq;
using Xunit;

public class StartUpTests : Game
{
	[Fact]
	public void J1_CsvReaderFillsBothDatabasesFromTheShippedFiles()
	{
		CardDatabase cards = Find<CardDatabase>("CardDatabase");
		MonsterDatabase monsters = Find<MonsterDatabase>("MonsterDatabase");
		Assert.Equal(102, cards.cards.Count);
		Assert.Equal(102, monsters.monsters.Count);
		Card card = cards.cards[91];
		Assert.Equal(new object[] { "カード91", 91, 7, 11, 4, 8, 6, "Card 91" },
			new object[] { card.cardName, card.cardID, card.cardCost, card.cardHP, card.cardBP, card.cardAttack, card.cardDefence, card.eCardName });
		Monster monster = monsters.monsters[13];
		Assert.Equal(new object[] { "モンスター13", "Monster 13", 12, 100f, 100f }, new object[] { monster.monsterName, monster.englishMonsterName, monster.monsterHP, monster.x, monster.y });
		Assert.Equal(Enumerable.Repeat(13, 14), monster.deck);
		// Each card's list index equals its cardID, so cards[i] can serve as a lookup by ID.
		Assert.True(Enumerable.Range(0, 102).All(i => cards.cards[i].cardID == i));

		Run("scene Title");
		// Loading Title keeps the same CardDatabase instance and does not add its entries twice.
		Assert.Same(cards, Find<CardDatabase>("CardDatabase"));
		Assert.Equal(102, Find<CardDatabase>("CardDatabase").cards.Count);
	}
}
