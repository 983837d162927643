/*
 * Shows how many packs the player owns, refreshing on enable and whenever PackCardsUI finishes a
 * drag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PacksInfoUI : MonoBehaviour
{
    public CardsProgressionModule cardsProgression;

    [Header("GUI Referneces")]
    public Text lbAmountPackages;
    public GameObject packsAvailable;
    public GameObject packsEmpty;

    private void OnEnable()
    {
        UpdateGUI();
    }

    public void UpdateGUI()
    {
        int numAvailablePacks = cardsProgression.ownedPacks.Count;
        // Exactly one of the two objects is active: the available view for one or more packs, the
        // empty view otherwise.
        packsAvailable.gameObject.SetActive(numAvailablePacks > 0);
        packsEmpty.gameObject.SetActive(numAvailablePacks <= 0);
        lbAmountPackages.text = "X"+ numAvailablePacks;
    }
}
