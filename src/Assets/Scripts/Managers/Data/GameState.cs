/*
 * Root object of the saved game: one serializable snapshot class per system, grouped in a single
 * object that `BinaryFormatter` writes and reads as a whole. `Init` gives every reference field a
 * fresh empty instance. Modules then write their live state into these fields before a save and
 * read them back after a load. `CopyFrom` moves a loaded instance's contents into the existing
 * object, so anything holding a reference to that object keeps seeing current data.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public partial class GameState
{
    /// <summary>
    /// `Header` only groups the fields in the Unity Inspector and has no effect on serialization.
    /// </summary>
    [Header("Data to save")]
    public  List<TournamentStateSG> unlockedTournamentsSG;
    public  string                  lastTournamentOpenID;
    public bool allTournamentsCompleted;
    public PlayerEconomySG          playerEconomySG;
    public PlayerProgressionSG      playerProgressionSG;
    public TimeManagerSG            timeManagerSG;
    public DailyRewardsControllerSG dailyRewardsControllerSG;
    public PlayerConfigSG           playerConfigSG;
    public List<CardSG>             cardsSG;
    public List<PackSG>             packsSG;
    public List<PackSG>             accumulatedPacksSG;
    public List<string>             accumulatedCardsSG;
    public List<string>             accumulatedSpecialCardsSG;

    public bool                     allCardsCollectedChecked;
    public List<UnlockedCharacterSG> unlockedCharacters;
    public string                   selectedCharacterID;
    public AdsModuleSG              adsModuleSG;
    
    /// <summary>
    /// Every list and nested object is created here, so modules never meet a null field before a
    /// save file has been loaded.
    /// </summary>
    public void Init()
    {
        unlockedTournamentsSG = new List<TournamentStateSG>();
        lastTournamentOpenID = string.Empty;
        allTournamentsCompleted = false;
        playerEconomySG = new PlayerEconomySG();
        playerProgressionSG = new PlayerProgressionSG();
        timeManagerSG = new TimeManagerSG();
        dailyRewardsControllerSG = new DailyRewardsControllerSG();
        playerConfigSG = new PlayerConfigSG();
        cardsSG = new List<CardSG>();
        packsSG = new List<PackSG>();
        accumulatedPacksSG = new List<PackSG>();
        accumulatedCardsSG = new List<string>();
        accumulatedSpecialCardsSG = new List<string>();
        allCardsCollectedChecked = false;
        unlockedCharacters = new List<UnlockedCharacterSG>();
        selectedCharacterID = string.Empty;
        adsModuleSG = new AdsModuleSG();
    }

    /// <summary>
    /// Assigns references, so the nested lists and objects become shared with `data` rather than
    /// duplicated. A field added to the class must also be added here, or its loaded value is
    /// dropped.
    /// </summary>
    public void CopyFrom(GameState data) {
        unlockedTournamentsSG = data.unlockedTournamentsSG;
        lastTournamentOpenID = data.lastTournamentOpenID;
        allTournamentsCompleted = data.allTournamentsCompleted;
        playerEconomySG = data.playerEconomySG;
        playerProgressionSG = data.playerProgressionSG;
        timeManagerSG = data.timeManagerSG;
        dailyRewardsControllerSG = data.dailyRewardsControllerSG;
        playerConfigSG = data.playerConfigSG;
        cardsSG = data.cardsSG;
        packsSG = data.packsSG;
        accumulatedPacksSG = data.accumulatedPacksSG;
        accumulatedCardsSG = data.accumulatedCardsSG;
        accumulatedSpecialCardsSG = data.accumulatedSpecialCardsSG;
        allCardsCollectedChecked = data.allCardsCollectedChecked;
        unlockedCharacters = data.unlockedCharacters;
        selectedCharacterID = data.selectedCharacterID;
        adsModuleSG = data.adsModuleSG;
    }

    /// <summary>
    /// Only the time snapshot is reset here. Each module sets its own defaults through
    /// `SetDefaultData`.
    /// </summary>
    public void CreateDefaultData()
    {
        timeManagerSG.SetDefaultValues();
    }

    [Serializable]
    public class DailyRewardsControllerSG
    {
        public int currentDailyIndex;
        public DailyRewardSG[] dailyRewards;

        public void SetDefaultValues(DailyRewardsModule dailyRewardsModule)
        {
            // Starts at -1, which is one below the first slot index 0.
            currentDailyIndex = -1;
            // The array is sized from the module's configured rewards so that save slot i matches
            // module reward i. Each slot starts inactive, with the initial timer of its reward.
            dailyRewards = new DailyRewardSG[dailyRewardsModule.dailyRewards.Length];

            for (int i = 0; i < dailyRewards.Length; i++)
            {
                dailyRewards[i] = new DailyRewardSG();
                dailyRewards[i].state = DailyReward.DailyRewardState.NOT_ACTIVE;
                dailyRewards[i].currentTimer = dailyRewardsModule.dailyRewards[i].GetInitialTimerInSeconds();
            }
        }

        /// <summary>
        /// There is no bounds check, so -1, or any index at or beyond the array length, throws.
        /// </summary>
        public DailyRewardSG GetDailyRewardSG(int index)
        {
            return dailyRewards[index];
        }
    }

    [Serializable]
    public class DailyRewardSG
    {
        public DailyReward.DailyRewardState state;
        public float currentTimer;

        public DailyRewardSG()
        {
            state = DailyReward.DailyRewardState.NOT_ACTIVE;
            currentTimer = 0f;
        }
    }

    [Serializable]
    public class PlayerEconomySG
    {
        public int sc;
        public int hc;
        public int accumHC;

        public PlayerEconomySG()
        {
            sc = 0;
            hc = 0;
            accumHC = 0;
        }

        /// <summary>
        /// Sets the same values as the constructor.
        /// </summary>
        public void SetDefaultValues()
        {
            sc = 0;
            hc = 0;
            accumHC = 0;
        }
    }

    [Serializable]
    public class PlayerProgressionSG
    {
        public int level;
        public int exp;

        /// <summary>
        /// The constructor leaves `level` at 0, while `SetDefaultValues` sets it to 1. An instance
        /// created by `Init` therefore reads level 0 until `SetDefaultValues` is called.
        /// </summary>
        public PlayerProgressionSG()
        {
            level = 0;
            exp = 0;
        }

        public void SetDefaultValues()
        {
            level = 1;
            exp = 0;
        }
    }

    [Serializable]
    public class PlayerConfigSG
    {
        public Language language;
        public bool gameTutorialPassed;
        public bool menuTutorialPassed;
        public bool coppaAccepted;
        public bool lowGraphicsSelected;
        public bool muted;
        public bool adsEnabled;

        /// <summary>
        /// Defaults are English with ads enabled, and every other flag false.
        /// </summary>
        public PlayerConfigSG()
        {
            language = Language.en;
            gameTutorialPassed = false;
            menuTutorialPassed = false;
            coppaAccepted = false;
            lowGraphicsSelected = false;
            muted = false;
            adsEnabled = true;
        }
    }

    [Serializable]
    public class TournamentStateSG
    {
        public string id;
        public int numberOfWonMatches;
        public int lastTimelineIndex;
        public bool viewed;

        public TournamentStateSG(string id, int numberOfWonMatches, int lastTimelineIndex, bool viewed)
        {
            this.id = id;
            this.numberOfWonMatches = numberOfWonMatches;
            this.lastTimelineIndex = lastTimelineIndex;
            this.viewed = viewed;
        }
    }

    [Serializable]
    public class CardSG
    {
        public string cardID;
        public int amount;
        public bool viewed;

        /// <summary>
        /// Only the card's ID string is stored, so the save holds no reference to the `Card`
        /// object. `card` must not be null.
        /// </summary>
        public CardSG(Card card, int amount, bool viewed)
        {
            cardID = card.cardID;
            this.amount = amount;
            this.viewed = viewed;
        }
    }

    [Serializable]
    public class PackSG
    {
        public string packID;

        /// <summary>
        /// As with cards, only the pack's ID is stored, and `pack` must not be null.
        /// </summary>
        public PackSG(Pack pack)
        {
            packID = pack.packID;
        }
    }

    [Serializable]
    public class UnlockedCharacterSG
    {
        public string id;
        public int indexShirtColor;
        public int indexNeonColor;

        public UnlockedCharacterSG(string id, int indexShirtColor, int indexNeonColor)
        {
            this.id = id;
            this.indexShirtColor = indexShirtColor;
            this.indexNeonColor = indexNeonColor;
        }
    }

    /// <summary>
    /// There is no constructor, so the timer starts at 0f.
    /// </summary>
    [Serializable]
    public class AdsModuleSG
    {
        public float currentTimerInterstitials;
    }
}
