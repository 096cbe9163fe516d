using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays on the example's scene with a save folder of its own.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string Folder = Directory.CreateTempSubdirectory("clicker").FullName;
    /// <summary>The one file that the game saves in the test's folder.</summary>
    protected string SavePath => Directory.GetFiles(Folder).Single();

    protected SceneTest()
    {
        Application.persistentDataPath = Folder;
        Application.systemLanguage = SystemLanguage.English;
        Advertisement.Result = ShowResult.Finished;
        UnityEngine.Random.InitState(1);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    public void Dispose() => Directory.Delete(Folder, true);

    /// <summary>Starts the game, after a save edited by the test if it gives one.</summary>
    protected void Start(Action<PlayerStats.Save> edit = null)
    {
        if (edit != null)
        {
            if (Directory.GetFiles(Folder).Length == 0) { Game.Start(); Game.Run("quit"); }
            var save = JsonUtility.FromJson<PlayerStats.Save>(File.ReadAllText(SavePath));
            edit(save);
            File.WriteAllText(SavePath, JsonUtility.ToJson(save));
        }
        Game.Start();
    }

    protected static string Show(string key) => Game.Screen().TryGetValue(key, out var v) ? v : null;
    protected static string Run(params string[] lines) => string.Concat(lines.Select(Game.Run));
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static PlayerStats Player => Find<PlayerStats>();
    protected static SceneStats Stats => Find<SceneStats>();
}

public static class Taps
{
    /// <summary>Taps until the current enemy dies; returns the taps it took.</summary>
    public static int Kill()
    {
        var enemy = UnityEngine.Object.FindObjectOfType<SceneStats>().TargetEnemyStats;
        int taps = 0;
        while (enemy) { Game.Run("tap"); taps++; }
        return taps;
    }
}
