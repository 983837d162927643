/*
 * Parses the command line and starts a GamePlayer on a data folder and a time step. It then passes
 * the player each non-blank line from standard input or a commands file and prints what each call
 * returns.
 */
using System;
using System.IO;

// The start: `dotnet run --project player -- [--data FOLDER] [--step SECONDS] [COMMANDS_FILE]`
public static class Program
{
    public static int Main(string[] args)
    {
        string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NeonSoccer");
        float step = GamePlayer.DEFAULT_STEP;
        TextReader commands = Console.In;
        // Each --data or --step takes the next argument as its value. Any other argument becomes
        // the commands file, and the last one wins. The step is parsed with the invariant culture,
        // so "0.05" works in any locale.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data") dataFolder = args[++i];
            else if (args[i] == "--step") step = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
            else commands = new StreamReader(args[i]);
        }

        GamePlayer player = GamePlayer.Start(dataFolder, step);
        Console.WriteLine("Neon Soccer started (data in " + dataFolder + "). Commands: tap NAME, drag NAME X Y, wait SECONDS, back, show, pause, resume, quit");
        string line;
        while (!player.quit && (line = commands.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
                Console.Write(player.Run(line));
        }
        // If the input ends without a quit, one is still sent, so the player is shut down through
        // Run either way.
        if (!player.quit)
            player.Run("quit");
        return 0;
    }
}
