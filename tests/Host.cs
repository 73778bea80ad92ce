using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using Xunit;

// Starts the game through the example's scene builders on a save folder of its own, and plays the
// player's part as the example does.
static class Host
{
    static string saveDir;

    // prepare sets Main's fields for a save written before the start; restart keeps the last save.
    public static void Boot(Action prepare = null, int seed = 1, bool restart = false)
    {
        EngineLoop.Reset();
        if (!restart)
            saveDir = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", saveDir);
        ResetMain();
        typeof(MyIAPManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        if (prepare != null)
        {
            // A save is always written after the start stamped these.
            Main.lastLostLife = DateTime.Now.ToLongTimeString();
            Main.lastRestockShop = DateTime.Now.AddHours(-1).ToLongTimeString();
            prepare();
            Save.PlayerPrefs();
            ResetMain();
        }
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        Scenes.Start();
        Assert.True(Scenes.WaitMainPage());
        EngineLoop.Run(0.5f);
    }

    static readonly FieldInfo[] fields = typeof(Main).GetFields(BindingFlags.Public | BindingFlags.Static);
    static Dictionary<FieldInfo, object> defaults;

    // Main's values before any test runs.
    [ModuleInitializer]
    internal static void KeepDefaults()
    {
        defaults = fields.ToDictionary(f => f, f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null));
    }

    // Main's static fields back to the values the game starts with.
    public static void ResetMain()
    {
        foreach (FieldInfo f in fields)
            f.SetValue(null, defaults[f] is Array a ? a.Clone() : defaults[f]);
        Main.myWorld = new DC.World(9, 26);
    }

    public static DCManager Game { get { return DCManager.Instance; } }

    // A button: a public method of the script on an active object, then the frames after it.
    public static void Press<T>(string method, params object[] args) where T : Component
    {
        T script = EngineLoop.AllObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).First();
        try
        {
            typeof(T).GetMethods().First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(script, args);
        }
        catch (TargetInvocationException e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        EngineLoop.Run(0.5f);
    }

    // A tap on dig-grid tile x,y (1-based), then time for the hero to walk and strike.
    public static void Tap(int x, int y)
    {
        Game.o_GameTiles[x - 1, y - 1].SendMessage("OnMouseDown");
        EngineLoop.Run(1f);
    }

    public static Tile TileAt(int x, int y)
    {
        return Game.o_GameTiles[x - 1, y - 1].GetComponent<Tile>();
    }

    // The text shown by the first active object of that name.
    public static string Text(string name)
    {
        GameObject go = EngineLoop.AllObjects.First(g => g.name == name && g.activeInHierarchy);
        return go.GetComponents<TMP_Text>()[0].text;
    }

    public static bool Shown(string name)
    {
        return EngineLoop.AllObjects.Any(g => g.name == name && g.activeInHierarchy);
    }

    public static void NoErrors()
    {
        Assert.Empty(EngineLoop.Errors);
    }
}
