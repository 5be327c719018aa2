/*
 * Plays levels through LevelScene and checks, frame by frame, what the player would see: each
 * level's layout, the HUD and clock, win and lose dialogs with their rewards, pause, revive by
 * video, the dialog buttons' scenes and the clearing of dead bodies. Play resets the static world
 * first. Time moves only through LevelScene.Wait and Engine.Frame, so each assertion sits at a
 * known moment of play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    static CustomContoller Play(int level, int enemies, int headshots = 0, int seconds = 0, int coins = 0, int weapons = 0)
    {
        Engine.Reset();
        SelectionScene.WeaponCounter = weapons;
        // Engine.Reset clears objects, routines and prefs but not this static counter.
        EnemiesCount.headShotCounter = 0;
        LevelScene.Load(level, enemies, headshots, seconds, coins);
        // After this frame the controller has run Start and shows the HUD, and play is at 0.1 s.
        LevelScene.Wait(0.1f);
        return LevelScene.controller;
    }

    static string Text(GameObject g)
    {
        return g.GetComponent<Text>().text;
    }

    static bool Music()
    {
        return SoundManager.Instance.gameObject.GetComponent<AudioSource>().isPlaying;
    }

    [Fact]
    public void LevelStartPlacesThePlayerAndOpensItsSpawners()
    {
        CustomContoller c = Play(5, 3, headshots: 2);

        // Find returns only active, living objects, so the menu's MainMusic must be gone or hidden
        // once the level starts.
        Assert.False(GameObject.Find("MainMusic"));
        Assert.Equal(1, Time.timeScale);
        // The totals carry a leading slash, so Status prints kills and total side by side, as in
        // 2/3.
        Assert.Equal("/3", Text(c.totalEnemies));
        Assert.True(c.headShot.activeSelf);
        Assert.Equal("/2", Text(c.HeadshotEneTotal));
        Assert.True(c.LevelStarts[5].activeSelf);
        Assert.False(c.LevelStarts[4].activeSelf);
        Assert.True(c.MainPlayer.activeSelf);
        Assert.Equal(c.spawnPointsPlayer[5].transform.position, c.MainPlayer.transform.position);
        Assert.True(c.EnemiesSpawn.Take(7).All(g => g.activeSelf));
        Assert.False(c.EnemiesSpawn[7].activeSelf);
        Assert.False(c.timebg.activeSelf);
    }

    [Fact]
    public void LevelsFromTwelveShareOneLayout()
    {
        CustomContoller c = Play(15, 3);

        // The Player that LevelScene puts under spawn point 3 is active itself, so it plays only
        // if this point is active.
        Assert.True(c.spawnPointsPlayer[3].activeSelf);
        Assert.False(c.MainPlayer.activeSelf);
        Assert.False(c.EnemiesSpawn[5].activeSelf);
        Assert.True(c.EnemiesSpawn.Skip(6).All(g => g.activeSelf));
        Assert.False(c.DoorsCollider[7].activeSelf);
        Assert.True(c.DoorsCollider.Skip(8).All(g => g.activeSelf));
    }

    [Theory]
    [InlineData(2, false)]
    [InlineData(1, true)]
    public void WeaponButtonsAreHiddenOnlyForTwoWeapons(int weapons, bool shown)
    {
        CustomContoller c = Play(1, 3, weapons: weapons);

        Assert.Equal(shown, c.left.activeSelf);
        Assert.Equal(shown, c.right.activeSelf);
    }

    [Fact]
    public void InstructionPanelHandsOverToTheWeaponCameraAfterThreeSeconds()
    {
        CustomContoller c = Play(1, 3, seconds: 90);
        GameObject fakeCamera = GameObject.FindWithTag("fakeCamera");
        // Play is at 0.1 s, so this wait reaches 2.9 s, before the handover at 3 s; the next wait
        // reaches 3.3 s.
        LevelScene.Wait(2.8f);
        Assert.True(c.panelInst.activeSelf);
        Assert.False(c.minimap.activeSelf);

        LevelScene.Wait(0.4f);

        Assert.False(c.panelInst.activeSelf);
        Assert.True(c.minimap.activeSelf);
        Assert.True(c.canvas_Org.activeSelf);
        Assert.False(fakeCamera.GetComponent<Camera>().enabled);
        Assert.False(fakeCamera.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(c.weaponCamera.GetComponent<Camera>().enabled);
        // 86.8 s were left when the panel closed: the clock goes on from 86.
        Assert.Equal("01 : 25", Text(c.time));
    }

    [Fact]
    public void HudShowsKillsHeadshotsHealthAndClock()
    {
        CustomContoller c = Play(1, 3, headshots: 2, seconds: 125);
        Assert.True(c.timebg.activeSelf);
        // One frame in, 124.9 s are left, shown as whole minutes and seconds.
        Assert.Equal("02 : 04", Text(c.time));

        LevelScene.Kill(false);
        LevelScene.Kill(true);
        LevelScene.Hit(50);
        LevelScene.Wait(0.1f);

        Assert.Equal("2", Text(c.EnemiesKilled));
        Assert.Equal("1", Text(c.HeadShotEneKilled));
        // Full health is 200 and the bar covers 100 to 200: after a 50 hit, (150 − 100) / 100 =
        // 0.5.
        Assert.Equal(0.5f, c.healthbar.GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void TimeOverOpensTheLoseDialog()
    {
        CustomContoller c = Play(1, 3, seconds: 10);
        // These waits bring play to 7.1 s and then 9.1 s.
        LevelScene.Wait(7);
        Assert.False(c.loseDialog.gameObject.activeSelf);

        LevelScene.Wait(2);

        Assert.Equal("00 : 00", Text(c.time));
        Assert.True(c.loseDialog.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Music());

        // The stub ad service calls back at once, so the revive happens inside ShowRewardVideo.
        c.ReviveVideo();
        GameManager.Instance.ShowRewardVideo();
        LevelScene.Wait(1);
        Assert.False(c.loseDialog.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void WinGivesTheRewardsThenTheDialogAndUnlocksTheNextLevel()
    {
        // Two kills win level 3. One frame later, one life and 50 coins are stored, not the
        // level's 40, while the dialog still waits.
        CustomContoller c = Play(3, 2, coins: 40);
        LevelScene.Kill(false);
        LevelScene.Kill(false);
        LevelScene.Wait(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Lives"));
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.True(Music());
        Assert.False(c.winDialog.gameObject.activeSelf);

        // 1.6 s more passes the delay before the win dialog, which shows the 40 and adds it to
        // levelbonus.
        LevelScene.Wait(1.6f);

        Assert.True(c.winDialog.gameObject.activeSelf);
        Assert.Equal("40", Text(c.rewardcoins));
        Assert.Equal(0, Time.timeScale);
        Assert.False(c.minimap.activeSelf);
        Assert.Equal(40, PlayerPrefs.GetInt("levelbonus"));
        // After level 3, NextLocked is Level5Locked (currentLevel + 2), which Load set to 1 and
        // the win cleared.
        Assert.Equal(0, PlayerPrefs.GetInt("Level5Locked"));
    }

    [Fact]
    public void WinRewardsComeOncePerPlayAndTheLevelBonusAddsUp()
    {
        CustomContoller c = Play(3, 1, coins: 40);
        LevelScene.Kill(false);
        LevelScene.Wait(1);
        // A slow frame, past the 1.6 s wait.
        Engine.Frame(1);
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Lives"));
        Assert.Equal(40, PlayerPrefs.GetInt("levelbonus"));

        // The replay rebuilds the level but keeps the prefs, so a second win adds the same
        // amounts: 100 coins, 2 lives, 80 bonus.
        c.replay(true);
        LevelScene.Wait(0.1f);
        LevelScene.Kill(false);
        LevelScene.Wait(3);

        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("Lives"));
        Assert.Equal(80, PlayerPrefs.GetInt("levelbonus"));
    }

    [Fact]
    public void DeathOpensTheLoseDialogAfterTwoSeconds()
    {
        CustomContoller c = Play(1, 3);
        // 200 − 120 leaves 80, below the 100-200 bar, which starts the failure.
        LevelScene.Hit(120);
        // 1.9 s falls short of the 2 s delay; the next 0.2 s passes it.
        LevelScene.Wait(1.9f);
        Assert.False(c.loseDialog.gameObject.activeSelf);
        Assert.True(Music());

        LevelScene.Wait(0.2f);

        Assert.True(c.loseDialog.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseFreezesTheLevelUntilResumed()
    {
        CustomContoller c = Play(1, 3, seconds: 60);
        LevelScene.Wait(4);
        string clock = Text(c.time);

        c.PauseGame();
        LevelScene.Wait(2);
        Assert.True(c.pauseDialog.gameObject.activeSelf);
        Assert.False(c.minimap.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Music());
        // Frame still runs Update at timeScale 0, but with a deltaTime of 0, so the clock must not
        // move.
        Assert.Equal(clock, Text(c.time));

        c.ResumeGame();

        Assert.False(c.pauseDialog.gameObject.activeSelf);
        Assert.True(c.minimap.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Music());
    }

    // A second fatal hit while dying must not start a second failure that a revive would let
    // through.
    [Fact]
    public void ReviveByRewardVideoGoesOnUntilTheNextDeath()
    {
        CustomContoller c = Play(1, 3);
        LevelScene.Hit(120);
        LevelScene.Wait(1);
        // This second hit lands while the failure is pending: 80 − 10 leaves 70.
        LevelScene.Hit(10);
        LevelScene.Wait(1.5f);
        Assert.True(c.loseDialog.gameObject.activeSelf);

        c.ReviveVideo();
        GameManager.Instance.ShowRewardVideo();

        Assert.False(c.loseDialog.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(200, FPSPlayer.playerhealth);
        LevelScene.Wait(3);
        Assert.False(c.loseDialog.gameObject.activeSelf);
        // 200 − 150 leaves 50, another death, with the dialog open 2 s later.
        LevelScene.Hit(150);
        LevelScene.Wait(2.5f);
        Assert.True(c.loseDialog.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("moveToSelection", "1")]
    [InlineData("moveToHome", "1")]
    [InlineData("NextLevel", "LevelSelection")]
    [InlineData("Home", "MainMenu")]
    [InlineData("Replay", "2")]
    public void DialogButtonsLoadTheirScenes(string button, string scene)
    {
        CustomContoller c = Play(1, 3);
        GameManager manager = GameManager.Instance;

        typeof(CustomContoller).GetMethod(button).Invoke(c, null);
        LevelScene.Wait(0.1f);

        // A scene loaded by index is named by its number, so 1 and 2 are build indexes and the
        // rest are names.
        Assert.Equal(scene, SceneManager.loadedName);
        Assert.False(c);
        Assert.True(manager);
        Assert.Same(manager, GameManager.Instance);
        Assert.Equal(scene == "2", (bool)LevelScene.controller);
    }

    [Theory]
    [InlineData(10, "MissionSelection")]
    [InlineData(11, "SelectionScene")]
    public void NextLevelGoesToMissionSelectionAfterEachTenLevels(int level, string scene)
    {
        CustomContoller c = Play(level, 3);
        c.PauseGame();

        c.moveToNextLevel();

        Assert.Equal(scene, SceneManager.loadedName);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(true, 4)]
    [InlineData(false, 5)]
    public void ReplayAfterAWinReplaysTheLevelJustCompleted(bool isWin, int storedLevel)
    {
        CustomContoller c = Play(5, 3);

        // Level 5 stores 4 after a win and 5 otherwise; either way scene 2 is loaded and a new
        // controller built.
        c.replay(isWin);

        Assert.Equal(storedLevel, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotSame(c, LevelScene.controller);
    }

    [Fact]
    public void DeadBodyIsCountedThenRemovedWithItsPickupAndArrows()
    {
        Play(1, 3);
        GameObject body = LevelScene.Kill(false);
        GameObject pickup = body.GetComponent<RemoveBody>().GunPickup;
        ArrowObject arrow = body.GetComponentsInChildren<ArrowObject>(true).Single();
        // Deactivated to check that the body's removal releases inactive arrows too.
        arrow.gameObject.SetActive(false);
        LevelScene.Wait(0.1f);
        // Within the first frame after the kill, the body is counted and its minimap icon hidden.
        Assert.Equal(1, EnemiesCount.EnemiesCounter);
        Assert.False(body.GetComponent<bl_MiniMapItem>().iconShown);

        // The kill was at 0.1 s: the body still stands at 15.1 s and is gone by 15.3 s.
        LevelScene.Wait(14.9f);
        Assert.True(body);
        LevelScene.Wait(0.2f);

        Assert.False(body);
        // The pickup and arrow outlive the body because they were detached first, and destruction
        // takes only what is still in its tree.
        Assert.True(pickup);
        Assert.Null(pickup.transform.parent);
        Assert.True(arrow);
        Assert.Null(arrow.transform.parent);
        Assert.False(arrow.myRigidbody.isKinematic);
        Assert.False(arrow.myBoxCol.isTrigger);
        Assert.Equal("Usable", arrow.gameObject.tag);
        Assert.True(arrow.falling);
    }
}
