/*
 * Holds a list of clash entries and finds the entry for a given pair of player types.
 */
using UnityEngine;


public class ClashImagesSO : ScriptableObject
{
    public Clash[] clashes;

    /// <summary>
    /// Linear search that returns the first entry whose types match in the given order, or null
    /// when none does. The pair is ordered, so (A, B) does not match an entry stored as (B, A).
    /// </summary>
    public Clash GetClashByPlayerType(SoccerPlayerType myType, SoccerPlayerType enemyType)
    {
        Clash clash = null;

        for (int i = 0; i < clashes.Length; i++)
        {
            if (clashes[i].myType == myType && clashes[i].enemyType == enemyType)
            {
                clash = clashes[i];
                break;
            }
        }

        return clash;
    }
}
