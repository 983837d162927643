/*
 * Keeps the menu top bar's coin and pack labels in step with the economy: on enable it subscribes
 * to economy, store and pack events and refreshes both labels, and on disable it unsubscribes.
 * Update drives the two animated counters and the fade, which Show and Hide start with a 0.15 s
 * duration.
 */
using UnityEngine;
using UnityEngine.UI;
using NeonSoccer;

public class TopbarControllerUI : MonoBehaviour
{
    public PlayerProgressionModule playerProgressionModule;
    public PlayerEconomyModule playerEconomyModule;
    public CardsProgressionModule cardsProgressionModule;
    public MenuController menuController;
    public CoinsRewardAnimation coinsRewardAnimation;

    [Header("GUI References")]
    public Text lbHC;
    public AnimatedCounterUI animatedCurrency;
    public AnimatedCounterUI animatedBoosters;
    public Text lbPacksQuantity;
    public FadeUI fadeUI;

    private void OnEnable()
	{
		PlayerEconomyModule.OnBalanceChanged += OnBalanceChanged;
        OpenBoostersZone.OnPurchaseBoosterAnimationFinished += OnPurchaseBoosterAnimationFinished;
        CoinsRewardAnimation.OnPurchaseCoinsPackFinished += OnPurchaseCoinsPackFinished;
        CardsProgressionModule.OnPackRemoved += UpdateGUIPacks;
        InGameStore.OnIAPVCPurchased += OnIAPVCPurchased;
        UpdateGUIEconomy();
        UpdateGUIPacks();
    }

    private void OnDisable()
    {
        PlayerEconomyModule.OnBalanceChanged -= OnBalanceChanged;
        OpenBoostersZone.OnPurchaseBoosterAnimationFinished -= OnPurchaseBoosterAnimationFinished;
        CoinsRewardAnimation.OnPurchaseCoinsPackFinished -= OnPurchaseCoinsPackFinished;
        CardsProgressionModule.OnPackRemoved -= UpdateGUIPacks;
        InGameStore.OnIAPVCPurchased -= OnIAPVCPurchased;
    }

    public void UpdateGUIEconomy()
    {
        // Shows hc, the value the coin-pack animation counts.
        lbHC.text = playerEconomyModule.hc.ToString();
    }

    public void UpdateGUIPacks()
    {
        lbPacksQuantity.text = cardsProgressionModule.ownedPacks.Count.ToString();
    }

    void Update()
    {
        float dt = Time.deltaTime;

        // AnimatedCounterUI has no Update of its own, so its counters advance only through these
        // calls.
        animatedBoosters._Update(dt);
        animatedCurrency._Update(dt);
        fadeUI.UpdateFade(dt);
    }

	public void GoToOpenPacks()
	{
        // Opens the packs screen directly and, unlike the MenuController navigation methods,
        // registers no back action.
        menuController.GoToScreen(ScreenData.Screen.OPEN_BOOSTERS, true);
    }

    void OnBalanceChanged(int currentSC, int currentHC)
    {
    }

    /// <summary>
    /// The counter runs from the previous to the current value over counterAnimationTime with a
    /// 0.035 s bump; CurrencyAnimationFinished stops the coin sound when it ends.
    /// </summary>
    void OnPurchaseCoinsPackFinished(int previousHC, int currentHC, float counterAnimationTime, int visualUnits)
    {
        Singleton<AudioController>.instance.PlayFX(AudioFX.AudioFXType.FX_COINS_COLLECTED, true);
        animatedCurrency.OnPurchaseFinished(previousHC, currentHC, counterAnimationTime, visualUnits, 0.035f, CurrencyAnimationFinished);
    }

    void CurrencyAnimationFinished()
    {
        Singleton<AudioController>.instance.StopFX(AudioFX.AudioFXType.FX_COINS_COLLECTED);
    }

    void OnPurchaseBoosterAnimationFinished(int previousNumPacks, int currentNumPacks)
    {
        // Example: 3 packs becoming 5 gives 2 units, animated over 0.07 s.
        int units = currentNumPacks - previousNumPacks;
        animatedBoosters.OnPurchaseFinished(previousNumPacks, currentNumPacks, 0.07f, units, 0.035f, null);
        UpdateGUIEconomy();
    }

    void OnIAPVCPurchased(IAPVC_Product purchasedProduct)
    {
        UpdateGUIEconomy();
    }

    public void Show()
    {
        fadeUI.PrepareToFadeIn(0.15f);
    }

    public void Hide()
    {
        fadeUI.PrepareToFadeOut(0.15f);
    }
}
