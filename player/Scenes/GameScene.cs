/*
 * Builds the GameController with a MatchController and a ClashController as children. It also
 * builds a HUD canvas whose ScreensController holds the gameplay, clash and pause screens, plus
 * the energy and click-feedback objects. Those same instances are then passed to BuildField,
 * BuildIntro and BuildResults, so every part points at the same controllers. Only the gameplay
 * screen starts visible. BuildResults reads AudioController.instance, so that must already be set
 * when this runs.
 */
using UnityEngine;
using UnityEngine.UI;

// Build index 1: a match. The field (striker, pools, cinematics) is in GameSceneField.cs; here the controllers and the UI:
// intro ("introTouchZone"), HUD ("touchPlayerZone" to drag, "btPause", lbMatchTime, lbMatchResult), clash screen ("clashTouchZone"),
// pause screen ("btContinue", "btMute", "btMainMenu"), results ("skipZone", "btNextMatch", "btResultsMainMenu", "btWatchX2") and the downgrade popup.
public static partial class Scenes
{
    static void BuildGame()
    {
        // Loaded once and passed to the score UI, the pause screen, the results and the downgrade
        // popup, so they all share one reference.
        PlayerConfigModule playerConfig = GameParts.PlayerConfig;
        TournamentsProgressionModule progression = Build.Asset<TournamentsProgressionModule>("Modules/TournamentsProgressionModule");
        PlayerEconomyModule economy = Build.Asset<PlayerEconomyModule>("Modules/PlayerEconomyModule");

        GameController game = Build.Add<GameController>("GameController");
        game.playerEconomyModule = economy;
        game.tournamentsProgressionModule = progression;
        game.playerConfig = playerConfig;
        game.tournamentsDatabase = Build.Asset<TournamentsDatabase>("Tournaments/TournamentsDatabase");
        // The match and clash controllers live under GameController's object, and each holds a
        // reference back to it.
        MatchController match = game.matchController = Build.Add<MatchController>("MatchController", game.transform);
        match.gameController = game;
        // 90 × 60 = 5400, a full 90-minute match expressed in seconds.
        match.inGameTime = 90f * 60f;
        ClashController clash = game.clashController = Build.Add<ClashController>("ClashController", game.transform);
        clash.clashesConfig = Build.Asset<ClashImagesSO>("Clashes/ClashImages");
        clash.gameController = game;
        clash.matchController = match;

        // The HUD canvas: gameplay, clash and pause screens, the energy ball, the click feedback.
        Canvas hud = Build.Add<Canvas>("GameplayUI");
        game.gameplayRaycaster = hud.gameObject.AddComponent<GraphicRaycaster>();
        // One orthographic camera serves as the canvas's world camera, as the controller's UI
        // camera and, below, as the drag zone's camera, so all three share the same conversions.
        game.gameplayUICamera = hud.worldCamera = Build.Add<Camera>("gameplayUICamera", hud.transform);
        game.gameplayUICamera.orthographic = true;

        ScreensController screens = game.uiScreensController = hud.gameObject.AddComponent<ScreensController>();
        CustomScreen gameplayScreen = screens.gameplayScreen = GameParts.Screen<CustomScreen>("gameplayScreen", hud.transform, true);
        ScoreUI score = match.scoreUI = Build.Add<ScoreUI>("ScoreUI", gameplayScreen.transform);
        score.matchController = match;
        score.playerConfig = playerConfig;
        score.lbMatchTime = Build.Label("lbMatchTime", score.transform);
        score.lbMatchResult = Build.Label("lbMatchResult", score.transform);
        // No key is given, so the button has no caption; only its GameObject is kept.
        score.btPause = Build.Button("btPause", score.transform, game.GoToPauseScreen).gameObject;
        DragObject drag = game.touchPlayerZone = Build.Add<DragObject>("touchPlayerZone", gameplayScreen.transform);
        // The Image gives the zone a Graphic, which GraphicRaycaster needs before it registers
        // taps. The clash and intro touch zones get an Image for the same reason.
        drag.gameObject.AddComponent<Image>();
        drag.worldCamera = game.gameplayUICamera;
        drag.moveX = true;
        drag.scrollSpeed = 1.92f;                       // 100 screen pixels = one lane (1 unit)
        // At one lane per unit, ±1.05 lets the drag reach one lane on either side of centre, plus
        // 0.05.
        drag.horizontalLimits = new Vector2(-1.05f, 1.05f);

        ClickFeedbackController feedback = Build.Add<ClickFeedbackController>("ClickFeedback", hud.transform);
        feedback.visualFailedClickFeedback = Build.Add<Image>("failedClick", feedback.transform).gameObject.AddComponent<FadeUI>();
        // Failed and successful taps each get their own fading image, and this feedback controller
        // is shared with the energy and clash UI below.
        feedback.visualSuccessfulClickFeedback = Build.Add<Image>("successfulClick", feedback.transform).gameObject.AddComponent<FadeUI>();

        EnergyController energy = game.energyController = Build.Add<EnergyController>("EnergyController", hud.transform);
        energy.raysParticleSystem = Build.Add<ParticleSystem>("raysParticleSystem", energy.transform);
        energy.srcLoseEnergyTintColor = Color.white;
        // Losing energy tints from white to opaque red over 0.5 s.
        energy.dstLoseEnergyTintColor = new Color(1f, 0f, 0f, 1f);
        energy.loseEnergyTime = 0.5f;
        energy.maxRotationSpeed = 360f;
        energy.accelRotation = 180f;
        energy.energyBall = Build.Obj("energyBall", energy.transform);
        energy.spBall = Build.Add<Image>("spBall", energy.energyBall.transform);
        // The gloves start inactive while the ball is shown.
        energy.energyGloves = Build.Obj("energyGloves", energy.transform, false);
        energy.spGloves = Build.Add<Image>("spGloves", energy.energyGloves.transform);
        energy.clickFeedbackController = feedback;

        CustomScreen clashScreen = screens.clashScreen = GameParts.Screen<CustomScreen>("clashScreen", hud.transform, false);
        ClashControllerUI clashUI = game.clashControllerUI = clashScreen.gameObject.AddComponent<ClashControllerUI>();
        clashUI.clashController = clash;
        clashUI.energyController = energy;
        clashUI.clickFeedbackController = feedback;
        ClashTouchZone clashZone = Build.Add<ClashTouchZone>("clashTouchZone", clashScreen.transform);
        clashZone.gameObject.AddComponent<Image>();
        clashZone.clashControllerUI = clashUI;
        clashZone.clickTimer.timer = 0.2f;

        // The same PauseScreenUI is stored both on the controller and on the ScreensController.
        PauseScreenUI pause = game.pauseScreenUI = GameParts.Screen<PauseScreenUI>("pauseScreen", hud.transform, false);
        screens.pauseScreen = pause;
        pause.playerConfigModule = playerConfig;
        pause.screensController = screens;
        Build.Panel("pauseBackground", pause.transform);
        Build.LocalizedLabel("lbPauseTitle", pause.transform, "str_pause_title");
        Build.Button("btContinue", pause.transform, pause.Continue, "str_pause_resume");
        // ButtonMute goes on the button's own object, with its icon and volume label as children;
        // btMute has no caption.
        pause.buttonMute = Build.Button("btMute", pause.transform, pause.Mute).gameObject.AddComponent<ButtonMute>();
        pause.buttonMute.disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        pause.buttonMute.spIcon = Build.Add<Image>("spIcon", pause.buttonMute.transform);
        pause.buttonMute.lbVolume = Build.Label("lbVolume", pause.buttonMute.transform);
        Build.Button("btMainMenu", pause.transform, pause.GoToMainMenu, "str_pause_quit");

        // The field needs the controllers built above, the intro needs gameplayScreen to put it
        // among the elements it disables, and the results need the loaded modules, so these calls
        // come last.
        BuildField(game, match, clash, energy, clashUI, feedback);
        BuildIntro(game, gameplayScreen.gameObject);
        BuildResults(game, match, progression, playerConfig, economy);

        // Low frame rate: after 5 s under 25 fps the downgrade popup ("btLowerGraphics" / "btKeepGraphics").
        Transform downgradeCanvas = GameParts.Canvas("DowngradeCanvas");
        // Built with Build.Add rather than GameParts.Popup, so it has no animator or raycaster of
        // its own; the DowngradeCanvas's raycaster serves its buttons. It starts inactive.
        PopUp_Downgrade downgrade = Build.Add<PopUp_Downgrade>("PopUp_Downgrade", downgradeCanvas, false);
        downgrade.playerConfig = playerConfig;
        Build.LocalizedLabel("lbDowngradeBody", downgrade.transform, "str_downgrade_body");
        Build.Button("btLowerGraphics", downgrade.transform, downgrade.ReduceResolution, "str_downgrade_yes");
        Build.Button("btKeepGraphics", downgrade.transform, downgrade.Close, "str_downgrade_no");
        // The checker sits at the scene root and is given the popup.
        Build.Add<TutorialFPSChecker>("TutorialFPSChecker").popupDowngrade = downgrade;
    }

    /// <summary>
    /// Builds the intro canvas: a plain, unlocalized "TAP TO START" label, a tap zone that points
    /// back at the intro controller, and the referee's animator.
    /// </summary>
    static void BuildIntro(GameController game, GameObject gameplayScreen)
    {
        Transform canvas = GameParts.Canvas("IntroGameplay");
        IntroGameplayController intro = canvas.gameObject.AddComponent<IntroGameplayController>();
        intro.gameController = game;
        // The gameplay screen is the only element the intro disables.
        intro.elementsToDisable = new[] { gameplayScreen };
        intro.lbTapToStart = Build.Label("lbTapToStart", canvas, "TAP TO START");
        intro.touchZone = Build.Add<TouchZoneIntroGameplay>("introTouchZone", canvas).gameObject;
        intro.touchZone.AddComponent<Image>();
        // touchZone is kept as a GameObject, so the component is fetched back from it to set its
        // controller.
        intro.touchZone.GetComponent<TouchZoneIntroGameplay>().introGameplayController = intro;
        GameObject referee = Build.Obj("introAnimation", canvas);
        referee.AddComponent<IntroAnimation>();
        // IntroA lasts 1 s and names itself as its next state, so it repeats. START_MATCH moves to
        // IntroB, which lasts 1.5 s with the whistle, names no next state and carries the
        // IntroGameplayStateBehaviour.
        intro.introGampelayAnimator = Build.Animator(referee, new AnimatorController()
            .State("ANIM_Referee_IntroA", 1f, "ANIM_Referee_IntroA")
            .State("ANIM_Referee_IntroB", 1.5f, null, "SFX_Whistle")
            .Trigger("START_MATCH", "ANIM_Referee_IntroB")
            .Behaviour("ANIM_Referee_IntroB", ScriptableObject.CreateInstance<IntroGameplayStateBehaviour>()));
    }

    static void BuildResults(GameController game, MatchController match, TournamentsProgressionModule progression, PlayerConfigModule playerConfig, PlayerEconomyModule economy)
    {
        // The results root sits at the scene root, apart from the HUD canvas.
        MatchResultControllerUI results = game.matchRestulControllerUI = Build.Add<MatchResultControllerUI>("MatchResults");
        results.matchController = match;
        results.tournamentsProgressionModule = progression;
        results.playerConfig = playerConfig;
        results.playerEconomyModule = economy;
        // The colours go from grey to green and the FOV goes from 60 to 50 over 0.5 s, both along
        // a straight 0-to-1 curve.
        results.srcColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        results.dstColor = new Color(0f, 1f, 0f, 1f);
        results.colorCurve = GameParts.Linear;
        results.srcFOV = 60f;
        results.dstFOV = 50f;
        results.fovCurve = GameParts.Linear;
        results.fovAnimationTime = 0.5f;
        // Needs AudioController.instance to be set. MatchWon is found on the same mixer as the
        // boot scene's snapshots.
        results.matchWonSnapshot = AudioController.instance.snapshotGameplay.audioMixer.FindSnapshot("MatchWon");

        // Everything visible hangs under the results camera, which Show() activates.
        results.guiCamera = Build.Add<Camera>("guiCamera", results.transform, false);
        Canvas background = Build.Add<Canvas>("resultsBackground", results.guiCamera.transform);
        results.backgroundRaycaster = background.gameObject.AddComponent<GraphicRaycaster>();
        Canvas foreground = Build.Add<Canvas>("resultsForeground", results.guiCamera.transform);
        results.foregroundRaycaster = foreground.gameObject.AddComponent<GraphicRaycaster>();
        // Both raycasters start disabled, so the results take no taps until they are enabled.
        results.backgroundRaycaster.enabled = results.foregroundRaycaster.enabled = false;

        Transform bg = background.transform;
        SkipZone skip = Build.Add<SkipZone>("skipZone", bg);
        skip.matchControllerUI = results;
        results.graphicSkipZone = skip.gameObject.AddComponent<Image>();
        Build.LocalizedLabel("lbSkip", skip.transform, "str_result_skip");
        foreach (string name in new[] { "lbVictory", "lbMyTeamScore", "lbEnemyTeamScore", "lbTournamentName" })
            typeof(MatchResultControllerUI).GetField(name).SetValue(results, Build.Label(name, bg));
        // The snapping character uses the trigger FINGER_SNAPPING. The other sections use SHOW and
        // the stickers use PASTE_STICKER.
        results.fingerSnappingAnimator = GameParts.OneShot(Build.Obj("fingerSnapping", bg), "FINGER_SNAPPING", "Results_MainCharacter");
        results.blinkParticleSystem = Build.Add<ParticleSystem>("blinkParticles", bg);
        results.confettiParticleSystem = Build.Add<ParticleSystem>("confettiParticles", bg);

        GameObject tournamentSection = Build.Obj("tournamentSection", bg);
        results.tournamentSection = GameParts.OneShot(tournamentSection, "SHOW", "TournamentSection_Show");
        TournamentProgressUI progress = results.tournamentProgressUI = Build.Add<TournamentProgressUI>("tournamentProgress", tournamentSection.transform);
        progress.tournamentProgresssion = progression;
        progress.offTintColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        progress.onTintColor = new Color(0f, 1f, 0f, 1f);
        // A 500 × 50 container for the five slices, progressSlice0 to progressSlice4.
        progress.slicesContainer = Build.Obj("slicesContainer", progress.transform).AddComponent<RectTransform>();
        progress.slicesContainer.sizeDelta = new Vector2(500, 50);
        progress.progressSlices = new Image[5];
        for (int i = 0; i < progress.progressSlices.Length; i++)
        {
            progress.progressSlices[i] = Build.Add<Image>("progressSlice" + i, progress.slicesContainer);
            progress.progressSlices[i].gameObject.AddComponent<RectTransform>();
        }

        GameObject coinsSection = Build.Obj("coinsSection", bg);
        results.coinsSection = GameParts.OneShot(coinsSection, "SHOW", "CoinsSection_Show");
        results.lbCoins = Build.Label("lbCoins", coinsSection.transform);
        (string name, string field, string animator)[] stickers =
        {
            ("coinsSticker", "coinsSticker", "stickerCoinsBonusAnimator"), ("boostersSticker", "boostersSticker", "stickerBoosterAnimator"),
            ("tournamentSticker", "tournamentCompletedSticker", "stickerTournamentRewardAnimator")
        };
        // Each tuple is (child name, sticker field, animator field). For example,
        // tournamentSticker fills tournamentCompletedSticker and stickerTournamentRewardAnimator.
        // All three stickers use the Results_Sticker_01 state.
        foreach (var s in stickers)
        {
            StickerResult sticker = Build.Add<StickerResult>(s.name, coinsSection.transform);
            sticker.lbTitle = Build.Label(s.name + "Title", sticker.transform);
            sticker.lbAmount = Build.Label(s.name + "Amount", sticker.transform);
            typeof(MatchResultControllerUI).GetField(s.field).SetValue(results, sticker);
            typeof(MatchResultControllerUI).GetField(s.animator).SetValue(results, GameParts.OneShot(sticker.gameObject, "PASTE_STICKER", "Results_Sticker_01"));
        }

        Transform fg = foreground.transform;
        Button x2 = Build.Button("btWatchX2", fg, results.CoinsX2, "str_result_x2");
        results.x2ButtonAnimator = GameParts.OneShot(x2.gameObject, "SHOW", "CoinsCountX2_Show");
        // The OneShot call just before adds the CanvasGroup, so that call must come first or this
        // lookup finds none.
        results.coinsX2Button = x2.GetComponent<CanvasGroup>();
        // The button's object then holds two labels: its caption lbWatchX2 and lbCoinsX2.
        results.lbCoinsX2 = Build.Label("lbCoinsX2", x2.transform);
        GameObject buttons = Build.Obj("buttonsSection", fg);
        results.buttonsSection = GameParts.OneShot(buttons, "SHOW", "ButtonsSection_Show");
        // Only the next-match button is stored, as a GameObject; the main-menu button is reached
        // only through its listener.
        results.btNextMatch = Build.Button("btNextMatch", buttons.transform, results.NextMatch, "str_result_next_match").gameObject;
        Build.Button("btResultsMainMenu", buttons.transform, results.GoToMainMenu, "str_result_main_menu");
    }
}
