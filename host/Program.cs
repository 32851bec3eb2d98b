// The start: does Unity's part for the game's scripts. It builds the main scene, logs in to the
// server stand-in, loads the save, starts the game, then runs frames and reads typed commands in
// place of the touch screen.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using ElbeTix;

public static class Program
{
    public static int Main(string[] args)
    {
        // The save format reads back DateTime.ToString().
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;

        EngineLoop.DataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? "userdata";
        Directory.CreateDirectory(EngineLoop.DataPath);
        EngineLoop.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        EngineLoop.SceneLoader = name => { if (name == "loading") { Boot(); } };

        Multiplayer.RoomServer.Start();
        Boot();
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        Commands.Run(input);
        // Leaving the app: the scripts lose focus, as on a phone (the game saves then).
        foreach (GameObject root in EngineLoop.Roots) { root.BroadcastMessage("OnApplicationFocus", false, SendMessageOptions.DontRequireReceiver); }
        return 0;
    }

    /// <summary>The login sequence: scene, server login, save, HUD, game start.</summary>
    public static void Boot()
    {
        EngineLoop.Reset();
        Scene.Build();
        GameServer.Login((error, message) => { });
        PXSave.UpdateStats(GameServer.playerStats);
        PXSave.cloudDataLoadRequest();
        PXHUD.instance.Init();
        PxTapGameControl.instance.StartGame();
        EngineLoop.Frame();
    }
}
