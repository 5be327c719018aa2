// The host's part: the level scene as its scene file would hold it, and what the gameplay outside
// these scripts does (enemies die, the player is hit). The example and the tests share it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;

public static class LevelScene
{
    public static CustomContoller controller;

    // Comes from the menu, as the level selection leaves it: MainMusic kept, the level chosen and
    // the level after the next one locked. Loads the level as scene 2; a replay builds it anew.
    public static void Load(int levelNumber, int enemies, int headshots, int seconds, int coins)
    {
        Level level = new Level { NumOfEnemies = enemies, isHeadShootEnable = headshots > 0, HeadShoot = headshots, isEnableTime = seconds > 0, Time = seconds, CoinsOnComplete = coins };
        UnityEngine.Object.DontDestroyOnLoad(new GameObject("MainMusic"));
        GameManager.Instance.currentLevel = levelNumber;
        GameManager.Instance.TotalLevels = 30;
        PlayerPrefs.SetInt("currentLevel", levelNumber);
        PlayerPrefs.SetInt(NextLocked, 1);
        Engine.sceneLoaded = index =>
        {
            if (index == 2)
            {
                controller = Build(levelNumber, level);
            }
        };
        Application.LoadLevel(2);
    }

    // The pref that a win clears.
    public static string NextLocked
    {
        get { return "Level" + (GameManager.Instance.currentLevel + 2) + "Locked"; }
    }

    static CustomContoller Build(int levelNumber, Level level)
    {
        LevelManager manager = new GameObject("LevelManager").AddComponent<LevelManager>();
        manager.levelNumber = levelNumber;
        manager.currentLevel = level;
        GameObject fakeCamera = Make<Camera>("FakeCamera", true);
        fakeCamera.tag = "fakeCamera";
        Make("FakeCameraView", true, fakeCamera.transform);
        CustomContoller c = new GameObject("CustomContoller").AddComponent<CustomContoller>();
        c.totalEnemies = Make<Text>("TotalEnemies", true);
        c.EnemiesKilled = Make<Text>("EnemiesKilled", true);
        c.headShot = Make("HeadShot", false);
        c.HeadshotEneTotal = Make<Text>("HeadshotEneTotal", true);
        c.HeadShotEneKilled = Make<Text>("HeadShotEneKilled", true);
        c.timebg = Make("TimeBg", false);
        c.time = Make<Text>("Time", true);
        c.winDialog = Make<Image>("WinDialog", false).GetComponent<Image>();
        c.loseDialog = Make<Image>("LoseDialog", false).GetComponent<Image>();
        c.pauseDialog = Make<Image>("PauseDialog", false).GetComponent<Image>();
        c.healthbar = Make<Image>("HealthBar", true);
        c.rewardcoins = Make<Text>("RewardCoins", true);
        c.left = Make("Left", false);
        c.right = Make("Right", false);
        c.minimap = Make("Minimap", false);
        c.canvas_Org = Make("Canvas", false);
        c.FakeCamera = fakeCamera;
        c.panelInst = Make("PanelInstruction", false);
        c.weaponCamera = Make<Camera>("WeaponCamera", true);
        c.weaponCamera.GetComponent<Camera>().enabled = false;
        c.MainPlayer = Make<FPSPlayer>("MainPlayer", false);
        c.LevelStarts = Many("LevelStart", 10);
        c.spawnPointsPlayer = Many("SpawnPointPlayer", 10);
        c.EnemiesSpawn = Many("EnemiesSpawn", 18);
        c.DoorsCollider = Many("DoorsCollider", 14);
        // Levels 10 and up start the player that stands at spawn point 2 or 3.
        foreach (int i in new[] { 2, 3 })
        {
            Make<FPSPlayer>("Player", true, c.spawnPointsPlayer[i].transform);
        }
        return c;
    }

    // An enemy dies: counted, and its body left with a gun pickup and an arrow stuck in it.
    public static GameObject Kill(bool headshot)
    {
        CustomContoller.enemeydinoCounter++;
        if (headshot)
        {
            EnemiesCount.headShotCounter++;
        }
        GameObject body = Make<bl_MiniMapItem>("Body", true);
        body.AddComponent<RemoveBody>().GunPickup = Make("GunPickup", true, body.transform);
        ArrowObject arrow = Make<ArrowObject>("Arrow", true, body.transform).GetComponent<ArrowObject>();
        arrow.myRigidbody = arrow.gameObject.AddComponent<Rigidbody>();
        arrow.myRigidbody.isKinematic = true;
        arrow.myBoxCol = arrow.gameObject.AddComponent<BoxCollider>();
        arrow.myBoxCol.isTrigger = true;
        return body;
    }

    public static void Hit(float damage)
    {
        FPSPlayer.playerhealth -= damage;
    }

    // Frames of 0.1 s.
    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 10); i++)
        {
            Engine.Frame(0.1f);
        }
    }

    static GameObject Make(string name, bool active, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    static GameObject Make<T>(string name, bool active, Transform parent = null) where T : Component, new()
    {
        GameObject g = Make(name, active, parent);
        g.AddComponent<T>();
        return g;
    }

    static GameObject[] Many(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            GameObject g = Make(name + i, false);
            g.transform.position = new Vector3(i, 0, 0);
            return g;
        }).ToArray();
    }
}
