/*
 * Orders cards by number when both are NumberedCards; for any other pair it returns -1, which
 * places x first.
 */
using System.Collections.Generic;
using UnityEngine;

public class CompareByCardNumber : IComparer<Card>
{
    public int Compare (Card x, Card y)
    {
        int result = -1;

        if ((x is NumberedCard) && (y is NumberedCard))
        {
            NumberedCard cardA = (NumberedCard)x;
            NumberedCard cardB = (NumberedCard)y;
            result = cardA.number.CompareTo(cardB.number);
        }

           
        
        return result;
    }
   
}
