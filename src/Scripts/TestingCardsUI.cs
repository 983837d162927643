/*
 * Initializes the pack with the cards database on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestingCardsUI : MonoBehaviour 
{
    public CardsDatabase cardsDatabase;
    public Pack pack;

    void Start()
    {
        pack.Init(cardsDatabase);
    }
}
