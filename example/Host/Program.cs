// The start: starts the game-server stand-in on this machine, points the game at it, registers
// the scene builders, loads scene 0 and runs frames, printing the game's log.
// Usage: dotnet run --project example/Host [-- --frames N]
using System;
using System.Threading;
using GameServer;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = -1;
            int index = Array.IndexOf(args, "--frames");
            if (index >= 0 && index + 1 < args.Length)
            {
                frames = int.Parse(args[index + 1]);
            }
            using (GameServerStandIn server = new GameServerStandIn(EngineHost.ResourcesRoot))
            {
                server.Start();
                Console.WriteLine("game server stand-in at " + server.BaseUrl + ", data folder " + Application.persistentDataPath);
                Scenes.Register(server.BaseUrl);
                EngineHost.LoadScene(0);
                for (int frame = 0; frames < 0 || frame < frames; frame++)
                {
                    EngineHost.RunFrame();
                    if (frames < 0)
                    {
                        Thread.Sleep(16);
                    }
                }
            }
            return 0;
        }
    }
}
