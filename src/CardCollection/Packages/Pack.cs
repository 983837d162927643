/*
 * Pack definition whose packCards lists one card per slot. GenerateCards keeps fixed cards and
 * replaces each random placeholder with a COMMON or SPECIAL draw from the CardsDatabase set by
 * Init, so Init must run first whenever the pack holds placeholders.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Cards/Pack")]
public class Pack : ScriptableObject
{
    public string packID;
    public string title;
    public Sprite packImage;

    public Card[] packCards;

    private int sumOfWeights;

    private CardsDatabase cardsDatabase;

    public void Init(CardsDatabase cardsDatabase)
    {
        this.cardsDatabase = cardsDatabase;
    }

    public NumberedCard[] GenerateCards()
    {
        NumberedCard[] resultCards = new NumberedCard[packCards.Length];

        for (int i = 0; i < packCards.Length; i++)
        {
            Card card = null;
            if (packCards[i].IsRandomCard())
            {
                card = cardsDatabase.GetRandomCard();
            }
            else
            {
                card = packCards[i];
            }      

            // Every slot is cast to NumberedCard, so fixed entries must be numbered cards.
            resultCards[i] = (NumberedCard)card;

        }

        return resultCards;
    }

}
