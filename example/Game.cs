// The engine's part: loads the scene, runs frames, and turns typed lines into the player's taps and
// button presses, answering with what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>One frame, 50 a second.</summary>
    public const float FrameTime = 0.02f;

    public static void Start()
    {
        Engine.Builder = Scene.Build;
        Engine.LoadScene();
        Engine.Frame(FrameTime);
    }

    /// <summary>Runs one typed line; returns what changed on screen, or everything for show.</summary>
    public static string Run(string line)
    {
        var before = Screen();
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "tap":
                UnityEngine.Object.FindObjectOfType<SceneStats>().TargetEnemyStats.gameObject.SendMessage("OnMouseDown");
                break;
            case "press":
                var wrong = Press(words[1], words[2], words.ElementAtOrDefault(3));
                if (wrong != null) return wrong + "\n";
                break;
            case "lang":
                UnityEngine.Object.FindObjectOfType<UIManager>().Lang.value = int.Parse(words[1]);
                break;
            case "touch":
                foreach (var pickup in UnityEngine.Object.FindObjectsOfType<TouchObjCoins>().Cast<Component>()
                    .Concat(UnityEngine.Object.FindObjectsOfType<ChestBonus>()))
                    pickup.gameObject.SendMessage("OnMouseDown");
                break;
            case "hover":
                foreach (var coin in UnityEngine.Object.FindObjectsOfType<Coins>()) coin.gameObject.SendMessage("OnMouseOver");
                break;
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "pause":
                Engine.Pause(true);
                break;
            case "resume":
                Engine.Pause(false);
                break;
            case "show":
                return string.Join("\n", Screen().Select(p => p.Key + ": " + p.Value)) + "\n";
            case "quit":
                Engine.Pause(true);
                return "";
            default:
                return "unknown line: " + line + "\n";
        }
        var scene = UnityEngine.Object.FindObjectOfType<SceneManager>();
        Engine.Frame(FrameTime);
        // A reloaded scene starts in the next frame.
        if (!scene) Engine.Frame(FrameTime);
        var after = Screen();
        return string.Concat(after.Where(p => !before.TryGetValue(p.Key, out var v) || v != p.Value).Select(p => p.Key + ": " + p.Value + "\n")
            .Concat(before.Keys.Where(k => !after.ContainsKey(k)).Select(k => k + ": (gone)\n")));
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Engine.Frame(FrameTime);
    }

    /// <summary>Presses a button or toggle that calls that public method of the named object; returns what
    /// was wrong when there is no such object or method.</summary>
    static string Press(string objectName, string method, string arg)
    {
        var target = GameObject.Find(objectName);
        if (target == null) return "no object " + objectName;
        foreach (var component in target.GetComponents())
        {
            var m = component.GetType().GetMethod(method);
            if (m == null) continue;
            var args = m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            m.Invoke(component, args);
            return null;
        }
        return objectName + " has no " + method;
    }

    // Texts are named by their place under the canvas, e.g. WindowHeroes/Comrade0/TextCost.
    static string Path(Transform t) => t.parent == null ? t.gameObject.name : t.parent.parent == null && t.parent.gameObject.name == "UIManager" ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;

    /// <summary>What the screen shows: every active text, the open windows, the music and the pickups.</summary>
    public static SortedDictionary<string, string> Screen()
    {
        var screen = new SortedDictionary<string, string>(StringComparer.Ordinal);
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (text.text != null) screen[Path(text.transform)] = text.text;
        var ui = UnityEngine.Object.FindObjectOfType<UIManager>();
        if (ui == null) return screen;
        var windows = new[] { ("Heroes", ui.WindowHeroesOpen), ("Pets", ui.WindowPetOpen), ("Spells", ui.WindowSpellOpen), ("Statistics", ui.WindowStatisticsOpen) }
            .Where(w => w.Item2).Select(w => w.Item1)
            .Concat(new[] { ui.WindowOptions, ui.WindowDescription, ui.WindowCountingCoinsIdleTime, ui.WindowRestart, ui.WindowRewardChest, ui.ButtonRewardChest }
                .Where(w => w.activeInHierarchy).Select(w => w.name));
        screen["Windows"] = string.Join(", ", windows);
        screen["Music"] = ui.SceneManager.BackgroundAudio.AudioSource.isPlaying ? "playing" : "off";
        screen["Background"] = ui.SceneManager.ChangeBackgroundLocation.Background.sprite?.name;
        screen["Pickups"] = string.Join(", ", UnityEngine.Object.FindObjectsOfType<TouchObjCoins>().Select(p => p.name)
            .Concat(UnityEngine.Object.FindObjectsOfType<ChestBonus>().Select(c => c.name)));
        return screen;
    }
}
