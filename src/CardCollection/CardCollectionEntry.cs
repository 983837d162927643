/*
 * Serializable record of one owned numbered card, with an amount and a flag for whether it has
 * been viewed.
 */
using System;
using UnityEngine;

[Serializable]
public class CardCollectionEntry
{
    public NumberedCard card;
    public int amount;
    public bool viewed;

    public CardCollectionEntry (NumberedCard card, int amount, bool viewed)
    {
        this.card = card;
        this.amount = amount;
        this.viewed = viewed;
    }
}
