/*
 * Serializable records pairing a rarity name with a card count, gathered into a list that the
 * collection's constructor creates so AddEntry works on a new instance.
 */
using System.Collections.Generic;

[System.Serializable]
public class CardSimulateData
{
    public string rarity;
    public int numOfCards;

    public CardSimulateData()
    {
    }

}

[System.Serializable]
public class CardSimulateDataCollection
{
    public List<CardSimulateData> simulationData;

    public CardSimulateDataCollection()
    {
        this.simulationData = new List<CardSimulateData>();
    }

    public void AddEntry (CardSimulateData entry)
    {
        this.simulationData.Add (entry);
    }
}
