/*
 * Keeps the player's card collection, owned booster packs and pending packs and cards, and moves
 * them to and from the saved game. OverwriteData rebuilds the runtime lists from saved IDs through
 * the card and booster databases, and UpdateSavedGame writes them back as IDs. Pending rewards
 * wait in the accumulated lists until an Apply method moves them into the collection or the owned
 * packs. Adding cards checks album completion, asks the tournaments module to refresh and raises
 * OnCardsAdded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Neon Soccer/Cards/Cards Progression Module")]
public class CardsProgressionModule : Module
{
  public delegate void OnPacksPurchasedCallback(int previousNumPacks, int currentNumPacks);
  public static event System.Action OnRemoveCard;
  public static event System.Action OnCardsAdded;
  public static event System.Action OnPackAdded;
  public static event System.Action OnPackRemoved;

  public TournamentsProgressionModule tournamentsProgression;

  public BoostersDatabase boostersDatabase;
  public PlayerConfigModule playerConfig;

  [Header("Cards")]
  public CardsDatabase cardsDatabase;
  /// <summary>
  /// One entry per distinct card, holding the number of copies owned and whether it has been
  /// viewed; lookups match on cardID.
  /// </summary>
  public List<CardCollectionEntry> cardsCollection;
  public List<Pack> ownedPacks;
  public List<Pack> accumulatedPacks;
  public List<Card> accumulatedCards;
  public List<Card> accumulatedSpecialCards;
  /// <summary>
  /// One-shot flag so that album completion is handled only the first time the collection reaches
  /// the full count; it is saved and restored with the rest of the data.
  /// </summary>
  public bool allCardsCollectedChecked;

  public override void Init ()
  {
    this.cardsCollection = new List<CardCollectionEntry>();
    this.ownedPacks = new List<Pack>();
    this.accumulatedPacks = new List<Pack>();
    this.accumulatedCards = new List<Card>();
    this.accumulatedSpecialCards = new List<Card>();
    this.allCardsCollectedChecked = false;
  }

  public override void OverwriteData ()
  {
    this.cardsCollection.Clear();
    for (int i = 0; i < this.savedGame.cardsSG.Count; i++)
    {
      GameState.CardSG cardSG = this.savedGame.cardsSG[i];
      // The cast requires every saved collection ID to resolve to a NumberedCard in the database.
      NumberedCard card = (NumberedCard)this.cardsDatabase.GetCardByID(cardSG.cardID);
      CardCollectionEntry newEntry = new CardCollectionEntry(card, cardSG.amount, cardSG.viewed);
      this.cardsCollection.Add(newEntry);
    }

    this.ownedPacks.Clear();
    for (int i = 0; i < this.savedGame.packsSG.Count; i++)
    {
      GameState.PackSG packSG = this.savedGame.packsSG[i];
      Pack pack = this.boostersDatabase.GetBoosterByID(packSG.packID);
      this.ownedPacks.Add(pack);
    }

    this.accumulatedPacks.Clear();
    for (int i = 0; i < this.savedGame.accumulatedPacksSG.Count; i++)
    {
      GameState.PackSG packSG = this.savedGame.accumulatedPacksSG[i];
      Pack pack = this.boostersDatabase.GetBoosterByID(packSG.packID);
      this.accumulatedPacks.Add(pack);
    }

    this.accumulatedCards.Clear();
    for (int i = 0; i < this.savedGame.accumulatedCardsSG.Count; i++)
    {
      string cardID = this.savedGame.accumulatedCardsSG[i];
      Card card = this.cardsDatabase.GetCardByID(cardID);
      this.accumulatedCards.Add(card);
    }

    this.accumulatedSpecialCards.Clear();
    for (int i = 0; i < this.savedGame.accumulatedSpecialCardsSG.Count; i++)
    {
      string cardID = this.savedGame.accumulatedSpecialCardsSG[i];
      Card card = this.cardsDatabase.GetCardByID(cardID);
      this.accumulatedSpecialCards.Add(card);
    }

    this.allCardsCollectedChecked = this.savedGame.allCardsCollectedChecked;
  }

  public override void UpdateSavedGame()
  {
    // While either tutorial is still pending, the saved game keeps its previous card data, so
    // progress made during the tutorial is not written out.
    if (!this.playerConfig.menuTutorialPassed || !this.playerConfig.gameTutorialPassed)
    {
      return;
    }

    this.savedGame.cardsSG.Clear();
    for (int i = 0; i < this.cardsCollection.Count; i++)
    {
      var cardSG = new GameState.CardSG(
        this.cardsCollection[i].card,
        this.cardsCollection[i].amount,
        this.cardsCollection[i].viewed);

      this.savedGame.cardsSG.Add(cardSG);
    }

    this.savedGame.packsSG.Clear();
    for (int i = 0; i < this.ownedPacks.Count; i++)
    {
      var packSG = new GameState.PackSG(this.ownedPacks[i]);
      this.savedGame.packsSG.Add(packSG);
    }

    this.savedGame.accumulatedPacksSG.Clear();
    for (int i = 0; i < this.accumulatedPacks.Count; i++)
    {
      var packSG = new GameState.PackSG(this.accumulatedPacks[i]);
      this.savedGame.accumulatedPacksSG.Add(packSG);
    }

    this.savedGame.accumulatedCardsSG.Clear();
    for (int i = 0; i < this.accumulatedCards.Count; i++)
    {
      string cardID = this.accumulatedCards[i].cardID;
      this.savedGame.accumulatedCardsSG.Add(cardID);
    }

    this.savedGame.accumulatedSpecialCardsSG.Clear();
    for (int i = 0; i < this.accumulatedSpecialCards.Count; i++)
    {
      string cardID = this.accumulatedSpecialCards[i].cardID;
      this.savedGame.accumulatedSpecialCardsSG.Add(cardID);
    }

    this.savedGame.allCardsCollectedChecked = this.allCardsCollectedChecked;
  }

  public bool AreThereUnviewedCards()
  {
    bool unviewed = false;
    for (int i = 0; i < this.cardsCollection.Count; i++)
    {
      if (!this.cardsCollection[i].viewed)
      {
        unviewed = true;
        break;
      }
    }

    return unviewed;
  }

  public bool IsNewCard(Card card)
  {
    bool newCard = true;

    CardCollectionEntry entry = this.GetCardCollectionEntryByCard(card);
    if (entry != null)
    {
      // A card counts as new when it is absent, or when it is unviewed and owned only once: amount
      // 1 and unviewed gives true, amount 2 gives false.
      newCard = !entry.viewed && entry.amount < 2;
    }

    return newCard;
  }

  public NumberedCard GetVideoCard()
  {
    NumberedCard card = this.cardsDatabase.GetRandomCardByRarity(
      new[]{
        CardRarity.Rarity.SPECIAL
      });

    return card;
  }

  #region PACKAGES

  public void AddPacks (Pack[] packs)
  {
    // A null array is ignored; otherwise OnPackAdded fires once per call, even for an empty array.
    if (packs != null)
    {
      for (int i = 0; i < packs.Length; i++)
      {
        this.ownedPacks.Add(packs[i]);
      }

      if (CardsProgressionModule.OnPackAdded != null)
      {
        CardsProgressionModule.OnPackAdded();
      }
    }
  }

  public void AccumulatePacks (Pack[] packs)
  {
    for (int i = 0; i < packs.Length; i++)
    {
      this.accumulatedPacks.Add(packs[i]);
    }
  }

  public void AccumulateCards (List<Card> cards)
  {
    for (int i = 0; i < cards.Count; i++)
    {
      this.accumulatedCards.Add(cards[i]);
    }
  }

  public void AccumulateSpecialCard (NumberedCard specialCard)
  {
    // Skips a card that is already in the collection or already pending in either accumulated
    // list, so this method never queues the same card twice.
    if (!this.IsOwnedCard(specialCard) && !this.IsAccumulatedCard(specialCard))
    {
      this.accumulatedSpecialCards.Add(specialCard);
    }
  }

  public void ApplySpecialCard (NumberedCard specialCard)
  {
    this.accumulatedSpecialCards.Remove(specialCard);
    this.AddCards(specialCard);
  }

  public void AlbumCompleted ()
  {
    // The card with number 0 is queued as a special card unless it is already owned or pending,
    // while the analytics event is logged on every call.
    NumberedCard albumCompletedCard = this.cardsDatabase.GetCardByNumber(0);
    if (!this.IsOwnedCard(albumCompletedCard) && !this.accumulatedSpecialCards.Contains(albumCompletedCard))
    {
      this.AccumulateSpecialCard(albumCompletedCard);
    }
    
    Singleton<AnalyticsManager>.instance.LogAlbumCompleted();
  }

  public void AllTournamentsCompleted ()
  {
    // Queues the card with number 1; AccumulateSpecialCard drops it if it is already owned or
    // pending.
    NumberedCard npcCard = this.cardsDatabase.GetCardByNumber(1);

    this.AccumulateSpecialCard(npcCard);
  }

  public List<NumberedCard> ApplyCardsAccumulated ()
  {
    // The database resolves the pending Card entries to NumberedCards, those are added to the
    // collection, the pending list is emptied, and the caller gets the resolved list.
    List<NumberedCard> appliedCards = this.cardsDatabase.GetCardsByCardsReward(this.accumulatedCards);
    this.AddCards(appliedCards.ToArray());
    this.accumulatedCards.Clear();
    return appliedCards;
  }

  public void ApplyPacksAccumulated ()
  {
    // AddPacks copies the list into an array before adding, so clearing the pending list
    // afterwards leaves the owned packs intact.
    this.AddPacks(this.accumulatedPacks);
    this.accumulatedPacks.Clear();
  }

  public void AddPacks (List<Pack> packs)
  {
    this.AddPacks(packs.ToArray());
  }

  public Pack PopPackage ()
  {
    // Packs are taken from the end of the list, last in first out; the list must hold at least one
    // pack, or the index is out of range.
    Pack pack = this.ownedPacks[this.ownedPacks.Count - 1];
    this.ownedPacks.RemoveAt(this.ownedPacks.Count - 1);

    if (CardsProgressionModule.OnPackRemoved != null)
    {
      CardsProgressionModule.OnPackRemoved();
    }

    Singleton<AnalyticsManager>.instance.LogOpenBooster(pack.packID);

    return pack;
  }

#endregion PACKAGES

#region CARDS

  public bool IsOwnedCard (int cardNumber)
  {
    Card card = this.cardsDatabase.GetCardByNumber(cardNumber);

    return this.IsOwnedCard(card);
  }

  public bool IsOwnedCard (Card card)
  {
    CardCollectionEntry cardCollectionEntry = this.GetCardCollectionEntryByCard(card);
    return cardCollectionEntry != null;
  }

  public bool IsAccumulatedCard(NumberedCard numberedCard)
  {
    bool inCards = this.accumulatedCards.Find(x => x.cardID == numberedCard.cardID) != null;
    bool inSpecials = this.accumulatedSpecialCards.Find(x => x.cardID == numberedCard.cardID) != null;
    return inCards || inSpecials;
  }

  public bool IsOwnedCards(Card[] cards)
  {
    bool ret = true;
    // Every card must be owned. An empty array returns true, and once one card fails, the && skips
    // the remaining lookups.
    for (int i = 0; i < cards.Length; i++)
    {
      ret = ret &&  this.IsOwnedCard(cards[i]);
    }
    return ret;
  }

  private void AddCard (NumberedCard card)
  {
    CardCollectionEntry cardCollectionEntry = this.GetCardCollectionEntryByCard(card);

    // A new entry starts at amount 0 and is incremented below, so the first copy leaves amount 1
    // and each duplicate adds one.
    if (cardCollectionEntry == null)
    {
      cardCollectionEntry = new CardCollectionEntry(card, 0, false);
      this.cardsCollection.Add(cardCollectionEntry);
    }
    cardCollectionEntry.amount++;

    // Checked after every single card, so completion fires on the card that reaches the count, and
    // the flag keeps AlbumCompleted from running again later.
    if (this.AllCardsCollected() && !this.allCardsCollectedChecked)
    {
      this.allCardsCollectedChecked = true;
      this.AlbumCompleted();
    }
  }

  private bool AllCardsCollected()
  {
    // Completion needs one fewer distinct entry than there are numbered cards in the database:
    // with 50 numbered cards, 49 owned entries satisfy it.
    return this.cardsCollection.Count >= this.cardsDatabase.numberedCards.Length - 1;
  }

  public void AddCards (NumberedCard card)
  {
    NumberedCard[] cards = new NumberedCard[] { card };
    this.AddCards(cards);
  }

  public void AddCards (NumberedCard[] cards)
  {
    // Tournament states are refreshed and OnCardsAdded is raised once per batch, after all cards
    // are added.
    for (int i = 0; i < cards.Length; i++)
    {
      this.AddCard(cards[i]);
    }

    this.tournamentsProgression.UpdateTournamentsStates();

    if (CardsProgressionModule.OnCardsAdded != null)
    {
      CardsProgressionModule.OnCardsAdded();
    }
  }

  public CardCollectionEntry GetCardCollectionEntryByCard (Card card)
  {
    CardCollectionEntry ret = null;
    for (int i = 0; i < this.cardsCollection.Count; i++)
    {
      // Linear search by cardID; the result stays null when the card is not in the collection.
      if (this.cardsCollection[i].card.cardID == card.cardID)
      {
        ret = this.cardsCollection[i];
        break;
      }
    }

    return ret;
  }

  public int GetCardsProgression ()
  {
    return this.cardsCollection.Count;
  }

  public string GetCardsProgressionStr ()
  {
    // Distinct owned cards over total numbered cards, for example "12/50".
    return this.GetCardsProgression() + "/" + this.cardsDatabase.numberedCards.Length;
  }

  public void GetAllCards ()
  {
    for (int i = 0; i < this.cardsDatabase.numberedCards.Length; i++)
    {
      // Uses the private AddCard, so owned cards gain another copy and no tournament refresh or
      // OnCardsAdded event follows.
      if (this.cardsDatabase.numberedCards[i].rarity.rarity != CardRarity.Rarity.GOLDEN)
      {
        this.AddCard(this.cardsDatabase.numberedCards[i]);
      }
    }
  }

#endregion CARDS
}
