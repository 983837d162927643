/*
 * Holds the card definitions, answers lookups by ID or by number, and performs weighted random
 * draws. A draw first gathers the numbered cards of the requested rarities, then picks one with
 * probability proportional to its rarity weight; GetRandomCard limits this to COMMON and SPECIAL.
 * Reward lists are resolved by swapping random placeholder cards for such draws.
 * UpdateCardsSprites fills the runtime sprites from an atlas once it has loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

[CreateAssetMenu(menuName = "Neon Soccer/Cards/Cards Database")]
public class CardsDatabase : ScriptableObject
{
    [Header("Cards")]
    public Card[] allCards;
    public NumberedCard[] numberedCards;
    [Header("Rarities")]
    public CardRarity[] rarities;
    [Header("Ohter referneces")]
    public CardsProgressionModule cardsProgressionModule;

    public void Init()
    {
    }


    public NumberedCard GetRandomCardByRarity(CardRarity.Rarity[] rarities)
    {
        List<NumberedCard> selectedCards = new List<NumberedCard>();

        for (int i = 0; i < rarities.Length; i++)
        {
            // A rarity listed twice adds its cards twice, doubling their share of the total
            // weight.
            NumberedCard[] cardsFiltered = Array.FindAll(numberedCards, x => x.rarity.rarity == rarities[i]);
            selectedCards.AddRange(cardsFiltered);
        }

        return GetRandomCard(selectedCards);
    }

    private NumberedCard GetRandomCard(List<NumberedCard> selectedCards)
    {
        NumberedCard selectedCard = null;

        int totalWeight = 0;
        for (int i = 0; i < selectedCards.Count; i++)
        {
            totalWeight += selectedCards[i].GetWeight();
        }

        // The integer Random.Range excludes its upper bound, so rand falls in 1..totalWeight.
        // Example: weights 5, 3, 2 give a total of 10; rand 7 becomes 2 after the first card and
        // -1 after the second, so the second card is chosen, and it wins for any rand from 6 to 8.
        int rand = UnityEngine.Random.Range(1, totalWeight + 1);

        for (int i = 0; i < selectedCards.Count; i++)
        {
            rand -= selectedCards[i].GetWeight();
            if (rand <= 0)
            {
                selectedCard = selectedCards[i];
                break;
            }  
        }

        // With an empty list totalWeight is 0, the selection loop never runs and null is returned.
        return selectedCard;
    }

    public NumberedCard GetRandomCard()
    {
        // GOLDEN is left out, so placeholders never resolve to golden cards.
        CardRarity.Rarity[] rarities =
        {
            CardRarity.Rarity.COMMON,
            CardRarity.Rarity.SPECIAL
        };

        return GetRandomCardByRarity(rarities);
    }

    public Card GetCardByID(string id)
    {
        Card result = null;
        for (int i = 0; i < this.allCards.Length; i++)
        {
            if (this.allCards[i].cardID.Equals(id))
            {
                result = this.allCards[i];
                break;
            }
        }
        return result;
    }

    public List<NumberedCard> GetCardsByCardsReward(List<Card> cardsReward)
    {
        List<NumberedCard> numberedCards = new List<NumberedCard>();

        for (int i = 0; i < cardsReward.Count; i++)
        {
            // Each reward entry is resolved again by ID against allCards before the placeholder
            // check.
            Card card = GetCardByID(cardsReward[i].cardID);

            if (card.IsRandomCard())
            {
                card = GetRandomCard();
            }

            // Every resolved card is cast to NumberedCard, so rewards must reference numbered
            // cards or the placeholder.
            numberedCards.Add((NumberedCard)card);
        }

        return numberedCards;
    }

    public NumberedCard GetCardByNumber(int cardNumber)
    {
        NumberedCard result = null;

        for (int i = 0; i < numberedCards.Length; i++)
        {
            NumberedCard nc = numberedCards[i];
            // Returns the first card with this number, or null if none matches.
            if (nc.number == cardNumber)
            {
                result = numberedCards[i];
                break;
            }
        }

        return result;
    }

    public void UpdateCardsSprites(SpriteAtlas cardsAtlas)
    {
        for (int i = 0; i < numberedCards.Length; i++)
        {
            // Sprites are looked up by name; collapsedCardSprite is a property that Unity does not
            // serialize, so it stays unset until this runs.
            Sprite cardSprite = cardsAtlas.GetSprite(numberedCards[i].collapsedCardSpriteName);
            numberedCards[i].collapsedCardSprite = cardSprite;
        }
    }

}
