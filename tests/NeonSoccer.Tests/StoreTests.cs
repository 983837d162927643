/*
 * Store tests buy through the store screen's confirm popup, then check the balances line, the top
 * bar, the analytics log and, after a restart, the saved state. Coin-priced items need enough
 * coins, or the not-enough-money popup appears instead. Real-money coin packs go through the
 * purchasing test store, which refuses a product until it is approved. Shop holds what these tests
 * share: an analytics lookup, the daily rewards module, a scripted path into a tournament match
 * and a long wait at one frame a second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    [Fact]
    public void BuyingABoosterWithEnoughCoinsPaysAddsThePackAndKeepsItAfterARestart()
    {
        string folder = Play.NewFolder();
        GamePlayer player = Play.ReturningPlayer(folder, data => data.playerEconomy.DepositHC(150));

        string store = player.Do("tap btGoToStore", "wait 1", "show");
        Assert.Contains("lbPriceBoostersX1: 100", store);
        Assert.Contains("lbRealPriceCoinsSmall: $0.99", store);
        string confirm = player.Do("tap btBuyBoostersX1", "wait 1", "show");
        Assert.Contains("lbProductName: 1 booster", confirm);
        Assert.Contains("lbPriceConfirm: 100", confirm);

        string bought = player.Do("tap btBuy", "wait 3", "show");
        // 150 coins less the price of 100 leaves 50, and the confirm popup closes.
        Assert.Contains("coins: 50  packs: 1", bought);
        Assert.Contains("lbHC: 50", bought);
        Assert.Contains("lbPacksQuantity: 1", bought);
        Assert.DoesNotContain("lbProductName", bought);
        Assert.True(Shop.Logged("purchase_booster", "product_id", "iapvc.boosters.x1"));

        Assert.Contains("coins: 50  packs: 1", Play.Start(folder).Do("show"));
        Play.NoErrors();
    }

    [Fact]
    public void BuyingABoosterWithTooFewCoinsShowsThePopupAndPaysNothing()
    {
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), data => data.playerEconomy.DepositHC(60));

        string popup = player.Do("tap btGoToStore", "wait 1", "tap btBuyBoostersX1", "wait 1", "tap btBuy", "wait 1", "show");
        Assert.Contains("lbNotEnoughMoney", popup);
        Assert.DoesNotContain("lbProductName", popup);
        // 60 coins is short of the price of 100, so nothing is paid and no pack is added.
        Assert.Contains("coins: 60  packs: 0", popup);

        // "Get coins" closes the popup and scrolls the store to its coins section.
        string store = player.Do("tap btGetCoins", "wait 1", "show");
        Assert.DoesNotContain("lbNotEnoughMoney", store);
        Screen_Store screen = Object.FindObjectOfType<Screen_Store>();
        // Get coins must leave the scroll content exactly at the coins section's stored position.
        Assert.Equal(screen.capsStorePosition, screen.scrollController.content.localPosition);
        Assert.Contains("coins: 60  packs: 0", store);
        Assert.False(Shop.Logged("purchase_booster", "product_id", "iapvc.boosters.x1"));
        Play.NoErrors();
    }

    [Fact]
    public void ACoinPackIsRefusedByTheStoreUnlessApprovedThenAddsItsCoinsAndDisablesAds()
    {
        string folder = Play.NewFolder();
        GamePlayer player = Play.ReturningPlayer(folder);

        string refused = player.Do("tap btGoToStore", "wait 1", "tap btBuyCoinsSmall", "wait 1", "tap btBuy", "wait 3", "show");
        Assert.DoesNotContain("lbProductName", refused);
        // A refused purchase closes the popup with no coins added and ads still enabled.
        Assert.Contains("coins: 0", refused);
        Assert.True(Play.Data.playerConfigModule.adsEnabled);

        TestStore.Approve("iaprc.coins.small");
        string bought = player.Do("tap btBuyCoinsSmall", "wait 1", "tap btBuy", "wait 4", "show");
        // Once the product is approved, the small coin pack adds 500 coins and turns ads off, and
        // both outlast a restart.
        Assert.Contains("coins: 500", bought);
        Assert.Contains("lbHC: 500", bought);
        Assert.DoesNotContain("lbStoreNoAds", bought);
        Assert.False(Play.Data.playerConfigModule.adsEnabled);
        Assert.True(Shop.Logged("purchase_coins_pack", "product_id", "iaprc.coins.small"));

        Assert.Contains("coins: 500", Play.Start(folder).Do("show"));
        Assert.False(Play.Data.playerConfigModule.adsEnabled);
        Play.NoErrors();
    }

    [Fact]
    public void BuyingNoAdsWithCoinsHidesItsZoneAndStopsInterstitials()
    {
        // adsShown is static, so it is cleared first to count only this test's ads.
        Heyzap.HeyzapAds.adsShown.Clear();
        GamePlayer player = Play.ReturningPlayer(Play.NewFolder(), data =>
        {
            data.playerEconomy.DepositHC(500);
            data.adsModule.AddTime(90);
        });

        string store = player.Do("tap btGoToStore", "wait 1", "tap btBuyNoAds", "wait 1", "tap btBuy", "wait 3", "show");
        Assert.Contains("coins: 0", store);
        Assert.DoesNotContain("lbStoreNoAds", store);
        Assert.True(Shop.Logged("purchase_no_ads", "product_id", "iapvc.noads"));

        player.Do("back", "wait 1");
        Shop.PlayTournament(player);
        // Leaving a match for the menu must log nothing and show no interstitial, so adsShown
        // stays empty.
        Assert.Equal("", player.Do("tap btPause", "wait 1", "tap btMainMenu", "wait 5"));
        Assert.Contains("MAIN_MENU", player.Do("show"));
        Assert.Empty(Heyzap.HeyzapAds.adsShown);
        Play.NoErrors();
    }
}

// What the store, daily reward and ads tests share.
public static class Shop
{
    public static bool Logged(string name, string parameter, object value)
    {
        // Compares with object.Equals, so a boxed value must match the logged value's type as well
        // as its value.
        return UnityEngine.Analytics.Analytics.events.Any(e => e.name == name && Equals(e.parameters[parameter], value));
    }

    public static DailyRewardsModule DailyRewards(DataManager data)
    {
        // Single throws unless exactly one module of that type is registered.
        return data.modules.OfType<DailyRewardsModule>().Single();
    }

    // From the main menu into the first tournament's match, started.
    public static void PlayTournament(GamePlayer player)
    {
        string log = player.Do("tap btGoToTournaments", "wait 2", "tap btTournament1", "wait 1", "tap btPlay", "wait 5", "tap introTouchZone", "wait 3");
        // Every step must log nothing, so any message from a tap or a wait fails the test.
        Assert.Equal("", log);
    }

    // A long wait at one frame a second, as a slow device runs it.
    public static void WaitLong(GamePlayer player, float seconds)
    {
        player.frameStep = 1f;
        player.Do("wait " + seconds);
        // The frame step goes back to the default, so later waits run at normal speed.
        player.frameStep = GamePlayer.DEFAULT_STEP;
    }
}
