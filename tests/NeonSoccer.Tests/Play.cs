using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the player, in a data folder of its own, and reads what the player shows.
public static class Play
{
    static Play()
    {
        // Set in the static constructor, so it is in place before the first Start of any test in
        // this assembly.
        Environment.SetEnvironmentVariable("NEON_SOCCER_NTP_SERVERS", "127.0.0.1");
    }

    public static string NewFolder()
    {
        // A new GUID folder on every call, so no test reads a save left by another.
        return Path.Combine(Path.GetTempPath(), "neonsoccer-tests", Guid.NewGuid().ToString("N"));
    }

    public static GamePlayer Start(string folder)
    {
        return GamePlayer.Start(folder);
    }

    public static string Do(this GamePlayer player, params string[] commands)
    {
        // Joins each command's output in order; an empty string means no command printed anything.
        return string.Concat(commands.Select(player.Run));
    }

    // A returning player: consent given and both tutorials passed, saved with what `setup` adds; then a new start.
    public static GamePlayer ReturningPlayer(string folder, Action<DataManager> setup = null)
    {
        Start(folder);
        DataManager data = Singleton<DataManager>.instance;
        data.playerConfigModule.AcceptCOPPA();
        data.CheckCOPPAState();
        data.playerConfigModule.PassGameTutorial();
        data.playerConfigModule.PassMenuTutorial();
        if (setup != null)
            setup(data);
        // UpdateSavedGame runs before SaveData so the file written holds the consent, tutorials
        // and setup changes.
        data.UpdateSavedGame();
        data.SaveData();
        // The second start is the game that loads that file; the first one never read it.
        return Start(folder);
    }

    public static DataManager Data
    {
        get { return Singleton<DataManager>.instance; }
    }

    public static void NoErrors()
    {
        Assert.Empty(Engine.errors);
    }
}
