/*
 * Two save tests. One changes coins, packs, cards, experience and language for a returning player,
 * then pauses, which must write the save so that a restart restores it all; spending more and
 * quitting must save the same way. The other overwrites or deletes the save file and expects a new
 * game with the consent screen shown and a fresh file written.
 */
using System.IO;
using Xunit;

// The saved game: gameData.dat in the data folder.
public class SaveTests
{
    [Fact]
    public void PauseAndQuitSaveAndTheNextStartRestoresTheGame()
    {
        string folder = Play.NewFolder();
        GamePlayer player = Play.ReturningPlayer(folder);
        DataManager data = Play.Data;
        data.playerEconomy.DepositHC(340);
        data.cardsProgressionModule.AddPacks(data.boostersDatabase.GetBoosters(2, "booster_normal"));
        data.cardsProgressionModule.AddCards(MenuGame.Cards("card_04", "card_05", "card_05"));
        // After the restart this experience must show as level 3.
        data.playerProgressionModule.GainEXP(500);
        player.Do("tap btGoToSettings", "wait 1", "tap btLanguage", "pause");

        player = Play.Start(folder);
        data = Play.Data;
        Assert.Equal(340, data.playerEconomy.hc);
        Assert.Equal(2, data.cardsProgressionModule.ownedPacks.Count);
        Assert.Equal(2, data.cardsProgressionModule.GetCardCollectionEntryByCard(MenuGame.Cards("card_05")[0]).amount);
        // Owning cards 04 and 05 unlocks tournament 2, so its restored unlock shows that the cards
        // came back.
        Assert.True(MenuGame.Tournaments.IsTournamentUnlocked("tournament_02"));
        Assert.True(data.playerConfigModule.menuTutorialPassed && data.playerConfigModule.gameTutorialPassed);
        Assert.Equal(Language.es, data.playerConfigModule.selectedLanguage);
        Assert.Equal(3, data.playerProgressionModule.level);

        data.playerEconomy.WithdrawHC(40);
        data.cardsProgressionModule.PopPackage();
        player.Do("quit");
        Play.Start(folder);
        // 340 deposited less 40 withdrawn leaves 300, and popping one of the two packs leaves one.
        Assert.Equal(300, Play.Data.playerEconomy.hc);
        Assert.Single(Play.Data.cardsProgressionModule.ownedPacks);
        Play.NoErrors();
    }

    [Fact]
    public void AMissingOrUnreadableSaveStartsANewGameAndWritesAFreshOne()
    {
        string folder = Play.NewFolder();
        string file = Path.Combine(folder, "gameData.dat");
        Play.ReturningPlayer(folder, d => d.playerEconomy.DepositHC(500));
        byte[] garbage = { 0x4e, 0x65, 0x6f, 0x6e, 0xff, 0x00, 0x13, 0x37 };
        File.WriteAllBytes(file, garbage);

        GamePlayer player = Play.Start(folder);
        Assert.Contains("COPPA", player.Do("show"));
        Assert.Equal(0, Play.Data.playerEconomy.hc);
        Assert.NotEqual(garbage, File.ReadAllBytes(file));
        // The unreadable file is kept byte for byte beside the new one, with a .bak suffix.
        Assert.Equal(garbage, File.ReadAllBytes(file + ".bak"));

        File.Delete(file);
        Assert.Contains("COPPA", Play.Start(folder).Do("show"));
        Assert.True(File.Exists(file));
        Play.NoErrors();
    }
}
