/*
 * Holds the pack definitions and gives each one the card database in Init, which
 * Pack.GenerateCards needs for random draws. Lookups return the first pack with a matching packID,
 * or null.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Cards/Boosters Database")]
public class BoostersDatabase : ScriptableObject
{
    public CardsDatabase cardsDatabase;
    public Pack[] boosters;

    public void Init()
    {
        for (int i = 0; i < this.boosters.Length; i++)
        {
            this.boosters[i].Init(this.cardsDatabase);
        }
    }

    public Pack GetBoosterByID(string packID)
    {
        Pack pack = null;
        for (int i = 0; i < this.boosters.Length; i++)
        {
            if (this.boosters[i].packID == packID)
            {
                pack = this.boosters[i];
                break;
            }
        }

        return pack;
    }

    /// <summary>
    /// Get a list of boosters nums long with the id of the boosterID
    /// </summary>
    public Pack[] GetBoosters(int numBoosters, string boosterID)
    {
        // Every slot holds the same Pack instance; with an unknown ID every slot is null, and a
        // count of zero gives an empty array.
        Pack[] boosters = new Pack[numBoosters];

        for (int i = 0; i < boosters.Length; i++)
        {
            boosters[i] = GetBoosterByID(boosterID);
        }

        return boosters;
    }
}
