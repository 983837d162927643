/*
 * Sends named game events with parameter dictionaries to Unity Analytics through an
 * IAnalyticsController. Init creates the controller and subscribes to in-game store purchases, so
 * a Log method called before Init would hit a null controller. Each public Log method builds a
 * fresh dictionary, some add whether the player is in the tutorial, and all of them pass through
 * the private dictionary LogEvent overload, which the controller forwards to
 * Analytics.CustomEvent.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Analytics;
using UnityEngine.Purchasing;

public class AnalyticsManager : Singleton<AnalyticsManager> 
{
    private IAnalyticsController analyticsController;

    public PlayerConfigModule playerConfig;

    public void Init()
    {
        // Init has no guard, so calling it twice adds a second purchase handler and each purchase
        // is then logged twice.
        analyticsController = new UnityAnalyticsController();
        // Nothing in this class removes the handler, so it stays subscribed for the manager's
        // lifetime.
        InGameStore.OnIAPVCPurchased += OnIAPVCPurchased;
    }

    /// <summary>
    /// One product can log both events: a product with packs and disableAds set produces
    /// purchase_booster and then purchase_no_ads.
    /// </summary>
    private void OnIAPVCPurchased(IAPVC_Product product)
    {
        if (product.reward.packs.Length > 0)
        {
            LogPurchaseBooster(product.productID);
        }
        if (product.reward.disableAds)
        {
            LogPurchaseNoAds(product.productID);
        }
    }

    public void LogTournamentCompleted(Tournament tournament)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["tournament_id"] = tournament.id;
        // The tutorial flag is read from the player config at the moment the event is logged.
        dict["is_tutorial"] = playerConfig.IsTutorial();

        LogEvent("tournament_completed", dict);
    }

    /// <summary>
    /// Despite the method name, this logs match_finished for any result, and is_match_won carries
    /// the outcome.
    /// </summary>
    public void LogMatchWon(
        string tournamentID, 
        int numMatchesWon, 
        bool isMatchWon, 
        int myTeamScore, 
        int enemyTeamScore)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["tournament_id"] = tournamentID;
        dict["num_matches_won"] = numMatchesWon;
        dict["is_match_won"] = isMatchWon;        
        dict["my_team_score"] = myTeamScore;
        dict["enemy_team_score"] = enemyTeamScore;
        dict["is_tutorial"] = playerConfig.IsTutorial();

        LogEvent("match_finished", dict);
    }

    public void LogDailyRewardClaimed(string dailyRewardID)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["daily_reward_id"] = dailyRewardID;
        dict["is_tutorial"] = playerConfig.IsTutorial();
        LogEvent("daily_reward_claimed", dict);
    }

    public void LogNavigationToAlbum()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["is_tutorial"] = playerConfig.IsTutorial();
        LogEvent("navigation_to_album", dict);
    }

    public void LogOpenBooster(string boosterID)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["booster_id"] = boosterID;
        dict["is_tutorial"] = playerConfig.IsTutorial();
        LogEvent("booster_opened", dict);
    }

    public void LogPurchaseBooster(string productID)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["product_id"] = productID;
        dict["is_tutorial"] = playerConfig.IsTutorial();
        LogEvent("purchase_booster", dict);
    }

    /// <summary>
    /// The no-ads and coin-pack purchase events carry only the product id, without the tutorial
    /// flag.
    /// </summary>
    public void LogPurchaseNoAds(string productID)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["product_id"] = productID;
        LogEvent("purchase_no_ads", dict);
    }

    public void LogCoinsPackPurchased(string productID)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["product_id"] = productID;
        LogEvent("purchase_coins_pack", dict);
    }

    /// <summary>
    /// These events send an empty dictionary, so the event name alone carries the information.
    /// </summary>
    public void LogTutorialMenuPassed()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        LogEvent("tutorial_menu_passed", dict);
    }

    public void LogTutorialGameplayPassed()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        LogEvent("tutorial_gameplay_passed", dict);
    }

    public void AppOpenedByDailyRewardNotification()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        LogEvent("app_opened_by_daily_reward_ntf", dict);
    }

    public void LogVideoReward(AdsManager.VideoRewardPlacement placement)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        // The placement enum value is boxed into the dictionary as is.
        dict["placement"] = placement;
        LogEvent("video_reward", dict);
    }

    public void LogPopUpLowGraphicsShown()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        LogEvent("popup_low_graphics_shown", dict);
    }

    public void LogAllTournamentsCompleted()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        LogEvent("all_tournaments_completed", dict);
    }

    public void LogAlbumCompleted()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        LogEvent("album_completed", dict);
    }

    /// <summary>
    /// The list and array overloads are not called from this class, because every public Log method
    /// uses the dictionary overload.
    /// </summary>
    private void LogEvent(string id, List<Parameter> parameters)
    {
        analyticsController.LogEvent(id, parameters);
    }

    private void LogEvent(string id, Parameter[] parameters)
    {
        analyticsController.LogEvent(id, parameters);
    }

    private void LogEvent(string id, Dictionary<string, object> parameters)
    {
        analyticsController.LogEvent(id, parameters);
    }
}

/// <summary>
/// A plain id/value string pair used by the list and array LogEvent overloads.
/// </summary>
public struct Parameter
{
    public string id;
    public string value;

    public Parameter(string id, string value)
    {
        this.id = id;
        this.value = value;
    }
}

/// <summary>
/// Forwards dictionary events to Analytics.CustomEvent.
/// </summary>
public class UnityAnalyticsController : IAnalyticsController
{
    public void Init()
    {
    
    }

    public void LogEvent(string id, Parameter[] parameters)
    {
    }

    public void LogEvent(string id, List<Parameter> parameters)
    {
    }

    public void LogEvent(string id, Dictionary<string, object> parameters)
    {
        Analytics.CustomEvent(id, parameters);
    }
}
