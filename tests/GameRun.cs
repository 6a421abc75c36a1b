using System;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Plays the scenes as the example builds them: a fresh database, taps, frames.</summary>
public static class GameRun
{
    private static bool _registered;

    /// <summary>Opens the title on a fresh database, after prepare has set up its rows.</summary>
    public static void Title(Action prepare = null, int seed = 1)
    {
        TestEnv.FreshData();
        new DBAccess().accessTest();   // creates the database
        prepare?.Invoke();
        UnityEngine.Random.InitState(seed);
        DG.Tweening.DOTween.KillAll();
        if (!_registered) { Scenes.Register(); _registered = true; }
        GlobalData global = GameObject.Find("ObjGlobalData")?.GetComponent<GlobalData>();
        if (global != null)
        {
            global.serviceIsOn = true;
            global.viewMovieAd = global.returnTitleDispInterstitial = global.returnTitleDispPleaseReview = false;
        }
        AdfurikunUtility.instance.bannerAd[0].visible = true;
        Host.Errors.Clear();
        Scenes.Boot();
        Host.Run(1f);
    }

    /// <summary>Starts a game from the title and waits for the reels.</summary>
    public static void Game(Action prepare = null, int seed = 1)
    {
        Title(prepare, seed);
        Tap("ObjTitleTap", "tapStart");
        Host.Run(3f);
        Assert.Equal("GameScene", Host.ActiveScene);
    }

    public static void Tap(string objectName, string method, string argument = null)
    {
        Assert.True(Program.Tap(objectName, method, argument));
        Host.Run(Program.TapTime);
        Assert.Empty(Host.Errors);
    }

    /// <summary>Presses and releases the three stop buttons, left to right.</summary>
    public static void StopReels()
    {
        foreach (string reel in new[] { "L", "C", "R" })
        {
            Tap("ObjMainTapManager", "tapStop" + reel);
            Tap("ObjMainTapManager", "tapUpStop" + reel);
        }
    }

    public static T Get<T>(string objectName) { return Host.FindAny(objectName).GetComponent<T>(); }
    public static string Text(string objectName) { return Get<TMP_Text>(objectName).text; }
    public static bool Shown(string objectName) { GameObject go = Host.FindAny(objectName); return go != null && go.activeInHierarchy; }
    /// <summary>Runs test SQL on the game's database, values bound as $0, $1 ...</summary>
    public static void Sql(string sql, params object[] values)
    {
        string path = Path.Combine(Application.persistentDataPath, GlobalData.DB_NM);
        using (var connection = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + path + ";Pooling=False"))
        {
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("$" + i, values[i]);
            command.ExecuteNonQuery();
        }
    }

    /// <summary>What the stand-ins and Debug.Log print while the action runs.</summary>
    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter captured = new StringWriter();
        Console.SetOut(captured);
        try { action(); } finally { Console.SetOut(console); }
        return captured.ToString();
    }
}
