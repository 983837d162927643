/*
 * Startup and persistence hub for the saved game. `Awake` builds a fresh `GameState`, lets each
 * module fill in defaults, initializes the managers, applies that state, then loads the save file
 * from `persistentDataPath` and applies it again. On pause or quit, time is frozen, every module
 * writes its live state into `savedGame`, and the whole object is written with `BinaryFormatter`.
 * Reading goes through a binder that accepts only `GameState`, its nested types, enums,
 * primitives, strings and arrays or lists of these. A missing file is created from the current
 * state, and an unreadable one is copied to a .bak file before being replaced.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO; // and this, if you want to use FileStream class

public class DataManager : Singleton<DataManager> {

    const string TAG = "DataManager";
    public bool initialized { get; set; }

    public enum AppState
    {
        ACTIVE,
        SHOWING_AD,
        FOCUS_LOST
    }

    public TournamentsDatabase tournamentsDatabase;
    public CardsDatabase cardsDatabase;
    public BoostersDatabase boostersDatabase;

    public PlayerEconomyModule playerEconomy;
    public PlayerProgressionModule playerProgressionModule;
    public CardsProgressionModule cardsProgressionModule;
    public TournamentsDatabase tournamentsModule;
    public PlayerConfigModule playerConfigModule;

    const string STATE_FILE_NAME = "gameData.dat";

    public GameState savedGame;
    public bool firstMatchOnSesionPassed;

    [Header("Ads")]
    public bool showingAd;
    public AdsModule adsModule;
    [Header("Modules")]
    public Module[] modules;

	// Use this for initialization
	void Awake () {
        // Restricts input to one touch at a time.
        Input.multiTouchEnabled = false;
        showingAd = false;

        Init();
        // The subscription lets an ad's pause and resume skip the time catch-up in
        // `OnApplicationPause`.
        adsModule.RegisterToOnShowingAd(OnShowingAd);

        StartCoroutine(WaitUntilAllManagerInitalized());
	}

    void OnApplicationPause(bool pause)
    {
        if(pause)
        {
            TimeManager.instance.ApplicationPause();
            UpdateSavedGame();
            SaveData();
        }
        else
        {
            // A resume caused by an ad does not apply elapsed time. The flag is then cleared for
            // the next pause.
            if (!showingAd)
                TimeManager.instance.ApplicationResume();

            showingAd = false;
        }
    }

    void OnApplicationQuit()
    {
        // Time is frozen first so the saved ticks include the time played up to now.
        TimeManager.instance.ApplicationPause();

        UpdateSavedGame();
        SaveData();
    }

    void OnShowingAd()
    {
        showingAd = true;
    }

    public void Init()
    {
        // The order matters: defaults, manager init, first overwrite, load (which overwrites again
        // on success), then the COPPA check. If loading fails, the state applied by the first
        // `OverwriteData` stays in use.
        savedGame = new GameState();
        savedGame.Init();

        SetDefaultData();
        InitManagers();
        OverwriteData();
        LoadData();
        CheckCOPPAState();

        initialized = true;
    }

    private void SetDefaultData() {
        savedGame.CreateDefaultData();

        // The base `Module.SetDefaultData` stores the `savedGame` reference in each module. The
        // system language is then chosen here, before `LocalizationManager.Init`, and later
        // replaced by the stored language during `OverwriteData`.
        for (int i=0; i < modules.Length; i++)
            modules[i].SetDefaultData(savedGame);      

        // Get system language settings
        LocalizationManager.instance.SelectSystemLanguage();
    }

    private void InitManagers()
    {
        for (int i=0 ; i < modules.Length; i++)
            modules[i].Init();

        // `TimeManager.Init` reads `DataManager.instance.savedGame`, so `savedGame` must already
        // exist at this point.
        TimeManager.instance.Init();
        LocalizationManager.instance.Init();
        NotificationManager.instance.Init();

        boostersDatabase.Init();
        cardsDatabase.Init();
    }

    public void AccumulateReward(NeonSoccer.Reward reward)
    {
        playerEconomy.AccumulateHC(reward.hc);
        cardsProgressionModule.AccumulatePacks(reward.packs);
        cardsProgressionModule.AccumulateCards(reward.cards);
    }

    public void ApplyReward(NeonSoccer.Reward reward, bool doubleReward)
    {
        // `doubleReward` picks between the single and the doubled application of the same reward.
        if (doubleReward)
        {
            ApplyRewardX2(reward);
        }
        else
            ApplySingleReward(reward);
    }

    public void ApplySingleReward(NeonSoccer.Reward reward)
    {
        cardsProgressionModule.AddPacks(reward.packs);
        playerEconomy.DepositSC(reward.sc);
        playerEconomy.DepositHC(reward.hc);

        if (reward.disableAds)
            playerConfigModule.DisableAds();
    }

    public void ApplyRewardX2(NeonSoccer.Reward reward)
    {
        // Soft and hard currency are doubled. The packs are doubled by adding one "booster_normal"
        // booster per original pack, so 2 packs become 4.
        playerEconomy.DepositSC(reward.sc * 2);
        playerEconomy.DepositHC(reward.hc * 2);

        List<Pack> packs = new List<Pack>();
        packs.AddRange(reward.packs);
        packs.AddRange(boostersDatabase.GetBoosters(reward.packs.Length, "booster_normal"));

        cardsProgressionModule.AddPacks(packs);
    }

    public void UpdateSavedGame()
    {
        for (int i = 0; i < modules.Length; i++)
            modules[i].UpdateSavedGame();     
    }

    public void SaveData()
    {
        string destination = System.IO.Path.Combine(Application.persistentDataPath, STATE_FILE_NAME);
        FileStream file;

        // Truncate empties an existing file, so a shorter new save leaves no old bytes behind.
        if (System.IO.File.Exists(destination))
            file = System.IO.File.Open(destination, FileMode.Truncate);
        else
            file = System.IO.File.Create(destination);

        // Binary formatter to write in the file
        BinaryFormatter bf = new BinaryFormatter();
        // Put the data into the file
        bf.Serialize(file, savedGame);
        // Close the file
        file.Close();
    }
    /// <summary>
    /// Reads the save into the existing `savedGame` and reapplies it. A missing file writes the
    /// current defaults, and any other failure keeps a .bak copy and writes the current state.
    /// </summary>
    private void LoadData()
    {
        try
        {
            // Build destination
            string destination = System.IO.Path.Combine(Application.persistentDataPath, STATE_FILE_NAME);

            // Open file with FileStream
            using FileStream file = System.IO.File.Open(destination, FileMode.Open);
            // Open binary formatter
            BinaryFormatter bf = new BinaryFormatter();
            // The binder rejects any type outside the save-game set before it is created.
            bf.Binder = new SaveDataBinder();

            // Deserialize file
            GameState loadedState = (GameState)bf.Deserialize(file);

            // Copy loaded state into game state
            savedGame.CopyFrom(loadedState);

            // Close the file
            file.Close();

            // `CopyFrom` updated `savedGame` in place, so the references held by modules and
            // `TimeManager` stay valid. `OverwriteData` then pushes the loaded values into them.
            OverwriteData();
        }
        catch (FileNotFoundException)
        {
            // On first launch there is no file yet, so the default state is written.
            SaveData();
        }
        catch (System.Exception e)
        {
            // Also reached when the binder rejects a type. The existing .bak is overwritten, then
            // the file is rewritten from the current state.
            string destination = System.IO.Path.Combine(Application.persistentDataPath, STATE_FILE_NAME);
            Debug.LogError(TAG + ": the saved game can't be read, kept as " + STATE_FILE_NAME + ".bak: " + e.Message);
            System.IO.File.Copy(destination, destination + ".bak", true);
            SaveData();
        }
    }

    private void OverwriteData()
    {
        for (int i = 0; i < modules.Length; i++)
            modules[i].OverwriteData();

        TimeManager.instance.OverwriteData();
        LocalizationManager.instance.OverwriteData();
    }

    /// <summary>
    /// Always returns true, so the coroutine calls `CheckPlayerConfig` on its first step, within
    /// `Awake`.
    /// </summary>
    private bool CheckAllManagersInitialized()
    {
        return true;
    }

    /// <summary>
    /// Ads services and analytics are initialized only after COPPA has been accepted.
    /// </summary>
    public void CheckCOPPAState()
    {
        if (playerConfigModule.coppaAccepted)
        {
            adsModule.InitAdsServices();
            AnalyticsManager.instance.Init();
        }
    }

    private IEnumerator WaitUntilAllManagerInitalized()
    {
        while (!CheckAllManagersInitialized())
        {
            yield return null;
        }

        CheckPlayerConfig(false);
    }

    public void CheckPlayerConfig(bool coppaJustAccepted)
    {
        playerConfigModule.CheckQualityConfig();
    }

    // Only lets the saved game's own data types be read back from the save file
    private class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves the assembly-qualified name. An unknown or disallowed type throws
        /// `SerializationException`, which aborts deserialization.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
                throw new SerializationException("Type not allowed in saved game: " + typeName);
            return type;
        }

        /// <summary>
        /// Arrays and `List&lt;T&gt;` are judged by their element type, so `List&lt;CardSG&gt;`
        /// passes because `CardSG` is declared inside `GameState`. Only types nested directly in
        /// `GameState` count, and a type like `Dictionary` is rejected.
        /// </summary>
        private static bool IsAllowed(System.Type type)
        {
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return IsAllowed(type.GetGenericArguments()[0]);
            return type == typeof(GameState) || type.DeclaringType == typeof(GameState) ||
                   type.IsEnum || type.IsPrimitive || type == typeof(string);
        }
    }

}
