/*
 * Plays the end-of-match results screen. Init stores the coins, tournament and reward, fills the
 * score and tournament labels, and builds a chain of animated actions for a win or a loss, which
 * Update advances each frame. Tapping the skip zone calls SkipAnimations. The x2 button shows a
 * rewarded video, and its callback doubles the coins on screen and stores the extra amount. The
 * exit buttons show an interstitial before loading the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using NeonSoccer;

public class MatchResultControllerUI : MonoBehaviour
{
    /// <summary>
    /// Pads whole numbers to nine digits, so 250 is shown as 000000250.
    /// </summary>
    private const string numberFormat = "D9";

    // localized texts
    private const string KEY_VICTORY = "str_ingame_victory";
    private const string KEY_LOSE = "str_ingame_lose";
    private const string KEY_COMPLETED = "str_completed";

    public MatchController matchController;
    public TournamentsProgressionModule tournamentsProgressionModule;
    public PlayerConfigModule playerConfig;
    public PlayerEconomyModule playerEconomyModule;
    // Control Animation

    private int currentActionIndex;

    public Camera guiCamera;

    public TournamentProgressUI tournamentProgressUI;

    [Header("GUI References")]
    public UnityEngine.UI.GraphicRaycaster backgroundRaycaster;
    public UnityEngine.UI.GraphicRaycaster foregroundRaycaster;
    public Graphic graphicSkipZone;
    public Text lbVictory;
    public Text lbMyTeamScore;
    public Text lbEnemyTeamScore;
    public Text lbCoins;

    public Text lbCoinsX2;
    public Text lbTournamentName;

    public Animator fingerSnappingAnimator;
    public Animator stickerCoinsBonusAnimator;
    public Animator stickerBoosterAnimator;
    public Animator stickerTournamentRewardAnimator;
    public Animator x2ButtonAnimator;

    public Animator tournamentSection;
    public Animator coinsSection;
    public Animator buttonsSection;

    public GameObject btNextMatch;
    public CanvasGroup coinsX2Button;

    private Tournament tournament;
    /// <summary>
    /// Running total that the counters animate from. Each setup step reads it as its start value
    /// and then advances it, so the order of the steps sets the numbers shown.
    /// </summary>
    private float coins;
    private Reward matchReward;
    private bool isLastMatch;
    private bool isTournamentCompleted;

    /// <summary>
    /// Queue of animated actions built by the setup methods; it is null until Init runs, which is
    /// why Update checks it.
    /// </summary>
    private AnimatedActionDirector animatedActionDirector;

    

    // Custom Animations GUI
    [Header("Particles")]
    public ParticleSystem blinkParticleSystem;
    public ParticleSystem confettiParticleSystem;

    [Header("Sticker")]
    public StickerResult coinsSticker;
    public StickerResult boostersSticker;
    public StickerResult tournamentCompletedSticker;

    [Header("Progress tournament")]
    // COLORS Animation
    public Color srcColor;
    public Color dstColor;

    public AnimationCurve colorCurve;

    Graphic currentMatchSlice;

    // Zoom
    [Header("Zoom")]
    // FOV Animation
    public float srcFOV;
    public float dstFOV;

    public AnimationCurve fovCurve;

    public float fovAnimationTime;

    // AUDIO
    public AudioMixerSnapshot matchWonSnapshot;

    /// <summary>
    /// Plays the win sounds when the match was won, turns on the results camera and enables both
    /// raycasters so the screen accepts input.
    /// </summary>
    public void Show(bool matchWon)
    {

        if (matchWon)
        {
            Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_MATCH_WON);
            Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_FINGER_SNAP);
        }

        this.guiCamera.gameObject.SetActive(true);

        this.backgroundRaycaster.enabled = true;
        this.foregroundRaycaster.enabled = true;
    }

    private void _Init()
    {
        this.animatedActionDirector = new AnimatedActionDirector();
    }

    /// <summary>
    /// Queues the win sequence. It starts with the finger snap, camera zoom and particles together,
    /// then shows the tournament section, colours the current match slice, shows the coins section,
    /// counts the coins with their bonus stickers, adds the x2 offer and finally shows the buttons.
    /// For example, with 100 coins, a multiplier of 1.5, a match reward of 20 and a last-match
    /// tournament reward of 50, the counter goes 0→100→150→170→220, and the x2 label counts
    /// 220→440.
    /// </summary>
    void SetupMatchWon()
    {
        _Init();

        AnimatedActionAnimator fingerAnimator = new AnimatedActionAnimator(fingerSnappingAnimator, "FINGER_SNAPPING", "Results_MainCharacter");
        AnimatedActionFOV fov = new AnimatedActionFOV(guiCamera, srcFOV, dstFOV, fovCurve, fovAnimationTime);
        AnimatedActionParticles confettiParticles = new AnimatedActionParticles(confettiParticleSystem);
        AnimatedActionParticles blinkParticles = new AnimatedActionParticles(blinkParticleSystem);

        AnimatedActionMultiple finger_FOV_Part = new AnimatedActionMultiple(fingerAnimator, fov, confettiParticles, blinkParticles);
        animatedActionDirector.AddAction(finger_FOV_Part);

        AnimatedActionAnimator animatorTournamentSection = new AnimatedActionAnimator(tournamentSection, "SHOW", "TournamentSection_Show", 0.25f);
        animatedActionDirector.AddAction(animatorTournamentSection);

        // The slice is coloured only while the tournament is not yet completed, and only when a
        // slice was found.
        if (currentMatchSlice != null && !isTournamentCompleted)
        {
            AnimatedActionColorUI actionColorChange = new AnimatedActionColorUI(srcColor, dstColor, colorCurve, 1f, currentMatchSlice, 0.25f);
            animatedActionDirector.AddAction(actionColorChange);
        }

        AnimatedActionAnimator coinsSectionAnimator = new AnimatedActionAnimator(coinsSection, "SHOW", "CoinsSection_Show", 0.25f);
        animatedActionDirector.AddAction(coinsSectionAnimator);

        // The multiplier sticker and its counter appear only when there are base coins, so a zero
        // total skips them.
        if (this.coins > 0f)
        {
            AnimatedActionCounterUI coinsCounter = new AnimatedActionCounterUI(this.lbCoins, numberFormat, 0.75f, 0f, coins, null, 0.25f, AudioFX.AudioFXType.FX_CASH_MACHINE);
            animatedActionDirector.AddAction(coinsCounter);

            AnimatedActionSticker coinsStickerAction = new AnimatedActionSticker(this.coinsSticker, tournament.multiplierTitleKey, tournament.formattedMultiplier, stickerCoinsBonusAnimator, "PASTE_STICKER", "Results_Sticker_01", 0.25f, AudioFX.AudioFXType.FX_TUUF_01, 0.25f);
            animatedActionDirector.AddAction(coinsStickerAction);


            AnimatedActionCounterUI coinsMultiplierValue = new AnimatedActionCounterUI(this.lbCoins, numberFormat, 0.75f, coins, coins * tournament.multiplier, null, 0.25f, AudioFX.AudioFXType.FX_CASH_MACHINE);
            animatedActionDirector.AddAction(coinsMultiplierValue);
            coins *= tournament.multiplier;
        }

        if (this.matchReward.hc > 0)
        {
            AnimatedActionAnimator coinsStickerAnimator = new AnimatedActionSticker(this.coinsSticker, tournament.wonMatchRewardTitle, "+" + matchReward.hc, stickerCoinsBonusAnimator, "PASTE_STICKER", "Results_Sticker_01", 0.25f, AudioFX.AudioFXType.FX_TUUF_01, 0.25f);
            animatedActionDirector.AddAction(coinsStickerAnimator);

            AnimatedActionCounterUI coinsCounterAnimator = new AnimatedActionCounterUI(this.lbCoins, numberFormat, 0.75f, coins, coins + matchReward.hc, null, 0.25f, AudioFX.AudioFXType.FX_CASH_MACHINE);
            animatedActionDirector.AddAction(coinsCounterAnimator);
            coins += matchReward.hc;
        }

        if (this.matchReward.packs.Length > 0)
        {
            AnimatedActionAnimator boosterStickerAnimator = new AnimatedActionSticker(this.boostersSticker, tournament.wonMatchRewardTitle, "x" + matchReward.packs.Length, stickerBoosterAnimator, "PASTE_STICKER", "Results_Sticker_01", 0.25f, AudioFX.AudioFXType.FX_TUUF_01, 0.25f);
            animatedActionDirector.AddAction(boosterStickerAnimator);
        }

        // The tournament completion rewards are added only on the last match of a tournament that
        // was not already completed.
        if (isLastMatch && !isTournamentCompleted)
        {
            if (tournament.rewardTournament.hc > 0)
            {
                AnimatedActionAnimator coinsStickerAnimator = new AnimatedActionSticker(this.coinsSticker, KEY_COMPLETED, "+" + tournament.rewardTournament.hc, stickerCoinsBonusAnimator, "PASTE_STICKER", "Results_Sticker_01", 0.25f, AudioFX.AudioFXType.FX_TUUF_01, 0.25f);
                animatedActionDirector.AddAction(coinsStickerAnimator);

                AnimatedActionCounterUI coinsCounterAnimator = new AnimatedActionCounterUI(this.lbCoins, numberFormat, 0.75f, coins, coins + tournament.rewardTournament.hc, null, 0.25f, AudioFX.AudioFXType.FX_CASH_MACHINE);
                animatedActionDirector.AddAction(coinsCounterAnimator);
                coins += tournament.rewardTournament.hc;
            }

            if (tournament.rewardTournament.packs.Length > 0)
            {
                AnimatedActionAnimator boosterStickerAnimator = new AnimatedActionSticker(this.boostersSticker, KEY_COMPLETED, "x" + tournament.rewardTournament.packs.Length, stickerBoosterAnimator, "PASTE_STICKER", "Results_Sticker_01", 0.25f, AudioFX.AudioFXType.FX_TUUF_01, 0.25f);
                animatedActionDirector.AddAction(boosterStickerAnimator);
            }
        }

        // The x2 offer on a win needs both the game tutorial passed and a rewarded video
        // available.
        if (this.playerConfig.gameTutorialPassed && Singleton<AdsManager>.instance.IsVideoRewardedAvailable())
        {
            AnimatedActionAnimator x2_Sticker = new AnimatedActionAnimator(x2ButtonAnimator, "SHOW", "CoinsCountX2_Show", 0.25f);
            animatedActionDirector.AddAction(x2_Sticker);

            AnimatedActionCounterUI coinsCounterX2 = new AnimatedActionCounterUI(this.lbCoinsX2, numberFormat, 0.5f, this.coins, this.coins * 2f, null, 0.25f, AudioFX.AudioFXType.FX_CASH_MACHINE);
            animatedActionDirector.AddAction(coinsCounterX2);
        }

        AnimatedActionAnimator buttonsAnimatior = new AnimatedActionAnimator(buttonsSection, "SHOW", "ButtonsSection_Show", 0.25f);
        animatedActionDirector.AddAction(buttonsAnimatior);

        animatedActionDirector.Init();
    }

    /// <summary>
    /// Queues the shorter loss sequence: tournament and coin sections, a coin count, then the
    /// buttons. The x2 offer appears only when coins were earned and a video is available; unlike a
    /// win, it does not check the tutorial.
    /// </summary>
    void SetupMatchLoosed()
    {
        _Init();

        AnimatedActionAnimator animatorTournamentSection = new AnimatedActionAnimator(tournamentSection, "SHOW", "TournamentSection_Show", 0.25f);
        animatedActionDirector.AddAction(animatorTournamentSection);

        AnimatedActionAnimator coinsSectionAnimator = new AnimatedActionAnimator(coinsSection, "SHOW", "CoinsSection_Show", 0.25f);
        animatedActionDirector.AddAction(coinsSectionAnimator);

        if (this.coins > 0f)
        {
            AnimatedActionCounterUI coinsCounter = new AnimatedActionCounterUI(this.lbCoins, numberFormat, 0.5f, 0f, coins, null, 0.25f, AudioFX.AudioFXType.FX_CASH_MACHINE);
            animatedActionDirector.AddAction(coinsCounter);

            if (Singleton<AdsManager>.instance.IsVideoRewardedAvailable())
            {
                AnimatedActionAnimator x2_Sticker = new AnimatedActionAnimator(x2ButtonAnimator, "SHOW", "CoinsCountX2_Show", 0.25f);
                animatedActionDirector.AddAction(x2_Sticker);

                AnimatedActionCounterUI coinsCounterX2 = new AnimatedActionCounterUI(this.lbCoinsX2, numberFormat, 0.5f, this.coins, this.coins * 2f, null, 0.25f, AudioFX.AudioFXType.FX_CASH_MACHINE);
                animatedActionDirector.AddAction(coinsCounterX2);
            }
        }

        AnimatedActionAnimator buttonsAnimatior = new AnimatedActionAnimator(buttonsSection, "SHOW", "ButtonsSection_Show", 0.25f);
        animatedActionDirector.AddAction(buttonsAnimatior);

        animatedActionDirector.Init();
    }

    /// <summary>
    /// Main entry: stores the match data, sets up the progress bar and labels, and runs the
    /// matching setup. tournamentProgress must be a valid index into the progress slices, because
    /// it is used to read the current slice directly.
    /// </summary>
    public void Init(int coins, Tournament tournament, Reward matchReward, int tournamentProgress, bool matchWon, int myTeamScore, int enemyTeamScore, bool isLastMatch, bool isTournamentCompleted)
    {
        this.coins = coins;
        this.tournament = tournament;
        this.matchReward = matchReward;
        this.isLastMatch = isLastMatch;
        this.isTournamentCompleted = isTournamentCompleted;

        this.tournamentProgressUI.Init(tournament);

        // A completed tournament redraws the whole progress bar; otherwise only the slices up to
        // the current progress are switched on.
        if (isTournamentCompleted)
        {
            this.tournamentProgressUI.UpdateGUI();
        }
        else
        {
            this.tournamentProgressUI.SwitchOnSlices(tournamentProgress);
        }

        this.currentMatchSlice = this.tournamentProgressUI.progressSlices[tournamentProgress];

        this.lbVictory.text = matchWon ? Singleton<LocalizationManager>.instance.GetLocalizedText(KEY_VICTORY) : Singleton<LocalizationManager>.instance.GetLocalizedText(KEY_LOSE);
        this.lbMyTeamScore.text = myTeamScore.ToString();
        this.lbEnemyTeamScore.text = enemyTeamScore.ToString();

        // The completed name is shown on the last match when it was won or the tournament was
        // already completed.
        this.lbTournamentName.text = isLastMatch && (matchWon || isTournamentCompleted) ? tournament.GetLocalizedTournamentCompleted() : tournament.GetLocalizedTournamentNotCompleted();

        // Next match is offered only when more matches remain and the game tutorial is passed.
        this.btNextMatch.SetActive(!isLastMatch && this.playerConfig.gameTutorialPassed);

        Action setup = null;

        if (matchWon)
        {
            setup = this.SetupMatchWon;
            // On a win the audio mixer moves to the win snapshot over half a second.
            this.matchWonSnapshot.TransitionTo(0.5f);
        }
        else
        {
            setup = this.SetupMatchLoosed;
        }

        setup();
    }

    void CheckTournamentProgress(int tournamentProgress)
    {
        for (int i = 0; i < tournamentProgress; i++)
        {
            this.tournamentProgressUI.progressSlices[i].color = this.dstColor;
        }
    }

    public void CoinsX2()
    {
        Singleton<AdsManager>.instance.ShowVideoRewarded(CoinsX2Callback, AdsManager.VideoRewardPlacement.MATCH_REWARD_X2);
    }

    /// <summary>
    /// Runs after the rewarded video: it shows an x2 sticker, counts the coins from their current
    /// value to double, and stores the extra half.
    /// </summary>
    private void CoinsX2Callback()
    {
        this.coinsSticker.Init("BONUS", "X2");
        AnimatedActionAnimator coinsStickerAction = new AnimatedActionAnimator(stickerCoinsBonusAnimator, "PASTE_STICKER", "Results_Sticker_01");
        AnimatedActionCounterUI coinsCounter = new AnimatedActionCounterUI(lbCoins, numberFormat, 0.75f, coins, 2f * coins, null, 0f, AudioFX.AudioFXType.FX_CASH_MACHINE, 0f);

        // The doubling is applied before the counter runs. The stored amount below is half the new
        // total, which equals the amount added. For example, 120 coins become 240 and 120 is
        // accumulated.
        coins *= 2f;

        // If the sequence has finished, a fresh director plays just the sticker and counter.
        // Otherwise both are inserted at the current position and the current action is skipped.
        // The counter is inserted before the sticker, so if each insert lands at the current
        // index, the sticker plays first, as in the fresh case.
        if (!animatedActionDirector.IsRunning())
        {
            animatedActionDirector = new AnimatedActionDirector();
            animatedActionDirector.AddAction(coinsStickerAction);
            animatedActionDirector.AddAction(coinsCounter);
            animatedActionDirector.Init();
        }
        else
        {
            animatedActionDirector.InsertOnCurrentIndex(coinsCounter);
            animatedActionDirector.InsertOnCurrentIndex(coinsStickerAction);
            animatedActionDirector.SkipCurrentAction();
        }

        this.playerEconomyModule.AccumulateHC((int)(coins*0.5f));

        this.currentActionIndex = 0;
        // Hides the x2 button so the bonus can be claimed only once.
        this.x2ButtonAnimator.gameObject.SetActive(false);
    }

    IEnumerator ActionAfterAFrame(Action action)
    {
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        action();
    }

    private void Update()
    {
        if (this.animatedActionDirector != null)
        {
            this.animatedActionDirector.UpdateState(Time.deltaTime);
        }
    }

    /// <summary>
    /// Skips the running sequence and stops the skip zone from catching further taps.
    /// </summary>
    public void SkipAnimations()
    {
        this.animatedActionDirector.Skip();
        this.graphicSkipZone.raycastTarget = false;
    }

    private void AnimationSequenceFinished()
    {

    }

    /// <summary>
    /// The scene change waits for the interstitial to finish, because it is passed as the ad's
    /// callback.
    /// </summary>
    public void GoToMainMenu()
    {
        Singleton<AdsManager>.instance.ShowInterstitial(_GoToMainMenu);
    }

    private void _GoToMainMenu()
    {
        // The flag passed to the scene loader is true while the menu tutorial has not been passed.
        Singleton<SceneLoader>.instance.GoToMainMenuFromGame(!playerConfig.menuTutorialPassed);
    }

    public void NextMatch()
    {
        Singleton<AdsManager>.instance.ShowInterstitial(_NextMatch);
    }

    /// <summary>
    /// Moves the tournament selection to the next timeline before reloading the game scene.
    /// </summary>
    private void _NextMatch()
    {
        this.tournamentsProgressionModule.SelectNextTimeline(tournament);
        Singleton<SceneLoader>.instance.GoToGameFromGame();
    }
}
