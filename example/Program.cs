/*
 * Runs the game's scripts from the command line: the first argument picks the menu scene or the
 * play scene, and each later argument is one step. A step applies its input, then advances frames
 * through Host: one frame for a button, key or coins step, one second of frames for a direction,
 * and S seconds for wait:S. After each step the scene's state is printed on one line. PrintMenu
 * and PrintPlay keep counts of what they have already shown, so each line lists only log messages
 * and animator triggers added since the previous print.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the engine's part. It builds a scene, runs its frames, feeds the buttons,
/// keys and axes given on the command line and prints what the screen would show after each step.
/// </summary>
public static class Program
{
    // The buttons of the menu scene that call MainMenu.BtnClick with their own name.
    static readonly string[] MenuButtons =
    {
        "btnPlay", "btnSetting", "LowQuality", "MidQuality", "HighQuality", "PlayPrevious", "btnYes", "btnNo",
        "btnBackSetting", "RemoveAds", "btnRateUs", "btnMore", "btnExit", "BtnUnlockAll", "BtnAchivement",
        "BtnChaseMode", "BtnDriveMode", "BtnShootMode", "BtnRaceMode", "BtnStuntMode", "BtFightMode",
        "BtOpenWorldMode", "BtnHome", "BtnbackMode", "BtnStore", "BtnStoreback",
    };

    /// <summary>
    /// Maps a direction step to an Input axis and the value it holds, so "left" sets Horizontal to
    /// -1.
    /// </summary>
    static readonly Dictionary<string, (string axis, float value)> Axes = new Dictionary<string, (string, float)>
    {
        ["up"] = ("Vertical", 1), ["down"] = ("Vertical", -1), ["left"] = ("Horizontal", -1), ["right"] = ("Horizontal", 1),
    };

    public static int Main(string[] args)
    {
        // The remaining arguments become the steps. Main returns 2 after printing usage and 0
        // after a run.
        if (args.Length > 0 && args[0] == "menu") RunMenu(args.Skip(1));
        else if (args.Length > 0 && args[0] == "play") RunPlay(args.Skip(1));
        else
        {
            Console.WriteLine("usage: menu [button | coins | level:N]...  or  play [throw | jump | Q | J | P | O | up | down | left | right | wait:S]...");
            return 2;
        }
        return 0;
    }

    static void RunMenu(IEnumerable<string> steps)
    {
        var menu = Scenes.Menu();
        // This first frame calls Start on the scene's behaviours before the start line is printed.
        Host.Frame(1f / 60);
        PrintMenu("start", menu);
        foreach (var step in steps)
        {
            // Button names must match exactly, case included. "level:3" calls LevelBtnClick(3),
            // while "level:x" fails the parse and is treated as unknown.
            if (MenuButtons.Contains(step)) menu.BtnClick(step);
            else if (step == "coins") menu.GetCoins();
            else if (step.StartsWith("level:") && int.TryParse(step.Substring(6), out int level)) menu.LevelBtnClick(level);
            else
            {
                Console.WriteLine($"{step}: unknown, skipped");
                // An unknown step neither advances a frame nor prints the state.
                continue;
            }
            Host.Frame(1f / 60);
            PrintMenu(step, menu);
        }
    }

    static void PrintMenu(string step, MainMenu menu)
    {
        var panels = new[] { menu.mainMenu, menu.menuStart, menu.settingPannel, menu.storePannel, menu.selectionPannel, menu.lostDataPannel, menu.achivement };
        Console.WriteLine($"{step}: panels [{string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name))}]"
            + $" | money {menu.moneyText.text} | quality {QualitySettings.names[QualitySettings.GetQualityLevel()]}"
            + $" | scene asked {SceneManager.asked ?? "-"} | url {Application.openedURL ?? "-"} | quit {(Application.quitAsked ? "asked" : "no")}");
        // Debug.logged keeps every message of the run, so skipping the first logShown prints only
        // those added by this step.
        foreach (var message in Debug.logged.Skip(logShown)) Console.WriteLine("  log: " + message);
        logShown = Debug.logged.Count;
    }

    static int logShown;

    static void RunPlay(IEnumerable<string> steps)
    {
        var rope = Scenes.Play();
        Host.Frame(1f / 60);
        PrintPlay("start", rope);
        foreach (var step in steps)
        {
            if (step == "throw" || step == "jump")
            {
                var button = step == "throw" ? "RayCasterBtn" : "jumpToGroundBtn";
                GameObject.Find(button).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                Host.Frame(1f / 60);
            }
            else if (Enum.TryParse(step, out KeyCode key) && step.Length == 1)
            {
                Input.keysDown.Add(key);
                // The key is down for this one frame only, because Host.Frame clears keysDown at
                // its end.
                Host.Frame(1f / 60);
            }
            else if (Axes.TryGetValue(step, out var axis))
            {
                // The axis is held for 60 frames and then cleared, so "up" pushes Vertical to 1
                // for one second.
                Input.axes[axis.axis] = axis.value;
                Host.Run(1);
                Input.axes.Clear();
            }
            else if (step.StartsWith("wait:") && float.TryParse(step.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                // The invariant culture makes "wait:0.5" parse the same on any locale. Run rounds
                // 0.5 × 60 to 30 frames, and a wait of 1/120 s or less runs no frame.
                Host.Run(seconds);
            }
            else
            {
                Console.WriteLine($"{step}: unknown, skipped");
                continue;
            }
            PrintPlay(step, rope);
        }
    }

    static int triggersShown;

    static void PrintPlay(string step, RopeThrowController rope)
    {
        // Triggers accumulate on the animator across steps, so triggersShown marks how many
        // earlier lines already printed.
        var triggers = rope.GetComponent<Animator>().triggers;
        var line = rope.GetComponent<LineRenderer>();
        // The rope's ends are positions 0 and 1 of the LineRenderer. The enemy is looked up by the
        // name Enemy on every print.
        Console.WriteLine($"{step}: hero {rope.transform.position} | triggers [{string.Join(", ", triggers.Skip(triggersShown))}]"
            + $" | rope {line.GetPosition(0)} to {line.GetPosition(1)} | enemy hp {GameObject.Find("Enemy").GetComponent<StatusInGame>().hp}");
        triggersShown = triggers.Count;
    }
}
