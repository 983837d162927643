/*
 * Runs the menu tutorial as one timed sequence of AnimatedAction steps. When MenuController raises
 * OnAccumulatedRewardChecked, the controller builds the list and hands it to an
 * AnimatedActionDirector, which Update then ticks every frame. The steps highlight a button by
 * moving it to the end of its sibling list so it draws over earlier siblings, switch screens, show
 * dialogues, and wait for a purchase, opened packs and a claimed daily reward. Saved sibling
 * indices and the store's previous product are kept in fields so that later callbacks can put them
 * back. FinishTutorial marks the tutorial as passed, clears every fade and destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuTutorialController : MonoBehaviour
{

	public PlayerConfigModule               playerConfigModule;
    public DailyRewardsModule               dailyRewardModule;

    public DialogueController               dialogueController;
    public Dialogue                         dialogue1;
    public Dialogue                         dialogue2;
    public Dialogue                         dialogue3;

    public MenuController                   menuController;
    /// <summary>
    /// Null until OnAccumulatedRewardChecked builds the sequence, so Update ticks nothing before
    /// then.
    /// </summary>
    private AnimatedActionDirector          tutorialActionsDirector;
    private List<AnimatedAction>            tutorialActions;

    // MAIN_SCREEN
    [Header("Main Screen references")]
    public AbstractScreen                   screenMainScreen;
	public Transform                        btShop;
    /// <summary>
    /// The index btShop had before it was raised; HideShopButton restores it on the way back from
    /// the store.
    /// </summary>
    private int                             btShopSiblingIndex;

    public Transform                        btOpenBoosters;
    /// <summary>
    /// Saved with btShopSiblingIndex and restored by HideOpenPacksButton after the open-packs part
    /// of the tutorial.
    /// </summary>
    private int                             btOpenBoostersSiblingIndex;

    public GameObject                       screenButtonsFade;

    public Transform                        rewardMachine;
    public Canvas                           rewardMachineCanvas;

    // STORE
    [Header("Store Screen references")]
    public GameObject                       buyBoostersFade;
    public Transform                        btStoreBackbutton;
	public Transform                        btBuyBooster;
    public IAPVC_ElementUI                  iapvcBuyBoosterUI;
    public IAPVC_Product                    iapvcTutorialGift;
    /// <summary>
    /// The product the buy-booster UI showed before ShowStoreFade swapped in iapvcTutorialGift.
    /// HideStoreFade leaves the gift in place, and only FinishTutorial puts this product back.
    /// </summary>
    private IAPVC_Product                   previousProduct;
    public TouchControllerVelocity          storeTouchController;



    // OPEN_PACKS
    [Header("Open Packs Screen references")]
    public Transform                        openPackZone;
    public Transform                        boostersAvailables;
    public Transform                        openPacksBackButton;
    public GameObject                       openPacksFade;
    public Animator                         openBoosterHand;
    public Animator                         getTicketHand;

    void Start ()
    {
        
    }

    /// <summary>
    /// Overwrites the Inspector references with the ones held by the main, store and open-pack
    /// screens of the MenuController singleton. Each cast throws if the screen returned is of
    /// another type. Fields not set here must still come from the Inspector: the dialogues,
    /// dialogueController, both modules, iapvcTutorialGift and the two hand animators.
    /// </summary>
    void SetupReferneces()
    {
        // Main_screen references
        menuController = Singleton<MenuController>.instance;

        Screen_MainScreen screenMainScreenTmp = (Screen_MainScreen)menuController.GetAbstractScreenByType(ScreenData.Screen.MAIN_SCREEN);
        screenMainScreen        = screenMainScreenTmp;
        btShop                  = screenMainScreenTmp.btShop;
        btOpenBoosters          = screenMainScreenTmp.btOpenBoosters;
        screenButtonsFade       = screenMainScreenTmp.screenButtonFade;
        rewardMachine           = screenMainScreenTmp.rewardMachine;
        rewardMachineCanvas     = screenMainScreenTmp.rewardMachineCanvas;

        // Store references
        Screen_Store screenStoreTmp = (Screen_Store)menuController.GetAbstractScreenByType(ScreenData.Screen.STORE);
        buyBoostersFade         = screenStoreTmp.buyBoostersFade;
        btStoreBackbutton       = screenStoreTmp.btStoreBackButton;
        btBuyBooster            = screenStoreTmp.btBuyBooster;
        iapvcBuyBoosterUI       = screenStoreTmp.iapvcBuyBoosterUI;
        storeTouchController    = screenStoreTmp.scrollController;

        // Open pack screen
        Screen_OpenPack screenOpenPackTmp = (Screen_OpenPack)menuController.GetAbstractScreenByType(ScreenData.Screen.OPEN_BOOSTERS);
        openPackZone            = screenOpenPackTmp.openPackZone;
        boostersAvailables      = screenOpenPackTmp.boostersAvailables;
        openPacksBackButton     = screenOpenPackTmp.openPacksBackButton;
        openPacksFade           = screenOpenPackTmp.openPacksFade;
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable stops the static event from calling this
    /// component once FinishTutorial disables or destroys it. References are fetched again each
    /// time the object is enabled.
    /// </summary>
    void OnEnable()
    {
        MenuController.OnAccumulatedRewardChecked += OnAccumulatedRewardChecked;
        SetupReferneces();
    }

    void OnDisable()
    {
        MenuController.OnAccumulatedRewardChecked -= OnAccumulatedRewardChecked;
    }



    // Update is called once per frame
    void Update ()
    {
        // The director's own state decides whether anything advances, so before Init or after
        // Finish this call does nothing.
        if(tutorialActionsDirector != null)
            tutorialActionsDirector.UpdateState(Time.deltaTime);
    }

    // CALLBACKS
    private void OnAccumulatedRewardChecked()
    {
        // Back navigation is disabled while the tutorial drives the screens.
        Singleton<Backbutton>.instance.Disable();

        screenButtonsFade.gameObject.SetActive(true);

        // TUTORIAL
        btShopSiblingIndex = btShop.GetSiblingIndex();
        btOpenBoostersSiblingIndex = btOpenBoosters.GetSiblingIndex();

        // Steps run strictly in list order, each one only after the previous step has finished. A
        // step's waitTime (0.25 s, 0.5 s or 0) delays its start after the step before it finishes.
        tutorialActions = new List<AnimatedAction>();
        // Dialogue step: dialogueController.Init receives dialogue1 and this action. Nothing in
        // the action ends it by itself, so the sequence waits until FinishAnimation is called on
        // it.
        AnimatedActionDialogue animatedActionDialogue1 = new AnimatedActionDialogue(dialogue1, dialogueController.Init, null, 0.25f);
        tutorialActions.Add(animatedActionDialogue1);

        // Custom steps like this one call FinishAnimation inside their start callback, so each
        // completes on the same frame it starts.
        AnimatedActionCustom animatedActionCustomShowShopButton = new AnimatedActionCustom(ShowShopButton, null, 0.25f);
        tutorialActions.Add(animatedActionCustomShowShopButton);

        // Moves to the store, with ShowStoreFade and HideMainScreenFade passed as the transition's
        // two callbacks.
        AnimatedAction animatedActionScreenTransitionToStore = new AnimatedActionScreenTransition(ScreenData.Screen.STORE, ShowStoreFade, HideMainScreenFade, 0f);
        tutorialActions.Add(animatedActionScreenTransitionToStore);

        AnimatedAction animatedActionCustomShowBuyPackButton = new AnimatedActionCustom(ShowBuyPackButton, null, 0.25f);
        tutorialActions.Add(animatedActionCustomShowBuyPackButton);

        AnimatedAction animatedActionWaitForPurchase = new AnimatedActionWaitForPurchase("iapvc.boosters.GIFT", 0f);
        tutorialActions.Add(animatedActionWaitForPurchase);

        // Sends the buy button back once the wait step above has finished.
        AnimatedAction animatedActionCustomBackBuyPackButton = new AnimatedActionCustom(BackToNormal, null, 0.25f);
        tutorialActions.Add(animatedActionCustomBackBuyPackButton);

        // Two steps lead back to the main screen. GoToMainScreen calls MenuController directly,
        // and then the transition step takes HideShopButton and HideStoreFade as its callbacks.
        AnimatedAction animatedActionCustomGoToMainScreen0 = new AnimatedActionCustom(GoToMainScreen, null, 0.5f);
        tutorialActions.Add(animatedActionCustomGoToMainScreen0);

        AnimatedAction animatedActionScreenTransitionToMainScreen0 = new AnimatedActionScreenTransition(ScreenData.Screen.MAIN_SCREEN, HideShopButton, HideStoreFade, 0f);
        tutorialActions.Add(animatedActionScreenTransitionToMainScreen0);

        AnimatedActionDialogue animatedActionDialogue2 = new AnimatedActionDialogue(dialogue2, dialogueController.Init, null, 0.25f);
        tutorialActions.Add(animatedActionDialogue2);

        AnimatedAction animatedActionCustomShowOpenBoostersButton = new AnimatedActionCustom(ShowOpenBoostersButton, null, 0.25f);
        tutorialActions.Add(animatedActionCustomShowOpenBoostersButton);

        AnimatedAction animatedActionScreenTransitionToOpenBoosters = new AnimatedActionScreenTransition(ScreenData.Screen.OPEN_BOOSTERS, ShowOpenPacksFade, HideMainScreenFade, 0f);
        tutorialActions.Add(animatedActionScreenTransitionToOpenBoosters);

        AnimatedAction animatedActionCustomShowBoostersAvailables = new AnimatedActionCustom(ShowPacksAvailablesAndOpenZone, null, 0.25f);
        tutorialActions.Add(animatedActionCustomShowBoostersAvailables);

        AnimatedAction animatedActionWaitForShowFlippedCards = new AnimatedActionWaitForShowFlippedCards(null, FlippedCardsShowed, 0f);
        tutorialActions.Add(animatedActionWaitForShowFlippedCards);

        AnimatedAction animatedActionWaitForFlippingCards = new AnimatedActionWaitForFlippingCards(0f);
        tutorialActions.Add(animatedActionWaitForFlippingCards);

        AnimatedAction animatedActionCustomGoToMainScreen1 = new AnimatedActionCustom(GoToMainScreen, null, 0.5f);
        tutorialActions.Add(animatedActionCustomGoToMainScreen1);

        AnimatedAction animatedActionScreenTransitionToMainScreen1 = new AnimatedActionScreenTransition(ScreenData.Screen.MAIN_SCREEN, HideOpenPacksButton, HideOpenPacksFade, 0f);
        tutorialActions.Add(animatedActionScreenTransitionToMainScreen1);

        AnimatedActionDialogue animatedActionDialogue3 = new AnimatedActionDialogue(dialogue3, dialogueController.Init, null, 0.25f);
        tutorialActions.Add(animatedActionDialogue3);

        AnimatedAction animatedActionCustomShowRewardMachine = new AnimatedActionCustom(ShowRewardMachine, null, 0.25f);
        tutorialActions.Add(animatedActionCustomShowRewardMachine);

        AnimatedAction animatedActionWaitForTicketObtained = new AnimatedActionWaitForTicketObtained(null, OnTicketObtained, 0f);
        tutorialActions.Add(animatedActionWaitForTicketObtained);

        AnimatedAction animatedActionWaitForClaimedDailyReward = new AnimatedActionWaitForClaimedDailyReward(0f);
        tutorialActions.Add(animatedActionWaitForClaimedDailyReward);

        // The director calls FinishTutorial once the last step here finishes, or when the director
        // is skipped.
        tutorialActionsDirector = new AnimatedActionDirector(tutorialActions, FinishTutorial);
        // Init only switches the director to RUNNING. The first dialogue step then counts down its
        // 0.25 s wait from the next Update.
        tutorialActionsDirector.Init();

        // With overrideSorting off, the reward machine's nested canvas is drawn in its parent's
        // hierarchy order, so the SetAsLastSibling call in ShowRewardMachine decides how it
        // layers.
        rewardMachineCanvas.overrideSorting = false;
    }

    /// <summary>
    /// Runs once the director finishes. It records the pass and hides all three fades, whichever
    /// step ended last. It then gives the buy-booster UI its previous product back and destroys the
    /// object; destroying also runs OnDisable, which unsubscribes from MenuController.
    /// </summary>
    private void FinishTutorial()
    {
        playerConfigModule.PassMenuTutorial();
        HideMainScreenFade();
        HideOpenPacksFade();
        HideStoreFade();
        iapvcBuyBoosterUI.storeProduct = previousProduct;
        iapvcBuyBoosterUI.UpdateGUI();
        getTicketHand.gameObject.SetActive(false);

        Destroy(gameObject);
    }

    private void ShowShopButton(AnimatedActionCustom action)
    {
        
        screenMainScreen.EnableRaycaster();
        // Moving btShop to the end of its sibling list makes it draw over the siblings before it.
        // Finishing at once lets the store transition begin as soon as its zero wait has passed.
        btShop.SetAsLastSibling();
        action.FinishAnimation();
    }

    private void HideMainScreenFade()
    {
        screenButtonsFade.SetActive(false);
    }

    /// <summary>
    /// Passed to the transition back from the store: the fade returns and btShop goes back to the
    /// index saved at the start.
    /// </summary>
    private void HideShopButton()
    {
        screenButtonsFade.SetActive(true);
        btShop.SetSiblingIndex(btShopSiblingIndex);
    }

    /// <summary>
    /// Same pattern as HideShopButton, used on the way back from the open-packs screen for
    /// btOpenBoosters.
    /// </summary>
    private void HideOpenPacksButton()
    {
        screenButtonsFade.SetActive(true);
        btOpenBoosters.SetSiblingIndex(btOpenBoostersSiblingIndex);
    }

    private void ShowOpenBoostersButton(AnimatedActionCustom action)
    {
        btOpenBoosters.SetAsLastSibling();
        action.FinishAnimation();
    }

    private void ShowRewardMachine(AnimatedActionCustom action)
    {
        // The tutorial reward is prepared before the machine is raised, ahead of the ticket and
        // daily-reward wait steps.
        dailyRewardModule.PrepareTutorialRewardToClaim();
        rewardMachine.SetAsLastSibling();
        action.FinishAnimation();

        // The hand is shown after the step has already finished. OnTicketObtained hides it, and
        // FinishTutorial hides it as well.
        getTicketHand.gameObject.SetActive(true);
    }

    private void OnTicketObtained()
    {
        getTicketHand.gameObject.SetActive(false);
    }

    /// <summary>
    /// Passed to the transition into the store. previousProduct is saved before the swap so
    /// FinishTutorial can restore it. Store scrolling stays paused until HideStoreFade resumes it.
    /// </summary>
    private void ShowStoreFade()
    {
        buyBoostersFade.SetActive(true);
        previousProduct = iapvcBuyBoosterUI.storeProduct;
        iapvcBuyBoosterUI.storeProduct = iapvcTutorialGift;
        iapvcBuyBoosterUI.UpdateGUI();
        storeTouchController.Pause();
    }

    private void HideStoreFade()
    {
        buyBoostersFade.SetActive(false);
        storeTouchController.Resume();
    }

    private void ShowBuyPackButton(AnimatedActionCustom action)
    {
        btBuyBooster.SetAsLastSibling();
        action.FinishAnimation();
    }

    /// <summary>
    /// Unlike btShop and btOpenBoosters, no index is saved for btBuyBooster. It is moved to the
    /// start of its sibling list, where it draws under its later siblings.
    /// </summary>
    private void BackToNormal(AnimatedActionCustom action)
    {
        btBuyBooster.SetAsFirstSibling();
        action.FinishAnimation();
    }

    /// <summary>
    /// Finishes right after requesting the screen change; the transition step that follows carries
    /// the main screen's callbacks.
    /// </summary>
    private void GoToMainScreen(AnimatedActionCustom action)
    {
        menuController.GoToScreen(ScreenData.Screen.MAIN_SCREEN, false);
        action.FinishAnimation();
    }

    private void ShowOpenPacksFade()
    {
        openPacksFade.SetActive(true);
    }

    private void HideOpenPacksFade()
    {
        openPacksFade.SetActive(false);
    }

    /// <summary>
    /// Raises the pack list to the end and places the open zone just before it, so both draw over
    /// earlier siblings with the list on top. For example, with five children under one parent,
    /// boostersAvailables becomes index 4 and openPackZone index 3. Moving the zone up from a lower
    /// index shifts only the children in between, so the list stays last.
    /// </summary>
    private void ShowPacksAvailablesAndOpenZone(AnimatedAction action)
    {
        boostersAvailables.SetAsLastSibling();
        openPackZone.SetSiblingIndex(boostersAvailables.GetSiblingIndex() - 1);

        openBoosterHand.gameObject.SetActive(true);
        action.FinishAnimation();
    }

    /// <summary>
    /// Passed to the wait-for-flipped-cards step; it hides the hand that
    /// ShowPacksAvailablesAndOpenZone showed.
    /// </summary>
    private void FlippedCardsShowed()
    {
        openBoosterHand.gameObject.SetActive(false);
    }
}
