// The start: plays the level scene from standard input, one command a line, and prints what the
// player would see after each. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;

// Arguments come in order: level, enemies, headshots, seconds, coins, weapons; a missing one is 0.
// For example, "3 2 0 0 40" plays level 3 with two enemies, no clock and 40 reward coins.
int Arg(int i) => i < args.Length ? int.Parse(args[i]) : 0;
// Kept so that Status can tell, frames later, which bodies still exist and which pickups and
// arrows have left them.
List<GameObject> bodies = new List<GameObject>(), pickups = new List<GameObject>();
List<ArrowObject> arrows = new List<ArrowObject>();

SelectionScene.WeaponCounter = Arg(5);
LevelScene.Load(Arg(0), Arg(1), Arg(2), Arg(3), Arg(4));
// One 0.1 s frame runs Start and a first Update before the start line.
LevelScene.Wait(0.1f);
Console.WriteLine("start: " + Status());

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    const BindingFlags declared = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
    // DeclaredOnly keeps inherited methods, such as MonoBehaviour's, from counting as buttons.
    MethodInfo button = typeof(CustomContoller).GetMethod(words[0], declared) ?? typeof(GameManager).GetMethod(words[0], declared);
    float amount = 0;
    // The invariant culture makes "wait 1.5" a second and a half on any machine.
    bool number = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out amount);
    if (words[0] == "wait" && number)
    {
        LevelScene.Wait(amount);
    }
    else if (words[0] == "kill" || words[0] == "headshot")
    {
        GameObject body = LevelScene.Kill(words[0] == "headshot");
        bodies.Add(body);
        pickups.Add(body.GetComponent<RemoveBody>().GunPickup);
        arrows.AddRange(body.GetComponentsInChildren<ArrowObject>(true));
    }
    else if (words[0] == "hit" && number)
    {
        LevelScene.Hit(amount);
    }
    else if (button != null && button.GetParameters().Length == words.Length - 1 && words.Skip(1).All(word => bool.TryParse(word, out _)))
    {
        // Every argument must parse as a bool and match the parameter count, so "replay true"
        // calls replay(true). The controller is read now, since a replay replaces it.
        object target = button.DeclaringType == typeof(GameManager) ? GameManager.Instance : LevelScene.controller;
        button.Invoke(target, words.Skip(1).Select(word => (object)bool.Parse(word)).ToArray());
    }
    else
    {
        Console.WriteLine("unknown command: " + line);
        // No frame and no status line follow.
        continue;
    }
    // The next frame shows what the command did.
    if (words[0] != "wait")
    {
        // wait ran its own frames; one more would add 0.1 s.
        LevelScene.Wait(0.1f);
    }
    Console.WriteLine(line + ": " + Status());
}

string Status()
{
    CustomContoller c = LevelScene.controller;
    string hud = "no level";
    // A controller destroyed by a scene load tests false.
    if (c)
    {
        string dialogs = string.Join(",", new[] { c.winDialog, c.loseDialog, c.pauseDialog }.Where(d => d.gameObject.activeSelf).Select(d => d.gameObject.name));
        hud = $"clock {Text(c.time)} kills {Text(c.EnemiesKilled)}{Text(c.totalEnemies)} headshots {Text(c.HeadShotEneKilled)}{Text(c.HeadshotEneTotal)}"
            + $" health {c.healthbar.GetComponent<Image>().fillAmount:0.##} dialogs {(dialogs == "" ? "none" : dialogs)} reward {Text(c.rewardcoins)}";
    }
    // A pickup counts as released once it has no parent; an arrow must also be falling.
    return hud + $" | timeScale {Time.timeScale} scene {SceneManager.loadedName} music {(SoundManager.Instance.gameObject.GetComponent<AudioSource>().isPlaying ? "on" : "off")}"
        + $" Coins {PlayerPrefs.GetInt("Coins")} Lives {PlayerPrefs.GetInt("Lives")} levelbonus {PlayerPrefs.GetInt("levelbonus")} {LevelScene.NextLocked} {PlayerPrefs.GetInt(LevelScene.NextLocked)}"
        + $" | bodies {bodies.Count(b => b)} arrows released {arrows.Count(a => a && a.transform.parent == null && a.falling)}"
        + $" pickups released {pickups.Count(p => p && p.transform.parent == null)}";
}

string Text(GameObject g) => g.GetComponent<Text>().text;
