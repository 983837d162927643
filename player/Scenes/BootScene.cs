/*
 * Creates one Managers root and adds each manager under it. Modules, databases and assets are
 * loaded from Resources, and the same instances go to every manager that needs them. The player
 * config, the ads module and the daily rewards module are loaded once and shared. BillingManager
 * gets the same economy module reference that DataManager holds. PreStart is added last, outside
 * Managers, once the SceneLoader it points to exists.
 */
using UnityEngine;
using UnityEngine.Audio;

// Build index 0 (PreStart): the managers, which live for the whole run (this scene is never unloaded).
public static partial class Scenes
{
    static void BuildBoot()
    {
        string[] moduleNames = { "PlayerConfigModule", "PlayerEconomyModule", "PlayerProgressionModule", "CardsProgressionModule",
            "TournamentsProgressionModule", "DailyRewardsModule", "AdsModule" };
        string[] languages = { "en", "es", "fr", "pt" };
        string[] iapProducts = { "CoinsSmall", "CoinsBig" };
        // Prefixes "Modules/". It is used below both directly and as the method group passed to
        // ConvertAll, with T as Module.
        T Module<T>(string name) where T : Object => Build.Asset<T>("Modules/" + name);
        Transform managers = Build.Obj("Managers").transform;
        // PlayerConfig calls Build.Asset on each access, so it is read once here and the same
        // reference goes to every manager.
        PlayerConfigModule playerConfig = GameParts.PlayerConfig;
        AdsModule adsModule = Module<AdsModule>("AdsModule");
        DailyRewardsModule dailyRewards = Module<DailyRewardsModule>("DailyRewardsModule");

        DataManager data = Build.Add<DataManager>("DataManager", managers);
        // One TournamentsDatabase asset fills both fields.
        data.tournamentsDatabase = data.tournamentsModule = Build.Asset<TournamentsDatabase>("Tournaments/TournamentsDatabase");
        data.cardsDatabase = Build.Asset<CardsDatabase>("Cards/CardsDatabase");
        data.boostersDatabase = Build.Asset<BoostersDatabase>("Boosters/BoostersDatabase");
        data.playerEconomy = Module<PlayerEconomyModule>("PlayerEconomyModule");
        data.playerProgressionModule = Module<PlayerProgressionModule>("PlayerProgressionModule");
        data.cardsProgressionModule = Module<CardsProgressionModule>("CardsProgressionModule");
        data.playerConfigModule = playerConfig;
        data.adsModule = adsModule;
        // Seven modules, in moduleNames order. An asset that is absent or is not a Module makes
        // Asset throw.
        data.modules = System.Array.ConvertAll(moduleNames, Module<Module>);

        LocalizationManager localization = Build.Add<LocalizationManager>("LocalizationManager", managers);
        // The dictionaries are stored in the order en, es, fr, pt.
        localization.languagesDictionaries = System.Array.ConvertAll(languages, l => Build.Asset<LanguageDictionary>("Languages/" + l));
        localization.playerConfig = playerConfig;

        TimeManager time = Build.Add<TimeManager>("TimeManager", managers);
        time.dailyRewardsController = dailyRewards;
        time.adsModule = adsModule;
        time.playerConfig = playerConfig;

        NotificationManager notifications = Build.Add<NotificationManager>("NotificationManager", managers);
        notifications.dailyRewardsModule = dailyRewards;
        notifications.playerConfig = playerConfig;
        notifications.dailyRewardNotification = Build.Asset<Notification>("Notifications/DailyReward");

        AudioController audio = Build.Add<AudioController>("AudioController", managers);
        audio.playerConfig = playerConfig;
        audio.audioDatabase = Build.Asset<AudioDatabase>("Audio/AudioDatabase");
        AudioMixer mixer = new AudioMixer { name = "MainMixer" };
        // All five snapshots come from one mixer. The game scene later reaches that mixer again
        // through snapshotGameplay.audioMixer to find "MatchWon".
        audio.snapshotMenu = mixer.FindSnapshot("Menu");
        audio.snapshotGameplay = mixer.FindSnapshot("Gameplay");
        audio.snapshotMuted = mixer.FindSnapshot("Muted");
        audio.snapshotCOPPA = mixer.FindSnapshot("COPPA");
        audio.snapshotBetweenScenes = mixer.FindSnapshot("BetweenScenes");
        audio.AS_BackgroundMusic = GameParts.AudioSourceOf("AS_BackgroundMusic", audio.transform);
        audio.versusIn = GameParts.AudioSourceOf("versusIn", audio.transform);
        audio.chargeBall = GameParts.AudioSourceControllerOf("chargeBall", audio.transform);
        // A pool of ten controllers, named AudioSource0 to AudioSource9. Each has its own
        // AudioSource that does not play on awake.
        audio.audioSourcesControllers = new AudioSourceController[10];
        for (int i = 0; i < audio.audioSourcesControllers.Length; i++)
            audio.audioSourcesControllers[i] = GameParts.AudioSourceControllerOf("AudioSource" + i, audio.transform);

        AdsManager ads = Build.Add<AdsManager>("AdsManager", managers);
        ads.adsModule = adsModule;
        ads.playerConfig = playerConfig;
        Build.Add<AnalyticsManager>("AnalyticsManager", managers).playerConfig = playerConfig;

        BillingManager billing = Build.Add<BillingManager>("BillingManager", managers);
        // BillingManager gets the same economy module instance that DataManager holds.
        billing.playerEconomy = data.playerEconomy;
        // Two products, CoinsSmall then CoinsBig, each loaded from Store/.
        billing.iapStore.products = System.Array.ConvertAll(iapProducts, p => Build.Asset<IAPRC_Product>("Store/" + p));

        Build.Add<Backbutton>("Backbutton", managers);
        Build.Add<DeltaTimeController>("DeltaTimeController", managers);
        Build.Add<References>("References", managers);
        SceneLoader sceneLoader = Build.Add<SceneLoader>("SceneLoader", managers);
        sceneLoader.playerConfig = playerConfig;
        Build.Add<PreStart>("PreStart").sceneLoader = sceneLoader;
    }
}
