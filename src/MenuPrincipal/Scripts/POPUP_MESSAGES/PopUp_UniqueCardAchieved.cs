/*
 * Shows one special card with a localized body and grants it through the cards progression module
 * when the player claims it. ShowCard sets up the labels, card view and fade and then opens the
 * popup. Claim applies the card first, then hides, and after the hide closes the popup, re-enables
 * the back button and runs the caller's callback.
 */
using System;
using UnityEngine.UI;

public class PopUp_UniqueCardAchieved : GenericPopup
{
    public Text lbTitle;
    public Text lbBody;
    public CardInfo cardInfo;

    public CardsProgressionModule cardsProgression;

    public UnityEngine.GameObject fade;

    private NumberedCard card;

    private Action actionOnClaim;

    /// <summary>
    /// The back button stays disabled from here until Close runs after the claim's hide animation.
    /// </summary>
    public void ShowCard(NumberedCard card, string localizedBodyText, Action actionOnClaim)
    {
        Singleton<Backbutton>.instance.Disable();

        this.actionOnClaim = actionOnClaim;
        this.fade.SetActive(true);
        this.card = card;
        // The title is the card's localized title followed by an exclamation mark.
        this.lbTitle.text = card.GetLocalizedTitle() + "!";
        this.lbBody.text = localizedBodyText;
        this.cardInfo.Init(card);

        this.gameObject.SetActive(true);

        base.Show();
    }

    /// <summary>
    /// The card is applied before the hide animation starts, and the callback runs only after the
    /// popup has been torn down.
    /// </summary>
    public void Claim()
    {
        cardsProgression.ApplySpecialCard(card);
        this.Hide(() =>
        {
            this.Close();

            if (actionOnClaim != null)
                actionOnClaim();
        });
        
    }

    private void Close()
    {
        Singleton<Backbutton>.instance.Enable();
        this.fade.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
