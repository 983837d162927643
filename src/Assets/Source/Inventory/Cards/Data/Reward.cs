/*
 * Serializable bundle of sc and hc amounts, booster packs, cards and an ads flag. Constructors
 * that take packs store the given array as it is and leave sc at zero; the others start with an
 * empty pack array and an empty card list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NeonSoccer
{
  [System.Serializable]
  public class Reward
  {
    public int sc;
    public int hc;
    public Pack[] packs;
    public List<Card> cards;
    public bool disableAds;

    public Reward()
    {
      sc = 0;
      hc = 0;
      cards = new List<Card>();
      packs = new Pack[] { };
    }

    public Reward(int sc, int hc)
    {
      this.sc = sc;
      this.hc = hc;
      this.cards = new List<Card>();
      this.packs = new Pack[] { };
    }
    
    public Reward(int hc, Pack[] packs)
    {
      this.hc = hc;
      this.packs = packs;
      this.cards = new List<Card>();
    }

    public Reward(int hc, Pack[] packs, List<Card> cards)
    {
      this.hc = hc;
      this.packs = packs;
      this.cards = cards;
    }
  }
}
