/*
 * Runs the main menu: at Start it initialises each screen, opens the tutorial if it hasn't been
 * passed, and keeps the main screen's raycaster off until the accumulated-rewards popups are
 * worked through. Navigation calls register GoToButtons with the back button and then hand the
 * target and the current screen to the GUI camera, after which currentScreen is updated. Rewards
 * are shown one popup at a time, and each popup's close callback checks again until nothing is
 * left; then input is enabled and OnAccumulatedRewardChecked fires. Starting a match goes through
 * an interstitial ad, except for the session's first match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;
using NeonSoccer;
using UnityEngine.U2D;

public class MenuController : Singleton<MenuController>
{
    public delegate void ScreenLoadedCallback(ScreenData screenData, bool goToScreen);

    /// <summary>
    /// Raised once the reward chain ends and the main screen takes input again.
    /// </summary>
    public static event System.Action OnAccumulatedRewardChecked;

    /// <summary>
    /// Static, so it survives scene loads; Start consumes it and resets it to NONE.
    /// </summary>
    public static ScreenShortcut currentShortcut = ScreenShortcut.NONE;

    public SpriteAtlas uiMainMenuAtlas;

    public enum ScreenShortcut
    {
        TOURNAMENTS,
        LEVELS,
        DAILY_REWARDS,
        NONE
    }
    
    /// <summary>
    /// Passed by reference to the GUI camera on every transition, which may change it.
    /// </summary>
    private bool firstClickPassed = false;

    [Header("Modules References")]
    public PlayerEconomyModule playerEconomy;
    public PlayerConfigModule playerConfig;
    public CardsProgressionModule cardsProgression;
    public CardsDatabase cardDatabase;
    public PlayerProgressionModule playerProgressionModule;
    public TournamentsProgressionModule tournamentsProgressionModule;

    [Header("Screens")]
    public ScreenPosition[] screenPositions;
    /// <summary>
    /// Screens initialised at Start and searched by GetAbstractScreenByType.
    /// </summary>
    public List<AbstractScreen> screens;
    public Screen_MainScreen screenMainScreen;
    public GUICamera guiCamera;
    AbstractScreen currentScreen;
    public TopbarControllerUI topbarControllerUI;
    public GameObject btGoToDebug;

    [Header("Popups")]
    public PopupAccumulatedRewards popupVisualAccumulatedRewards;
    public PopUp_UniqueCardAchieved popupUniqueCardAchieved;

    public OpenBoostersZone openBoostersZone { get; set; }
    public OpenCoinsPackZone openCoinsPackZone { get; set; }

    [Header("Tutorial References")]
    public MenuTutorialController menuTutorialController;
    public Transform btGoToStore;
    public GameObject mainScreenTutorialFade;
    public Transform boosters;
    public GameObject storeTutorialFade;

    [Header("Others")]
    public Camera guiCam;
    public GameObject innerLoading;

    private void Awake()
    {
        // Done in Awake so the atlas is on References before any Start method runs.
        Singleton<References>.instance.uiMainMenuAtlas = uiMainMenuAtlas;
    }

    void Start()
    {
        firstClickPassed = false;

        for (int i = 0; i < screens.Count; i++)
        {
            screens[i].Init(guiCam);
        }

        CheckShortcuts();
        // The main screen is taken as the one already showing, so the first GoToScreen transitions
        // from it.
        currentScreen = screenMainScreen;

        if(!playerConfig.menuTutorialPassed)
        {
            // The tutorial is created under this object, then detached to the scene root and
            // placed last among the root objects.
            menuTutorialController = Object.Instantiate(Singleton<References>.instance.tutorialMenu, transform).GetComponent<MenuTutorialController>();
            menuTutorialController.transform.parent = null;
            menuTutorialController.transform.SetAsLastSibling();
            menuTutorialController.gameObject.SetActive(true);
        }

        popupUniqueCardAchieved.Init();
        popupVisualAccumulatedRewards.Init();
        // Main-screen input stays off until AccumulatedRewardClaimed finds no rewards left.
        screenMainScreen.DisableRaycaster();
        CheckAccumulatedRewards();
    }

    /// <summary>
    /// Subscribed only while enabled, matching the removal in OnDisable.
    /// </summary>
    private void OnEnable()
    {
        PopUp_OpenPack.OnFlippingCardsEnd += OnFlippingCardsEnd;
    }

    private void OnDisable()
    {
        PopUp_OpenPack.OnFlippingCardsEnd -= OnFlippingCardsEnd;
    }

    private void OnFlippingCardsEnd()
    {
        // After a pack opening the reward check runs again, except during the tutorial.
        if(!playerConfig.IsTutorial())
        {
            CheckAccumulatedRewards();
        }
    }

    public void StartGame(Tournament tournament)
    {
        // The first match of the session skips the ad and sets the flag; every later match loads
        // only from the interstitial's end callback.
        if(Singleton<DataManager>.instance.firstMatchOnSesionPassed)
        {
            System.Action onInterstitialEnd = () => { _StartGame(tournament); };
            Singleton<AdsManager>.instance.ShowInterstitial(onInterstitialEnd);
        }
        else
        {
            Singleton<DataManager>.instance.firstMatchOnSesionPassed = true;
            _StartGame(tournament);
        }
    }

    void _StartGame(Tournament tournament)
    {
		Singleton<SceneLoader>.instance.GoToGameFromMainMenu(tournament.GetGameplayConfigurationPath());
    }

    void CheckShortcuts()
    {
        switch (currentShortcut)
        {
            case ScreenShortcut.TOURNAMENTS:
                break;
            case ScreenShortcut.LEVELS:
                break;
        }

        // The shortcut applies to one menu load only.
        currentShortcut = ScreenShortcut.NONE;
    }

    /// <summary>
    /// Linear search returning the first ScreenPosition for that screen, or null if none matches.
    /// </summary>
    ScreenPosition GetScreenPositionByScreen(ScreenData.Screen screen)
    {
        ScreenPosition screenPosition = null;
        for(int i = 0; i < screenPositions.Length; i++)
        {
            if(screenPositions[i].screenData.screen == screen)
            {
                screenPosition = screenPositions[i];
                break;
            }
        }

        return screenPosition;
    }

    /// <summary>
    /// Returns the first matching screen or null; GoToScreen passes that result straight to the
    /// camera.
    /// </summary>
    public AbstractScreen GetAbstractScreenByType(ScreenData.Screen screen)
    {
        AbstractScreen abstractScreen = null;
        for (int i = 0; i < screens.Count; i++)
        {
            if (screens[i].screenData.screen == screen)
            {
                abstractScreen = screens[i];
                break;
            }
        }

        return abstractScreen;
    }

    /// <summary>
    /// Shows the loading overlay, waits two frames, then loads each prefab path in turn, placing
    /// each instance under this object at its ScreenPosition's local position and storing it on
    /// that ScreenData.
    /// </summary>
    IEnumerator LoadAllScreens()
    {
        innerLoading.gameObject.SetActive(true);

        yield return null;
        yield return null;

        for (int i = 0; i < screenPositions.Length; i++)
        {
            ScreenData screenData = screenPositions[i].screenData;
            string path = screenData.GetPrefabPath();
            ResourceRequest resourceRequest = Resources.LoadAsync<AbstractScreen>(path);
            while (!resourceRequest.isDone)
            {
                yield return null;
            }

            AbstractScreen screenLoaded = (AbstractScreen)resourceRequest.asset;
            screenLoaded = GameObject.Instantiate(screenLoaded, this.transform);
            screenLoaded.transform.localPosition = screenPositions[i].transform.localPosition;
            screenLoaded.Init(guiCam);

            screenData.abstractScreen = screenLoaded;
        }

        innerLoading.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads a screen prefab and calls Init on the loaded asset itself; no instance is created.
    /// </summary>
    IEnumerator LoadAssetsAsync(string path)
    {
        ResourceRequest resourceRequest = Resources.LoadAsync<AbstractScreen>(path);
        while (!resourceRequest.isDone)
        {
            yield return null;
        }

        AbstractScreen screenLoaded = (AbstractScreen)resourceRequest.asset;
        screenLoaded.Init(guiCam);
    }

    //Buttons actions

    public void GoToTournaments()
    {
        _GoToTournaments();
    }

    /// <summary>
    /// Tournaments also hides the top bar, which GoToButtons shows again.
    /// </summary>
    void _GoToTournaments()
    {
        Singleton<Backbutton>.instance.AddAction(GoToButtons);
        topbarControllerUI.Hide();
        GoToScreen(ScreenData.Screen.TOURNAMENTS, false);
    }

    public void GoToOpenPacks()
    {
        _GoToOpenPacks();
    }

    public void GoToOpenPacksDirectly()
    {
        _GoToOpenPacksDirectly();
    }

    /// <summary>
    /// The direct variant passes goDirectly = true to the camera.
    /// </summary>
    void _GoToOpenPacksDirectly()
    {
        Singleton<Backbutton>.instance.AddAction(GoToButtons);
        GoToScreen(ScreenData.Screen.OPEN_BOOSTERS, true);
    }
    void _GoToOpenPacks()
    {
        Singleton<Backbutton>.instance.AddAction(GoToButtons);
        GoToScreen(ScreenData.Screen.OPEN_BOOSTERS, false);
    }

    public void GoToAlbum()
    {
        _GoToAlbum();
    }

    void _GoToAlbum()
    {
        Singleton<Backbutton>.instance.AddAction(GoToButtons);
        GoToScreen(ScreenData.Screen.ALBUM, false);
        Singleton<AnalyticsManager>.instance.LogNavigationToAlbum();
    }

    public void GoToSettings()
    {
        _GoToSettings();
    }

    void _GoToSettings()
    {
        Singleton<Backbutton>.instance.AddAction(GoToButtons);
        GoToScreen(ScreenData.Screen.SETTINGS, false);
    }

    public void GoToStore()
    {
        _GoToStore();
    }

    void _GoToStore()
    {
        Singleton<Backbutton>.instance.AddAction(GoToButtons);
        GoToScreen(ScreenData.Screen.STORE, false);
    }

    //Go to main screen
    public void GoToButtons()
    {
        // Target of the back action that every other navigation method registers; it also brings
        // back the top bar.
        GoToScreen(ScreenData.Screen.MAIN_SCREEN, false);
        topbarControllerUI.Show();
    }

    public void GoToDebug()
    {
        Singleton<Backbutton>.instance.AddAction(GoToButtons);
        GoToScreen(ScreenData.Screen.DEBUG, false);
    }

    public void GoToScreen(ScreenData.Screen screen, bool goDirectly)
    {
        AbstractScreen screenToGo = GetAbstractScreenByType(screen);
        // The camera receives the old currentScreen, which is replaced only afterwards.
        guiCamera.GoTo(screenToGo, currentScreen, goDirectly, ref firstClickPassed);
        currentScreen = screenToGo;
    }

    bool AreThereRewardsAccumulated()
    {
        // Also counts special cards, which CheckAccumulatedRewards handles in a separate branch.
        return playerEconomy.accumHC > 0 || cardsProgression.accumulatedPacks.Count > 0 || cardsProgression.accumulatedCards.Count > 0 || cardsProgression.accumulatedSpecialCards.Count > 0;
    }

    public void CheckAccumulatedRewards()
    {
        // Coins, packs and cards go together in one popup; special cards follow one at a time,
        // taking the first element each time, with text looked up by the key
        // "str_<cardID>_achieved".
        if (playerEconomy.accumHC > 0 || cardsProgression.accumulatedPacks.Count > 0 || cardsProgression.accumulatedCards.Count > 0)
        {
            NeonSoccer.Reward reward = new NeonSoccer.Reward(playerEconomy.accumHC, cardsProgression.accumulatedPacks.ToArray(), cardsProgression.accumulatedCards);

            popupVisualAccumulatedRewards.Show(reward, true, AccumulatedRewardClaimed);
        }
        else if (cardsProgression.accumulatedSpecialCards.Count > 0)
        {
            // The element must be a NumberedCard, or the cast throws InvalidCastException.
            NumberedCard numberedCard = (NumberedCard)cardsProgression.accumulatedSpecialCards[0];

            string textId = "str_" + numberedCard.cardID + "_achieved";

            popupUniqueCardAchieved.ShowCard(numberedCard, Singleton<LocalizationManager>.instance.GetLocalizedText(textId), AccumulatedRewardClaimed);
        }
        else
        {
            // Nothing to show, so it goes straight to the end of the chain.
            AccumulatedRewardClaimed();
        }
    }

    private void AccumulatedRewardClaimed()
    {
        // Each popup's close calls back here; the loop ends only once no rewards remain
        // accumulated.
        if (AreThereRewardsAccumulated())
        {
            CheckAccumulatedRewards();
        }
        else
        {
            screenMainScreen.EnableRaycaster();

            if(OnAccumulatedRewardChecked != null)
            {
                OnAccumulatedRewardChecked();
            }
        }
    }

    public void ShowInnerLoading()
    {
        innerLoading.gameObject.SetActive(true);
    }

    public void HideInnerLoading()
    {
        innerLoading.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the action one frame after the coroutine starts.
    /// </summary>
    IEnumerator WaitAFrame(System.Action action)
    {
        yield return null;
        action();
    }

    
}
