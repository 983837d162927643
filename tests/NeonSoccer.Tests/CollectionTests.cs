using System.Collections.Generic;
using System.Linq;
using Xunit;

// Opening packs (drag, flip, video card) and the album.
public class CollectionTests
{
    [Fact]
    public void OpeningAPackFlipsItsCardsIntoTheCollectionAndTheVideoCardAddsOneMore()
    {
        // The two packs are added before the menu loads, so the counter starts at X2 and one
        // opened pack leaves X1.
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), d => d.cardsProgressionModule.AddPacks(d.boostersDatabase.GetBoosters(2, "booster_normal")));
        Assert.Contains("lbAmountPackages: X2", player.Do("tap btGoToOpenPacks", "wait 1", "show"));

        // Dragging the top pack 300 pixels down opens it. Its cards stay face down, with no titles
        // and no Done button, until each one is tapped.
        string faceDown = player.Do("drag topPack 0 300", "wait 1", "show");
        Assert.Contains("lbAmountPackages: X1", faceDown);
        Assert.Contains("lbPacksQuantity: 1", faceDown);
        Assert.DoesNotContain("lbReverseCard0Title", faceDown);
        Assert.DoesNotContain("lbDone", faceDown);

        CardsProgressionModule cards = Play.Data.cardsProgressionModule;
        // Each flip adds one card, three in all. "back" while the cards are shown must keep the
        // opening screen.
        string flipped = player.Do("tap reverseCard0", "tap reverseCard1", "tap reverseCard2", "wait 1", "back", "show");
        Assert.Contains("lbReverseCard2Title", flipped);
        Assert.Contains("lbDone", flipped);
        Assert.Contains("screen: OPEN_BOOSTERS", flipped);
        Assert.Equal(3, cards.cardsCollection.Sum(e => e.amount));

        // Only the ads shown after this point are compared: the video card must show exactly one
        // incentivized ad and add a fourth card.
        int ads = Heyzap.HeyzapAds.adsShown.Count;
        Assert.Contains("lbReverseVideoCardTitle", player.Do("tap reverseVideoCard", "wait 1", "show"));
        Assert.Equal(4, cards.cardsCollection.Sum(e => e.amount));
        Assert.Equal(new[] { "incentivized" }, Heyzap.HeyzapAds.adsShown.Skip(ads));

        Assert.DoesNotContain("lbReverseCard0Title", player.Do("tap btDone", "wait 1", "show"));
        // The progression counts entries, not copies: two copies of one card count once out of 12.
        Assert.Contains("lbCardsProgression: " + cards.cardsCollection.Count + "/12", player.Do("back", "wait 1", "show"));
        // The owned entries can span both album pages, so both pages are shown before the titles
        // are checked.
        string album = player.Do("tap btGoToAlbum", "wait 1", "show", "tap btNextPage", "wait 1", "show");
        foreach (CardCollectionEntry entry in cards.cardsCollection)
            Assert.Contains("Title: " + entry.card.GetLocalizedTitle(), album);
        Play.NoErrors();
    }

    [Fact]
    public void APackDrawsItsRandomCardsByRarityWeightAndNeverAGoldenOne()
    {
        Play.Start(Play.NewFolder());
        Pack pack = Play.Data.boostersDatabase.GetBoosterByID("booster_normal");
        // The fixed seed keeps the draws repeatable. 4000 packs give the 12000 cards, three to a
        // pack.
        UnityEngine.Random.InitState(7);

        var drawn = Enumerable.Range(0, 4000).SelectMany(_ => pack.GenerateCards()).GroupBy(c => c.cardID).ToDictionary(g => g.Key, g => g.Count());

        // 6 common cards of weight 10 and 4 special ones of weight 4: 10/76 and 4/76 of the 12000 cards each.
        foreach (NumberedCard card in Play.Data.cardsDatabase.numberedCards)
        {
            // Integer division: a common card expects 120000 / 76 = 1578, so 1420.2 to 1735.8 is
            // allowed; a special one expects 631. A golden card's range is 0 to 0, so a single
            // golden draw fails.
            int expected = card.rarity.rarity == CardRarity.Rarity.GOLDEN ? 0 : 12000 * card.rarity.weight / 76;
            Assert.InRange(drawn.GetValueOrDefault(card.cardID), expected * 0.9, expected * 1.1);
        }
    }

    [Fact]
    public void TheAlbumShowsOwnedCardsByPageWithDetailsAndClearsNewMarksOnceViewed()
    {
        // The two copies of card_02 make one entry shown as X2. card_09 lies on the second page,
        // so its new mark clears only once that page is seen.
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), d => d.cardsProgressionModule.AddCards(MenuGame.Cards("card_02", "card_02", "card_09")));
        Assert.Contains("exNewCards", player.Do("show"));

        string first = player.Do("tap btGoToAlbum", "wait 1", "show");
        foreach (string shown in new[] { "lbEntry2Title: Rookie Spark", "lbCardsAmount2: X2", "lbEmptyNumber3: 03", "exNextPage" })
            Assert.Contains(shown, first);
        Assert.Contains("lbDetailsTitle: Rookie Spark", player.Do("tap albumEntry2", "wait 1", "show"));
        Assert.DoesNotContain("lbDetailsTitle", player.Do("back", "wait 1", "show"));

        string second = player.Do("tap btNextPage", "wait 1", "show");
        Assert.Contains("exNewCard3: New!", second);
        Assert.Contains("lbEntry3Title: Thunder Kick", second);
        Assert.DoesNotContain("exNextPage", second);
        Assert.False(Play.Data.cardsProgressionModule.AreThereUnviewedCards());
        // An empty slot shows its card number with two digits.
        Assert.Contains("lbEmptyNumber3: 03", player.Do("tap btPreviousPage", "wait 1", "show"));

        string main = player.Do("back", "wait 1", "show");
        Assert.Contains("screen: MAIN_SCREEN", main);
        Assert.DoesNotContain("exNewCards", main);

        // Ten cards, no multiple of a page's six entries: the album the menu builds after a match reaches the part-filled last page.
        Play.Data.cardsDatabase.numberedCards = Play.Data.cardsDatabase.numberedCards[..10];
        // A debug Easy match and the pause menu bring the player back, so the menu rebuilds the
        // album from the cut database.
        player.Do("tap btGoToDebug", "wait 1", "tap btTimelineEasy", "wait 5", "tap introTouchZone", "wait 3", "tap btPause", "wait 1", "tap btMainMenu", "wait 5");
        Assert.Contains("lbEntry3Title: Thunder Kick", player.Do("tap btGoToAlbum", "wait 1", "tap btNextPage", "wait 1", "show"));
        Play.NoErrors();
    }
}
