/*
 * Previews a reward by showing the coins, packs and cards groups only when their amount is
 * positive and writing each amount into its label, even when that label's group is hidden. The
 * single-kind overloads wrap their value in a Reward whose other parts are empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NeonSoccer;

public class NextRewardUI : MonoBehaviour
{
    [Header("GUI References")]
    public GameObject coinsReward;
    public Text lbCoins;
    public GameObject packsReward;
    public Text lbPacks;
    public GameObject cardsReward;
    public Text lbCards;

    public void UpdateGUI(Reward reward)
    {
        coinsReward.SetActive(reward.hc > 0);
        lbCoins.text = Converter.GetThousandsFormatted(reward.hc);

        packsReward.SetActive(reward.packs.Length > 0);
        lbPacks.text = reward.packs.Length.ToString();

        cardsReward.SetActive(reward.cards.Count > 0);
        lbCards.text = reward.cards.Count.ToString();
    }

    public void UpdateGUI(int hc)
    {
        UpdateGUI(new Reward(hc, new Pack[] { }));
    }

    public void UpdateGUI(Pack[] packs)
    {
        UpdateGUI(new Reward(0, packs));
    }

    public void UpdateGUI(List<Card> cards)
    {
        UpdateGUI(new Reward(0, new Pack[] { }, cards));
    }
}
