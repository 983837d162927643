/*
 * Shows a reward split into separate steps, coins then boosters then cards, each step waiting for
 * the player to claim it before the next appears. Show builds a queue of show methods from the
 * reward's non-empty parts and starts a timer whose callback is NextAction. Update advances that
 * timer only in the WAITING_NEXT_REWARD state. NextAction takes the next show method off the
 * queue, and that method sets claimAction. Claim or ClaimX2 runs claimAction, which applies the
 * reward and returns through ClaimFinished to CheckQueueActions. That call either re-arms the
 * timer for the next step or closes the popup and runs the caller's callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NeonSoccer;

public class PopupAccumulatedRewards : GenericPopup
{
    /// <summary>
    /// Signature shared by the three claim methods; the flag is true only when the claim comes from
    /// the rewarded-video path.
    /// </summary>
    public delegate void ClaimActionDelegate(bool doubleReward);

    /// <summary>
    /// Sets the delay before each queued reward is shown; it fires NextAction and only counts down
    /// while the state is WAITING_NEXT_REWARD.
    /// </summary>
    public RealTimeTimer timerBetweenRewards;

    public CoinsRewardAnimationConfig smallConfig;
    public CoinsRewardAnimation coinsRewardAnimation;

    public OpenBoostersZone openBoosterZone;
    public PopUp_OpenPack popupOpenPack;

    public PlayerEconomyModule playerEconomyModule;
    public CardsProgressionModule cardsProgression;
    public CardsDatabase cardsDatabase;

    public Sprite[] prizesSprites;

    /// <summary>
    /// Reward being handed out, kept so the show and claim methods can read its coins, packs and
    /// cards.
    /// </summary>
    private Reward reward;
    /// <summary>
    /// When true, each claim method applies the amount already stored by the economy or cards
    /// modules instead of applying this reward's own values.
    /// </summary>
    private bool isAccumulated;


    /// <summary>
    /// Caller's callback, run once the queue is empty and the popup has started hiding.
    /// </summary>
    private Action actionOnClaim;

    /// <summary>
    /// Show methods still to run, in the order coins, boosters, cards; a part with no value is
    /// never enqueued.
    /// </summary>
    private Queue<Action> rewardsToClaim;

    /// <summary>
    /// Show method currently being displayed, taken from the queue by NextAction.
    /// </summary>
    private Action showAction;

    /// <summary>
    /// Claim method matching the reward on screen; each show method sets it before the player can
    /// press a claim button.
    /// </summary>
    private ClaimActionDelegate claimAction;

    /// <summary>
    /// Gates the timer: WAITING_NEXT_REWARD lets Update advance it, and SHOWING_REWARD freezes it
    /// while a reward is on screen.
    /// </summary>
    private State currentState;

    [Header("GUI Referneces")]
    public NextRewardUI nextRewardUI;
    public GameObject content;
    public ParticleSystem[] particlesSystems;
    public Image spCoinsPrize;
    public FadeUI fade;

    public GameObject accumulatedButtons;
    public GameObject dailyRewardButtons;

    public enum State
    {
        SHOWING_REWARD,
        WAITING_NEXT_REWARD,
    }

    #region Pop up implementation. Show each reward type
    /// <summary>
    /// Opens the popup with the coin amount and routes the next claim to ClaimCoins.
    /// </summary>
    private void ShowCoins()
    {
        base.Show();
        this.nextRewardUI.UpdateGUI(reward.hc);
        this.content.gameObject.SetActive(true);
        this.claimAction = this.ClaimCoins;
    }

    /// <summary>
    /// Opens the popup with the booster packs and routes the next claim to ClaimBoosters.
    /// </summary>
    private void ShowAccumulatedBoosters()
    {
        base.Show();
        this.content.gameObject.SetActive(true);
        this.nextRewardUI.UpdateGUI(reward.packs);
        this.claimAction = this.ClaimBoosters;
    }

    /// <summary>
    /// Opens the popup with the cards and routes the next claim to ClaimCards.
    /// </summary>
    private void ShowAccumulatedCards()
    {
        base.Show();
        this.content.gameObject.SetActive(true);
        this.nextRewardUI.UpdateGUI(reward.cards);
        this.claimAction = this.ClaimCards;
    }
    #endregion
    

    /// <summary>
    /// Entry point that stores the reward and callback, picks a button set, builds the queue and
    /// starts waiting for the first reward. The back button is disabled here and is re-enabled only
    /// in Close.
    /// </summary>
    public void Show(Reward reward, bool isAaccumulated, Action actionOnClaim)
    {
        Singleton<Backbutton>.instance.Disable();
        this.reward = reward;
        this.isAccumulated = isAaccumulated;
        this.actionOnClaim = actionOnClaim;
        
        bool hasCards = reward.cards.Count > 0;

        // With a rewarded video available, the x2 daily buttons show only for a non-accumulated
        // reward that has no cards. Any accumulated reward, or any reward with cards, gets the
        // accumulated buttons. Without a video the accumulated buttons always show.
        if (Singleton<AdsManager>.instance.IsVideoRewardedAvailable())
        {
            this.accumulatedButtons.SetActive(isAccumulated || hasCards);
            this.dailyRewardButtons.SetActive(!isAccumulated && !hasCards);
        }
        else
        {
            this.accumulatedButtons.SetActive(true);
            this.dailyRewardButtons.SetActive(false);
        }

        // Registers NextAction before the queue is built; it runs only after the timer has been
        // reset and counted down in Update.
        this.timerBetweenRewards.Init(NextAction);

        this.rewardsToClaim = new Queue<Action>();
        // split all reward types and store as actions to show it
        if (reward.hc > 0) { this.rewardsToClaim.Enqueue(this.ShowCoins); }
        if (reward.packs.Length > 0) { this.rewardsToClaim.Enqueue(this.ShowAccumulatedBoosters); }
        if (reward.cards.Count > 0) { this.rewardsToClaim.Enqueue(this.ShowAccumulatedCards); }

        // The object must be active before the timer starts, because Update is what advances the
        // timer.
        this.gameObject.SetActive(true);

        this.timerBetweenRewards.ResetTimer();
        this.currentState = State.WAITING_NEXT_REWARD;
        // Passing false skips any hide, since nothing is on screen yet. If the reward had no
        // coins, packs or cards, the queue is empty and the popup closes at once and runs the
        // callback.
        this.CheckQueueActions(false);
    }

    /// <summary>
    /// Decides what follows a claim. With rewards left, it hides the current one and, once the hide
    /// finishes, restarts the timer so NextAction shows the next. With none left, it hides, closes
    /// and runs the caller's callback.
    /// </summary>
    void CheckQueueActions(bool hidePreviousPopup)
    {
        if (this.rewardsToClaim.Count > 0)
        {
            // The state is set back to waiting only after the hide animation completes, so the
            // next reward cannot appear over the one that is closing.
            if (hidePreviousPopup)
            {
                this.Hide(delegate ()
                {
                    this.timerBetweenRewards.ResetTimer();
                    this.currentState = State.WAITING_NEXT_REWARD;
                });
            }
        }
        else
        {
            // Close runs after the hide finishes, while actionOnClaim runs straight away rather
            // than waiting for the hide.
            Hide(Close);

            if (actionOnClaim != null)
                actionOnClaim();
        }
    }

    #region General Claim with GUI
    /// <summary>
    /// Applies the coins, plays a coin burst and moves straight on to the next queued reward.
    /// </summary>
    void ClaimCoins(bool doubleReward)
    {
        if (isAccumulated)
        {
            playerEconomyModule.ApplyAccumulated();
        }
        else
        {
            Reward modifiedReward = new Reward();
            modifiedReward.hc = this.reward.hc;
            Singleton<DataManager>.instance.ApplyReward(modifiedReward, doubleReward);
        }

        // The burst counts up to the player's current balance from that balance minus the claimed
        // amount. For example, 50 coins doubled gives a start 100 below the balance.
        this.coinsRewardAnimation.RandomBurst(this.smallConfig, this.playerEconomyModule.hc - (doubleReward ? 2 : 1) * this.reward.hc, this.playerEconomyModule.hc, OnStartCounter);
        this.ClaimFinished();
    }

    /// <summary>
    /// Applies the booster packs and plays the open animation with the pack count, doubled when the
    /// video was watched. For example, 2 packs claimed with x2 gives 4.
    /// </summary>
    void ClaimBoosters(bool doubleReward)
    {
        if (isAccumulated)
        {
            cardsProgression.ApplyPacksAccumulated();
        }
        else
        {
            Reward modifiedReward = new Reward();
            modifiedReward.packs = this.reward.packs;
            Singleton<DataManager>.instance.ApplyReward(modifiedReward, doubleReward);
        }

        this.openBoosterZone.PlayAnimation(1, (doubleReward ? 2 : 1) * this.reward.packs.Length);

        this.ClaimFinished();
    }

    /// <summary>
    /// Unlike coins and boosters, cards finish asynchronously: ClaimFinished is subscribed to the
    /// pack popup's flip-end event, which continues the queue once the cards are flipped.
    /// </summary>
    void ClaimCards(bool doubleReward)
    {
        PopUp_OpenPack.OnFlippingCardsEnd += this.ClaimFinished;
        NumberedCard videoCard = null;
        List<NumberedCard> cardsAchieved = null;

        if (isAccumulated)
        {
            cardsAchieved = cardsProgression.ApplyCardsAccumulated();
        }
        else
        {
            cardsAchieved = this.cardsDatabase.GetCardsByCardsReward(reward.cards);
            this.cardsProgression.AddCards(cardsAchieved.ToArray());
        }
        // An extra random card is handed to the pack popup alongside the achieved cards.
        videoCard = cardsDatabase.GetRandomCard();

        this.popupOpenPack.ShowCardsNoBooster(cardsAchieved.ToArray(), videoCard);
        // This popup hides without a callback; the pack popup now owns the screen until its
        // flip-end event fires.
        this.Hide();
    }
    #endregion

    public void Claim()
    {
        this.claimAction(false);
    }

    /// <summary>
    /// The doubled claim runs only from the rewarded-video callback, so the reward is not applied
    /// if the video is not shown.
    /// </summary>
    public void ClaimX2()
    {
        Singleton<AdsManager>.instance.ShowVideoRewarded(
            delegate ()
            {
                this.claimAction(true);
            }
            , AdsManager.VideoRewardPlacement.DAILY_REWARD_X2);
    }


    private void ClaimFinished()
    {
        this.CheckQueueActions(true);
    }

    private void FlipCardFinished()
    {
        this.ClaimFinished();
    }
    

    /// <summary>
    /// Final teardown after the last hide: deactivates the popup and gives control back to the back
    /// button.
    /// </summary>
    private void Close()
    {
        this.gameObject.SetActive(false);
        Singleton<Backbutton>.instance.Enable();
    }

    private void OnStartCounter()
    {
    }

    #region Timers and Update for multiple reward claims
    /// <summary>
    /// Waits one frame, prepares the fade and then runs the show action.
    /// </summary>
    IEnumerator ActionAfterFrame(Action action)
    {
        yield return null;
        this.fade.PrepareToFade(0f, 0.6f, 0.25f, false);
        action();
    }

    /// <summary>
    /// Timer callback: takes the next show method, queues it to run a frame later with a popup
    /// sound, and freezes the timer. The queue is never empty here, because the timer only restarts
    /// when CheckQueueActions has found it non-empty.
    /// </summary>
    private void NextAction()
    {
        this.showAction = this.rewardsToClaim.Dequeue();
        Action rewardAction = delegate () 
        {
            this.showAction();
            Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_OPEN_PURCHASE_POPUP, false);
        };

        StartCoroutine(this.ActionAfterFrame(rewardAction));

        this.currentState = State.SHOWING_REWARD;
    }

    /// <summary>
    /// The fade advances every frame, while the between-rewards timer advances only while waiting.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        fade.UpdateFade(Time.deltaTime);

        // code to check how timers to claim his gift
        if (this.currentState == State.WAITING_NEXT_REWARD)
        {
            this.timerBetweenRewards.Update(Time.deltaTime);
        }
    }
    #endregion

    /// <summary>
    /// Drops the static flip-end subscription so a later card flip does not call back into an
    /// inactive popup.
    /// </summary>
    private void OnDisable()
    {
        PopUp_OpenPack.OnFlippingCardsEnd -= this.ClaimFinished;
    }
}
