// The start: does the engine's part for the main scene. It builds the scene, starts the stand-in
// game server at ServerURL.address, runs frames on simulated time and reads the commands in
// Commands.cs on standard input, until the input ends or the game quits.
//   dotnet run --project example -- [options] [categories.json]
//   --prefs FILE        the PlayerPrefs file (playerprefs.txt)
//   --screen WxH        the screen size (1080x1920)
//   --server-data FILE  the stand-in server's records (gameserver.json)
//   --no-server         run without the game server
//   --offline           the device reports the network as not reachable
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = "playerprefs.txt", serverData = "gameserver.json";
        string categories = Path.Combine(AppContext.BaseDirectory, "categories.json");
        bool withServer = true;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--prefs": prefs = args[++i]; break;
                case "--screen":
                    string[] size = args[++i].Split('x');
                    Screen.width = int.Parse(size[0]);
                    Screen.height = int.Parse(size[1]);
                    break;
                case "--server-data": serverData = args[++i]; break;
                case "--no-server": withServer = false; break;
                case "--offline": Application.internetReachability = NetworkReachability.NotReachable; break;
                default: categories = args[i]; break;
            }
        }
        PlayerPrefs.UseFile(prefs);
        bool quit = false;
        Application.quitting += () => quit = true;
        using (GameServer server = withServer ? new GameServer(ServerURL.address, serverData) : null)
        {
            MainScene.Build(MainScene.ReadCategories(categories));
            Engine.Frame(1 / 60f);
            string line;
            while (!quit && (line = Console.ReadLine()) != null)
            {
                Commands.Run(line);
            }
        }
    }
}
