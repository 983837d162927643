/*
 * Builds the main menu under a MenuController root: the orthographic GUI camera, the top bar with
 * its pool of reward coins, the menu screens and the reward popups. It then wires the main
 * screen's buttons and one ScreenPosition per screen back into the controller. MenuParts holds the
 * context the builders share: the controller, the GUI camera and the coin burst go into its static
 * fields as they are created, and later builders read them, so BuildMainMenu's call order matters.
 * MenuParts also supplies repeated widgets such as screens, back buttons, new marks, reward rows
 * and card texts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Build index 2 (MainMenu): MenuController, the GUI camera, the top bar, the screens side by side (the camera moves
// from one to the other), the main screen with the daily reward machine, and the reward popups.
public static partial class Scenes
{
    static void BuildMainMenu()
    {
        // The chained assignment stores the controller in MenuParts.menu first, because
        // MenuParts.Screen and BuildMainScreen read the root and its screens list from there.
        MenuController menu = MenuParts.menu = Build.Add<MenuController>("MenuController");
        menu.playerEconomy = MenuParts.Economy;
        menu.playerConfig = GameParts.PlayerConfig;
        menu.cardsProgression = MenuParts.CardsProgression;
        menu.cardDatabase = MenuParts.CardsDb;
        menu.playerProgressionModule = Build.Asset<PlayerProgressionModule>("Modules/PlayerProgressionModule");
        menu.tournamentsProgressionModule = MenuParts.TournamentsProgression;

        GameObject cam = Build.Obj("GUICamera", menu.transform);
        // The camera sits ten units back on z from the screens, which lie at z 0 under the same
        // root.
        cam.transform.localPosition = new Vector3(0f, 0f, -10f);
        // The camera is also stored in MenuParts.guiCam, which the open-pack builder reads as the
        // drag camera, so it has to be set before that builder runs.
        menu.guiCam = MenuParts.guiCam = cam.AddComponent<Camera>();
        menu.guiCam.orthographic = true;
        menu.guiCamera = cam.AddComponent<GUICamera>();
        menu.guiCamera.transitionTo = cam.AddComponent<TransitionTo>();

        // The top bar goes first because it fills MenuParts.coins, which BuildRewardPopups reads
        // at the end.
        BuildTopbar(menu);
        // The main screen is built before the other screens, so it is the first one
        // MenuParts.Screen adds; with menu.screens starting empty, it sits at x 0 and gets no back
        // button.
        Screen_MainScreen main = menu.screenMainScreen = BuildMainScreen();
        BuildTournamentsScreen();
        Screen_Store store = BuildStoreScreen();
        Screen_OpenPack openPack = BuildOpenPackScreen();
        BuildAlbumScreen();
        BuildSettingsScreen();
        BuildDebugScreen();
        // The popups need the store and open-pack screens built above: they take those screens'
        // open zones, and the open-pack popup itself is built inside this call.
        BuildRewardPopups(menu, store, openPack);

        // These references point at objects the screen builders made, so they can only be set
        // after those builders return.
        menu.btGoToStore = main.btShop;
        menu.boosters = main.btOpenBoosters;
        menu.mainScreenTutorialFade = main.screenButtonFade;
        menu.storeTutorialFade = store.buyBoostersFade;
        menu.innerLoading = Build.Obj("innerLoading", menu.transform, false);
        // One ScreenPosition marker is made per screen, copying its local position and ScreenData;
        // this must run after every screen is added, or later screens get no marker.
        menu.screenPositions = menu.screens.ConvertAll(s =>
        {
            // Substring(7) cuts the "Screen_" prefix, so "Screen_Album" gives "positionAlbum".
            ScreenPosition position = Build.Add<ScreenPosition>("position" + s.name.Substring(7), menu.transform);
            position.transform.localPosition = s.transform.localPosition;
            position.screenData = s.screenData;
            return position;
        }).ToArray();
    }

    static void BuildTopbar(MenuController menu)
    {
        TopbarControllerUI topbar = menu.topbarControllerUI = Build.Add<TopbarControllerUI>("Topbar", menu.transform);
        // The bar sits 4.5 units up, the same height the coin burst's destination uses below.
        topbar.transform.localPosition = new Vector3(0f, 4.5f, 0f);
        topbar.gameObject.AddComponent<CanvasGroup>();
        topbar.fadeUI = topbar.gameObject.AddComponent<FadeUI>();
        topbar.playerProgressionModule = menu.playerProgressionModule;
        topbar.playerEconomyModule = menu.playerEconomy;
        topbar.cardsProgressionModule = menu.cardsProgression;
        topbar.menuController = menu;
        topbar.lbHC = Build.Label("lbHC", topbar.transform);
        // The packs button on the bar calls GoToOpenPacksDirectly, and its count label is a child
        // of the button.
        Button packs = Build.Button("btTopbarPacks", topbar.transform, menu.GoToOpenPacksDirectly);
        topbar.lbPacksQuantity = Build.Label("lbPacksQuantity", packs.transform);
        topbar.animatedCurrency = Build.Add<AnimatedCounterUI>("animatedCurrency", topbar.transform);
        // Each animated counter writes into the label created before it, so the labels must exist
        // first.
        topbar.animatedCurrency.lbCounter = topbar.lbHC;
        topbar.animatedBoosters = Build.Add<AnimatedCounterUI>("animatedBoosters", topbar.transform);
        topbar.animatedBoosters.lbCounter = topbar.lbPacksQuantity;

        // One coins burst for the top bar, the reward popup and the store's coin packs; 30 coins: the biggest burst.
        CoinsRewardAnimation coins = MenuParts.coins = topbar.coinsRewardAnimation = Build.Add<CoinsRewardAnimation>("coinsRewardAnimation", menu.transform);
        coins.cam = Build.Add<Camera>("coinsCam", coins.transform, false);
        coins.center = Build.Obj("center", coins.transform).transform;
        coins.dst = Build.Obj("dst", coins.transform).transform;
        // The destination is at (-2, 4.5), level with the top bar, so the coins end on the bar's
        // row.
        coins.dst.localPosition = new Vector3(-2f, 4.5f, 0f);
        // With 30 coins 0.01 s apart, the whole pool spans 0.3 s, equal to timeToDeploy.
        coins.timeBetweenCoins = 0.01f;
        coins.timeToReachDst = 0.5f;
        coins.timeToDeploy = 0.3f;
        coins.timerToStartCounter.timer = 0.6f;
        // The deploy factor (0.8 to 1.2) and the destination rotation (-30 to 30) are given as
        // min-max pairs in a Vector2.
        coins.deployFactorLimits = new Vector2(0.8f, 1.2f);
        coins.dstRotationLimits = new Vector2(-30f, 30f);
        coins.dstScale = 0.5f;
        // One spin controller is shared by all the coins, and each coin gets its own animator from
        // it.
        AnimatorController spin = new AnimatorController().State("Coin_01", 0.5f, "Coin_01");
        coins.coins = new SingleCoinReward[30];
        // Coins are named coin0 to coin29 and sit at the same index in the array.
        for (int i = 0; i < coins.coins.Length; i++)
        {
            SingleCoinReward coin = coins.coins[i] = Build.Add<SingleCoinReward>("coin" + i, coins.transform, false);
            coin.coinAnimator = Build.Animator(coin.gameObject, spin);
        }
    }

    static Screen_MainScreen BuildMainScreen()
    {
        MenuController menu = MenuParts.menu;
        // A null title key skips the title label.
        Screen_MainScreen main = MenuParts.Screen<Screen_MainScreen>("MainScreen", null);
        main.cardsProgressionModule = menu.cardsProgression;
        main.tournamentsProgressionModule = menu.tournamentsProgressionModule;
        main.playerEconomy = menu.playerEconomy;
        main.playerConfig = menu.playerConfig;
        main.lbCardsProgression = Build.Label("lbCardsProgression", main.transform);

        // The main screen's buttons, each to its screen, with their "new" marks.
        (string name, string key, UnityAction action)[] buttons =
        {
            ("btGoToTournaments", "str_menu_tournaments", menu.GoToTournaments), ("btGoToStore", "str_menu_store", menu.GoToStore),
            ("btGoToOpenPacks", "str_menu_open_boosters", menu.GoToOpenPacks), ("btGoToAlbum", "str_menu_album", menu.GoToAlbum),
            ("btGoToSettings", "str_menu_settings", menu.GoToSettings), ("btGoToDebug", null, menu.GoToDebug)
        };
        // Maps each button's name to its transform so the fields below can pick buttons by name;
        // the debug entry's null key is passed through as is.
        Dictionary<string, Transform> bt = new Dictionary<string, Transform>();
        foreach (var b in buttons)
            bt[b.name] = Build.Button(b.name, main.transform, b.action, b.key).transform;
        // The store and open-packs buttons are handed on to MenuController in BuildMainMenu as its
        // shop and boosters references.
        main.btShop = bt["btGoToStore"];
        main.btOpenBoosters = bt["btGoToOpenPacks"];
        // The debug button's GameObject goes on the controller directly, not on the screen.
        menu.btGoToDebug = bt["btGoToDebug"].gameObject;
        main.newTournamentsExclamation = MenuParts.Exclamation("exNewTournaments", bt["btGoToTournaments"]);
        main.packsToOpenExclamation = MenuParts.Exclamation("exPacksToOpen", bt["btGoToOpenPacks"]);
        main.newCardsOnAlbumExclamation = MenuParts.Exclamation("exNewCards", bt["btGoToAlbum"]);

        // The daily reward machine: tapped to claim (IPointerClickHandler); the time left or "ready".
        DailyRewardMachine machine = main.dailyRewardMachine = Build.Add<DailyRewardMachine>("dailyRewardMachine", main.transform);
        // The machine reads the same DailyRewardsModule asset that the menu tutorial prefab uses.
        machine.dailyRewardsModule = MenuParts.DailyRewards;
        machine.gameObject.AddComponent<Image>();
        main.rewardMachine = machine.transform;
        main.rewardMachineCanvas = machine.gameObject.AddComponent<Canvas>();
        machine.lbTimeLeft = Build.Label("lbTimeLeft", machine.transform);
        machine.readyToClaim = Build.Obj("readyToClaim", machine.transform, false);
        Build.LocalizedLabel("lbReadyToClaim", machine.readyToClaim.transform, "str_daily_reward_claim");
        // This panel becomes the controller's mainScreenTutorialFade in BuildMainMenu.
        main.screenButtonFade = Build.Panel("screenButtonFade", main.transform, false);
        return main;
    }

    // The rewards popup (accumulated rewards after a match, the daily reward with its x2) and the unique card popup.
    static void BuildRewardPopups(MenuController menu, Screen_Store store, Screen_OpenPack openPack)
    {
        // Both popups share one canvas parented to the menu root rather than to any screen.
        Transform popups = GameParts.Canvas("Popups", menu.transform);
        // This popup is built first because it sets openPack.flipCardZone, which the accumulated
        // rewards popup reads a few steps later as popupOpenPack.
        BuildOpenPackPopup(openPack, popups);
        PopupAccumulatedRewards rewards = menu.popupVisualAccumulatedRewards = GameParts.Popup<PopupAccumulatedRewards>("popupAccumulatedRewards", popups);
        rewards.timerBetweenRewards.timer = 0.5f;
        rewards.smallConfig.burstRadius = 1.5f;
        // The small burst uses 10 of the pool's 30 coins, with a burst radius of 1.5.
        rewards.smallConfig.numCoins = 10;
        // This is the same coin burst the top bar uses.
        rewards.coinsRewardAnimation = MenuParts.coins;
        rewards.openBoosterZone = store.openBoostersZone;
        rewards.popupOpenPack = openPack.flipCardZone;
        rewards.playerEconomyModule = menu.playerEconomy;
        rewards.cardsProgression = menu.cardsProgression;
        rewards.cardsDatabase = menu.cardDatabase;
        rewards.content = Build.Obj("content", rewards.transform, false);
        Build.LocalizedLabel("lbRewardsTitle", rewards.content.transform, "str_popup_rewards_title");
        rewards.nextRewardUI = MenuParts.NextReward("Reward", rewards.content.transform);
        rewards.spCoinsPrize = Build.Add<Image>("spCoinsPrize", rewards.content.transform);
        rewards.fade = Build.Add<Image>("fade", rewards.transform).gameObject.AddComponent<FadeUI>();
        rewards.accumulatedButtons = Build.Obj("accumulatedButtons", rewards.content.transform);
        // Two claim buttons share the name btClaim under different groups and both call Claim;
        // only the daily reward group adds the x2 claim.
        Build.Button("btClaim", rewards.accumulatedButtons.transform, rewards.Claim, "str_popup_claim");
        rewards.dailyRewardButtons = Build.Obj("dailyRewardButtons", rewards.content.transform, false);
        Build.Button("btClaim", rewards.dailyRewardButtons.transform, rewards.Claim, "str_popup_claim");
        Build.Button("btClaimX2", rewards.dailyRewardButtons.transform, rewards.ClaimX2, "str_result_x2");

        PopUp_UniqueCardAchieved unique = menu.popupUniqueCardAchieved = GameParts.Popup<PopUp_UniqueCardAchieved>("popupUniqueCardAchieved", popups);
        unique.cardsProgression = menu.cardsProgression;
        // This fade object hangs under the popups canvas, not under the unique card popup.
        unique.fade = Build.Obj("fade", popups, false);
        unique.lbTitle = Build.Label("lbUniqueTitle", unique.transform);
        unique.lbBody = Build.Label("lbUniqueBody", unique.transform);
        // The card info's labels come out as lbUniqueCardNumber, lbUniqueCardTitle and
        // lbUniqueCardRarity.
        unique.cardInfo = MenuParts.CardInfo("cardInfo", "lbUniqueCard", unique.transform);
        Build.Button("btClaimCard", unique.transform, unique.Claim, "str_popup_claim");
    }
}

// The menu scene's shared pieces and the builders' context (the scene being built).
public static class MenuParts
{
    /// <summary>
    /// This field is null until BuildMainMenu sets it, and Screen dereferences it, so calling
    /// Screen before then throws.
    /// </summary>
    public static MenuController menu;
    public static Camera guiCam;
    public static CoinsRewardAnimation coins;

    /// <summary>
    /// Each of these properties calls Build.Asset on every read, and none caches the result here.
    /// </summary>
    public static PlayerEconomyModule Economy => Build.Asset<PlayerEconomyModule>("Modules/PlayerEconomyModule");
    public static CardsProgressionModule CardsProgression => Build.Asset<CardsProgressionModule>("Modules/CardsProgressionModule");
    public static TournamentsProgressionModule TournamentsProgression => Build.Asset<TournamentsProgressionModule>("Modules/TournamentsProgressionModule");
    public static DailyRewardsModule DailyRewards => Build.Asset<DailyRewardsModule>("Modules/DailyRewardsModule");
    public static CardsDatabase CardsDb => Build.Asset<CardsDatabase>("Cards/CardsDatabase");
    public static TournamentsDatabase TournamentsDb => Build.Asset<TournamentsDatabase>("Tournaments/TournamentsDatabase");

    // A screen of the menu: "Screen_" + NAME, placed right of the previous one, with its canvas, raycaster, ScreenData,
    // title and (but the first, the main screen) the back button "btBack" + NAME.
    public static T Screen<T>(string name, string titleKey) where T : AbstractScreen
    {
        GameObject g = Build.Obj("Screen_" + name, menu.transform);
        // The screen is placed 10 units per screen already added: with three screens in the list,
        // the next one goes at x 30.
        g.transform.localPosition = new Vector3(10f * menu.screens.Count, 0f, 0f);
        T screen = g.AddComponent<T>();
        screen.rectTransform = g.AddComponent<RectTransform>();
        screen.canvas = g.AddComponent<Canvas>();
        screen.graphicRaycaster = g.AddComponent<GraphicRaycaster>();
        // ScreenData comes from the asset path Screens/NAME, for example Screens/Album.
        screen.screenData = Build.Asset<ScreenData>("Screens/" + name);
        menu.screens.Add(screen);
        if (titleKey != null)
            Build.LocalizedLabel("lbTitle" + name, g.transform, titleKey);
        // The screen is added to the list before this check, so Count includes it: the first
        // screen sees 1 and gets no back button, and every later screen gets one.
        if (menu.screens.Count > 1)
            Back("btBack" + name, g.transform);
        return screen;
    }

    // The UI back button: Backbutton's top action on release.
    public static BackButtonUI Back(string name, Transform parent)
    {
        BackButtonUI back = Build.Add<BackButtonUI>(name, parent);
        back.gameObject.AddComponent<Image>();
        return Build.Fill(back);
    }

    // A "new" mark: a blinking "New!" label (CanvasGroup faded by its FadeUI), hidden until the code shows it.
    public static ExclamationNew Exclamation(string name, Transform parent)
    {
        // The label text uses the str_album_new key, and the CanvasGroup, the fade and the
        // one-second timer all sit on the label's own GameObject.
        Text label = Build.LocalizedLabel(name, parent, "str_album_new");
        label.gameObject.AddComponent<CanvasGroup>();
        ExclamationNew exclamation = label.gameObject.AddComponent<ExclamationNew>();
        exclamation.spIconFade = label.gameObject.AddComponent<FadeUI>();
        exclamation.fadeOutAfterTime.timer = 1f;
        label.gameObject.SetActive(false);
        return exclamation;
    }

    // Coins, boosters and cards of a reward: "lb" + PREFIX + "Coins" / "Packs" / "Cards", each shown when there are some.
    public static NextRewardUI NextReward(string prefix, Transform parent)
    {
        NextRewardUI reward = Build.Add<NextRewardUI>("nextReward" + prefix, parent);
        // With the prefix "Reward", the groups are RewardCoinsReward, RewardPacksReward and
        // RewardCardsReward, and the labels are lbRewardCoins, lbRewardPacks and lbRewardCards.
        reward.coinsReward = Build.Obj(prefix + "CoinsReward", reward.transform);
        reward.lbCoins = Build.Label("lb" + prefix + "Coins", reward.coinsReward.transform);
        reward.packsReward = Build.Obj(prefix + "PacksReward", reward.transform);
        reward.lbPacks = Build.Label("lb" + prefix + "Packs", reward.packsReward.transform);
        reward.cardsReward = Build.Obj(prefix + "CardsReward", reward.transform);
        reward.lbCards = Build.Label("lb" + prefix + "Cards", reward.cardsReward.transform);
        return reward;
    }

    // A card's number, title and rarity: PREFIX + "Number" / "Title" / "Rarity".
    public static CardText CardText(string name, string prefix, Transform parent)
    {
        CardText text = Build.Add<CardText>(name, parent);
        text.lbNumber = Build.Label(prefix + "Number", text.transform);
        text.lbTitle = Build.Label(prefix + "Title", text.transform);
        text.lbRarity = Build.Label(prefix + "Rarity", text.transform);
        return text;
    }

    /// <summary>
    /// A card image plus a CardText, whose labels are PREFIX + Number, Title and Rarity.
    /// </summary>
    public static CardInfo CardInfo(string name, string prefix, Transform parent)
    {
        CardInfo info = Build.Add<CardInfo>(name, parent);
        info.spCardImage = Build.Add<Image>("spCardImage", info.transform);
        info.cardText = CardText("cardText", prefix, info.transform);
        return info;
    }
}
