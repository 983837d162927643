/*
 * Shows, for each card a tournament requires, whether the player owns it. cardsLocked is indexed
 * in step with tournament.cardsToUnlock, so it needs at least as many slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentLockedElementsUI : MonoBehaviour
{    
    [Header("GUI References")]
    public CardLockedUI[] cardsLocked;

    public void UpdateGUI(Tournament tournament,CardsProgressionModule cardsProgressionModule)
    {
        for (int i = 0; i < tournament.cardsToUnlock.Length; i++)
        {
            NumberedCard card = tournament.cardsToUnlock[i];
            var ownedCard = cardsProgressionModule.IsOwnedCard(card);
            cardsLocked[i].UpdateGUI(card, ownedCard);
        }
    }
}
