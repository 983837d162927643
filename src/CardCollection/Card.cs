/*
 * Base card asset identified by cardID; one reserved ID marks a random placeholder that pack and
 * reward code replace with a drawn card.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Cards/Card")]
public class Card : ScriptableObject
{
    private const string RANDOM_CARD_ID = "card_random";
    [Header("Card Fields")]
    public string cardID;

    public bool IsRandomCard()
    {
        return cardID == RANDOM_CARD_ID;
    }
}
