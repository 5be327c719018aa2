/*
 * Runs one level of the game scene. Start reads LevelManager.Instance's current level to choose
 * which level start, player spawn, enemy spawners and door colliders to turn on, and it sets up
 * the kill, headshot and time displays. Each frame, Update refreshes the HUD from the static kill
 * counter, EnemiesCount.headShotCounter and FPSPlayer.playerhealth, counts down the timer, and
 * checks for a win, a time-out or a death. Each outcome sets Time.timeScale to 0, hides the
 * minimap and opens the win or lose dialog; public button handlers then reload, leave, resume or
 * revive. Static flags connect the lose dialog with the revive path, and Start resets them because
 * statics keep their values across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

public class CustomContoller : MonoBehaviour
{
    /// <summary>
    /// Start writes "/" plus the level's enemy total into totalEnemies, for example "/12" for
    /// twelve enemies, and Update writes the running kill count into EnemiesKilled.
    /// </summary>
    public GameObject totalEnemies, EnemiesKilled;
    public GameObject headShot, HeadshotEneTotal, HeadShotEneKilled, timebg, time, arrow1, arrow2, arrow3, arrow4;
    public bool isFinishedLevel;
    public Text timeText;
    /// <summary>
    /// Timer recomputes min and sec from timer on every frame, and the two strings hold their
    /// zero-padded text.
    /// </summary>
    int min, sec;
    string minsString, secString;

    public Text missionText;
    public Image mScoreImage, mKillImage, mEscapedImage;

    [Space(20)]
    public Image winDialog;
    public Image loseDialog;
    public Image pauseDialog;


    [Space(20)]
    public Text Bullets;
    public Image helpImage;

    [Space(20)]
    public GameObject dummyTargetParent;
    public GameObject SpawnerParent, EnemyEscapeEffect, TimeAttackMissionEnemies, FreeModeSpawners;

    /// <summary>
    /// Update overwrites this each frame with FPSPlayer.playerhealth, so the 1 set in Start is
    /// visible only before the first Update.
    /// </summary>
    private static float healthbarValue;

    [Space(20)]
    public GameObject progressbarFront;
    public GameObject healthbar;



    [Space(20)]
    public GameObject[] tutorialImage;
    public GameObject cameraMain, transparent, shootButton, bulletText, tutorialPlay, tutorialSkip, dialog, pauseButton, timerText, HeadShotMsg;
    Vector3 cameraMainInitialPos, cameraMainFinalPos;
    public AudioSource announcement, holdBreath, siran;
    int tutorialBullets;
    bool isMission3, isMission4, isMission5;

    bool isStartFill, filled;
    /// <summary>
    /// This is static, so it would survive a scene reload. Start clears it so that each play can
    /// grant the completion life and coins once.
    /// </summary>
    static bool lifeadd;
    [HideInInspector]
    public int escape, died;
    bool winCheck, loseCheck;
    public GameObject[] spawnPointsPlayer, EnemiesSpawn, DoorsCollider;
    public static float healthIncrease;
    public GameObject rewardcoins;
    public static bool revive;
    public static bool watchvideo;
    /// <summary>
    /// Arms the death check in Update. It is cleared when LevelFailed starts and set back to true
    /// by Start and watchvideosuccess.
    /// </summary>
    public static bool lifeend = true;
    /// <summary>
    /// Holds the health bar fill, derived as (health - 100) / 100; Update shows a worked value.
    /// </summary>
    public static float healthsecond;
    public GameObject left;
    public GameObject right;
    public GameObject minimap;
    public GameObject canvas_Org;

    public GameObject FakeCamera;
    public GameObject panelInst;

    public GameObject weaponCamera, LevelCompleteCube;

    public GameObject MainPlayer;
    public GameObject[] LevelStarts;

    //totalenemydead
    public static int enemeydinoCounter;

    /// <summary>
    /// Holds the remaining seconds as a float. Start or PanelInstruction replace the 900, Timer
    /// formats the value, and Update counts it down on timed levels.
    /// </summary>
    private float timer = 900f;
    /// <summary>
    /// Holds the whole seconds left, truncated from timer. On untimed levels PanelInstruction
    /// copies this field's value into timer instead.
    /// </summary>
    public int TotalSeconds = 70;


    /// <summary>
    /// Awake runs before any Start in the scene, so the scene's music and speed are reset before
    /// level setup begins.
    /// </summary>
    void Awake()
    {
        PersistentSingleton<SoundManager>.Instance.stopMusic();
        // Replay reloads this scene without touching Time.timeScale, which a pause or a dialog may
        // have left at 0. This line restores normal speed.
        Time.timeScale = 1;
        if (GameObject.Find("MainMusic"))
        {
            Destroy(GameObject.Find("MainMusic"));
        }

    }
    void Start()
    {
        enemeydinoCounter = 0;
        // With WeaponCounter at 2 the left and right objects are hidden; any other value shows
        // them.
        if (SelectionScene.WeaponCounter == 2)
        {
            left.SetActive(false);
            right.SetActive(false);
        }
        else
        {
            left.SetActive(true);
            right.SetActive(true);


        }

        // These statics keep their values from an earlier play, so they are reset before Update
        // first reads them.
        watchvideo = false;
        lifeend = true;
        lifeadd = false;
        EnemiesCount.EnemiesCounter = 0;
        totalEnemies.GetComponent<Text>().text = "/" + LevelManager.Instance.currentLevel.NumOfEnemies.ToString();
        if (LevelManager.Instance.currentLevel.isHeadShootEnable)
        {
            headShot.SetActive(true);
            HeadshotEneTotal.GetComponent<Text>().text = "/" + LevelManager.Instance.currentLevel.HeadShoot.ToString();
        }
        healthbarValue = 1;

        // Levels 0 to 9 each turn on their own LevelStarts entry and the player, and enable a run
        // of EnemiesSpawn from index 0 that grows with the level. For example, level 3 enables
        // indices 0 to 4. Level 0 leaves the player where the scene placed it.
        if (LevelManager.Instance.levelNumber == 0)
        {
            LevelStarts[0].SetActive(true);
            MainPlayer.SetActive(true);
            EnemiesSpawn[0].SetActive(true);
            EnemiesSpawn[1].SetActive(true);



        }


        if (LevelManager.Instance.levelNumber == 1)
        {
            LevelStarts[1].SetActive(true);
            MainPlayer.SetActive(true);
            // The player takes both the position and the facing of that level's spawn point.
            MainPlayer.transform.position = spawnPointsPlayer[1].transform.position;
            MainPlayer.transform.rotation = spawnPointsPlayer[1].transform.rotation;
            EnemiesSpawn[0].SetActive(true);
            EnemiesSpawn[1].SetActive(true);
            EnemiesSpawn[2].SetActive(true);



        }

        if (LevelManager.Instance.levelNumber == 2)
        {
            LevelStarts[2].SetActive(true);
            MainPlayer.SetActive(true);
            MainPlayer.transform.position = spawnPointsPlayer[2].transform.position;
            MainPlayer.transform.rotation = spawnPointsPlayer[2].transform.rotation;
            EnemiesSpawn[0].SetActive(true);
            EnemiesSpawn[1].SetActive(true);
            EnemiesSpawn[2].SetActive(true);
            EnemiesSpawn[3].SetActive(true);

        }

        if (LevelManager.Instance.levelNumber == 3)
        {
            LevelStarts[3].SetActive(true);
            MainPlayer.SetActive(true);
            MainPlayer.transform.position = spawnPointsPlayer[3].transform.position;
            MainPlayer.transform.rotation = spawnPointsPlayer[3].transform.rotation;
            EnemiesSpawn[0].SetActive(true);
            EnemiesSpawn[1].SetActive(true);
            EnemiesSpawn[2].SetActive(true);
            EnemiesSpawn[3].SetActive(true);
            EnemiesSpawn[4].SetActive(true);


        }
        if (LevelManager.Instance.levelNumber == 4)
        {
            LevelStarts[4].SetActive(true);
            MainPlayer.SetActive(true);
            MainPlayer.transform.position = spawnPointsPlayer[4].transform.position;
            MainPlayer.transform.rotation = spawnPointsPlayer[4].transform.rotation;
            EnemiesSpawn[0].SetActive(true);
            EnemiesSpawn[1].SetActive(true);
            EnemiesSpawn[2].SetActive(true);
            EnemiesSpawn[3].SetActive(true);
            EnemiesSpawn[4].SetActive(true);
            EnemiesSpawn[5].SetActive(true);



        }

        if (LevelManager.Instance.levelNumber == 5)
        {
            LevelStarts[5].SetActive(true);
            MainPlayer.SetActive(true);
            MainPlayer.transform.position = spawnPointsPlayer[5].transform.position;
            MainPlayer.transform.rotation = spawnPointsPlayer[5].transform.rotation;
            EnemiesSpawn[0].SetActive(true);
            EnemiesSpawn[1].SetActive(true);
            EnemiesSpawn[2].SetActive(true);
            EnemiesSpawn[3].SetActive(true);
            EnemiesSpawn[4].SetActive(true);
            EnemiesSpawn[5].SetActive(true);
            EnemiesSpawn[6].SetActive(true);



        }

        if (LevelManager.Instance.levelNumber == 6)
        {
            LevelStarts[6].SetActive(true);
            MainPlayer.SetActive(true);
            MainPlayer.transform.position = spawnPointsPlayer[6].transform.position;
            MainPlayer.transform.rotation = spawnPointsPlayer[6].transform.rotation;
            EnemiesSpawn[0].SetActive(true);
            EnemiesSpawn[1].SetActive(true);
            EnemiesSpawn[2].SetActive(true);
            EnemiesSpawn[3].SetActive(true);
            EnemiesSpawn[4].SetActive(true);
            EnemiesSpawn[5].SetActive(true);
            EnemiesSpawn[6].SetActive(true);


        }

        if (LevelManager.Instance.levelNumber == 7)
        {
            LevelStarts[7].SetActive(true);
            MainPlayer.SetActive(true);
            MainPlayer.transform.position = spawnPointsPlayer[7].transform.position;
            MainPlayer.transform.rotation = spawnPointsPlayer[7].transform.rotation;
            EnemiesSpawn[0].SetActive(true);
            EnemiesSpawn[1].SetActive(true);
            EnemiesSpawn[2].SetActive(true);
            EnemiesSpawn[3].SetActive(true);
            EnemiesSpawn[4].SetActive(true);
            EnemiesSpawn[5].SetActive(true);
            EnemiesSpawn[6].SetActive(true);
            EnemiesSpawn[7].SetActive(true);



        }

        if (LevelManager.Instance.levelNumber == 8)
        {
            LevelStarts[8].SetActive(true);
            MainPlayer.SetActive(true);
            MainPlayer.transform.position = spawnPointsPlayer[8].transform.position;
            MainPlayer.transform.rotation = spawnPointsPlayer[8].transform.rotation;
            EnemiesSpawn[0].SetActive(true);
            EnemiesSpawn[1].SetActive(true);
            EnemiesSpawn[2].SetActive(true);
            EnemiesSpawn[3].SetActive(true);
            EnemiesSpawn[4].SetActive(true);
            EnemiesSpawn[5].SetActive(true);
            EnemiesSpawn[6].SetActive(true);
            EnemiesSpawn[7].SetActive(true);
            EnemiesSpawn[8].SetActive(true);

        }

        if (LevelManager.Instance.levelNumber == 9)
        {
            LevelStarts[9].SetActive(true);
            MainPlayer.SetActive(true);
            MainPlayer.transform.position = spawnPointsPlayer[9].transform.position;
            MainPlayer.transform.rotation = spawnPointsPlayer[9].transform.rotation;
            EnemiesSpawn[0].SetActive(true);
            EnemiesSpawn[1].SetActive(true);
            EnemiesSpawn[2].SetActive(true);
            EnemiesSpawn[3].SetActive(true);
            EnemiesSpawn[4].SetActive(true);
            EnemiesSpawn[5].SetActive(true);
            EnemiesSpawn[6].SetActive(true);
            EnemiesSpawn[7].SetActive(true);
            EnemiesSpawn[8].SetActive(true);
            EnemiesSpawn[9].SetActive(true);


        }


        // Levels 10 and 11 do not move the player. They activate the spawn point object itself and
        // open a later block of spawners together with door colliders 6 to 12.
        if (LevelManager.Instance.levelNumber == 10)
        {
            spawnPointsPlayer[2].SetActive(true);
            EnemiesSpawn[4].SetActive(true);
            EnemiesSpawn[5].SetActive(true);
            EnemiesSpawn[6].SetActive(true);
            EnemiesSpawn[7].SetActive(true);
            EnemiesSpawn[8].SetActive(true);
            EnemiesSpawn[9].SetActive(true);
            DoorsCollider[6].SetActive(true);
            DoorsCollider[7].SetActive(true);
            DoorsCollider[8].SetActive(true);
            DoorsCollider[9].SetActive(true);
            DoorsCollider[10].SetActive(true);
            DoorsCollider[11].SetActive(true);
            DoorsCollider[12].SetActive(true);

        }


        if (LevelManager.Instance.levelNumber == 11)
        {
            spawnPointsPlayer[2].SetActive(true);
            EnemiesSpawn[4].SetActive(true);
            EnemiesSpawn[5].SetActive(true);
            EnemiesSpawn[6].SetActive(true);
            EnemiesSpawn[7].SetActive(true);
            EnemiesSpawn[8].SetActive(true);
            EnemiesSpawn[9].SetActive(true);
            EnemiesSpawn[10].SetActive(true);
            EnemiesSpawn[11].SetActive(true);
            EnemiesSpawn[12].SetActive(true);
            EnemiesSpawn[13].SetActive(true);
            DoorsCollider[6].SetActive(true);
            DoorsCollider[7].SetActive(true);
            DoorsCollider[8].SetActive(true);
            DoorsCollider[9].SetActive(true);
            DoorsCollider[10].SetActive(true);
            DoorsCollider[11].SetActive(true);
            DoorsCollider[12].SetActive(true);


        }

        // Every level from 12 up shares this setup, which needs at least 18 EnemiesSpawn and 14
        // DoorsCollider entries to avoid an index error.
        if (LevelManager.Instance.levelNumber >= 12)
        {
            spawnPointsPlayer[3].SetActive(true);
            EnemiesSpawn[6].SetActive(true);
            EnemiesSpawn[7].SetActive(true);
            EnemiesSpawn[8].SetActive(true);
            EnemiesSpawn[9].SetActive(true);
            EnemiesSpawn[10].SetActive(true);
            EnemiesSpawn[11].SetActive(true);
            EnemiesSpawn[12].SetActive(true);
            EnemiesSpawn[13].SetActive(true);
            EnemiesSpawn[14].SetActive(true);
            EnemiesSpawn[15].SetActive(true);
            EnemiesSpawn[16].SetActive(true);
            EnemiesSpawn[17].SetActive(true);
            DoorsCollider[8].SetActive(true);
            DoorsCollider[9].SetActive(true);
            DoorsCollider[10].SetActive(true);
            DoorsCollider[11].SetActive(true);
            DoorsCollider[12].SetActive(true);
            DoorsCollider[13].SetActive(true);

        }


        if (LevelManager.Instance.currentLevel.isEnableTime)
        {
            timebg.SetActive(true);
            print("Time On");
            // The level's Time value becomes the countdown, in seconds.
            timer = LevelManager.Instance.currentLevel.Time;


            if (!isFinishedLevel)
            {

                // Start runs once, so this subtracts a single frame's deltaTime. With Time 120 and
                // a nonzero deltaTime, TotalSeconds becomes 119.
                timer -= Time.deltaTime;
                TotalSeconds = (int)(timer);

            }




        }

        // The coroutine runs alongside Update, so a timed level's countdown already runs while the
        // instruction panel is shown.
        StartCoroutine("PanelInstruction");
    }

    /// <summary>
    /// Shows the instruction panel for three seconds, then brings up the minimap and main canvas
    /// and switches from the camera tagged fakeCamera to the weapon camera.
    /// </summary>
    IEnumerator PanelInstruction()

    {

        panelInst.SetActive(true);
        // This waits on scaled time, so it stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(3f);
        print("aaaaaaaaaaaaaaaaaaaaaa");
        panelInst.SetActive(false);
        minimap.SetActive(true);
        canvas_Org.SetActive(true);
        // Needs an active object tagged fakeCamera that has at least one child; the first child is
        // hidden along with the camera.
        GameObject.FindWithTag("fakeCamera").GetComponent<Camera>().enabled = false;
        GameObject.FindWithTag("fakeCamera").transform.GetChild(0).gameObject.SetActive(false);
        weaponCamera.GetComponent<Camera>().enabled = true;
        // On timed levels this only drops the fraction, for example 116.4 becomes 116. On untimed
        // levels it loads the inspector value of TotalSeconds, and the timer then stays at that
        // value.
        timer = TotalSeconds;

    }

    void Update()
    {
        // Timer formats the value left by the previous frame's countdown, so the text trails the
        // countdown by one frame.
        Timer();

        if (LevelManager.Instance.currentLevel.isHeadShootEnable)
        {
            HeadShotEneKilled.GetComponent<Text>().text = EnemiesCount.headShotCounter.ToString();
        }
        EnemiesKilled.GetComponent<Text>().text = enemeydinoCounter.ToString();
        // Health maps onto the bar as (health - 100) / 100. For example, a health of 150 gives
        // 0.5, and any health of 100 or less gives 0 or below, which starts LevelFailed further
        // down.
        healthbarValue = FPSPlayer.playerhealth;
        healthsecond = healthbarValue;
        healthsecond -= 100;

        healthsecond /= 100;


        healthbar.GetComponent<Image>().fillAmount = healthsecond;

        if (LevelManager.Instance.currentLevel.isEnableTime)
        {
            // When TotalSeconds reaches 0, TimeOver is called once. loseCheck keeps it from
            // running again on the frames that Update still runs.
            if (TotalSeconds > 0)
            {

                // deltaTime is 0 while Time.timeScale is 0, so a pause also stops the countdown.
                timer -= Time.deltaTime;
                TotalSeconds = (int)(timer);

            }

            else if (!loseCheck)
            {
                loseCheck = true;
                TimeOver();
            }





        }

        print("number1   :" + LevelManager.Instance.currentLevel.NumOfEnemies);
        print("number2  : " + enemeydinoCounter);


        // winCheck makes LevelSuccess start only once per play, when the kill count reaches
        // NumOfEnemies. The lifeadd flag limits the life and 50-coin grant to once per play.
        if (LevelManager.Instance.currentLevel.NumOfEnemies == enemeydinoCounter && !winCheck)
        {
            winCheck = true;
            StartCoroutine("LevelSuccess");


        }

        if (healthsecond <= 0 && lifeend)
        {
            // Clearing lifeend right after the start keeps later frames with low health from
            // starting a second LevelFailed.
            StartCoroutine("LevelFailed");

            lifeend = false;
        }

    }

    void LateUpdate()
    {

    }


    /// <summary>
    /// Writes timer as "MM : SS" into the time text. It also sets isFinishedLevel once timer is no
    /// longer positive.
    /// </summary>
    void Timer()
    {
        if (timer > 0)
        {
            // The cast applies before the division, so this is integer arithmetic. For example,
            // 125.7 gives min 2 and sec 5, which display as "02 : 05".
            min = (int)timer / 60;
            sec = (int)timer % 60;


            minsString = string.Empty + min;
            secString = string.Empty + sec;

            if (sec < 10)
            {
                secString = '0' + secString;

            }


            if (min < 10)
            {
                minsString = '0' + minsString;


            }

            time.GetComponent<Text>().text = minsString + " : " + secString;


        }
        else
        {

            // Once timer reaches 0 the text keeps its last value, and only this flag changes.
            isFinishedLevel = true;

        }

    }


    /// <summary>
    /// Loads build index 1 at normal speed; moveToHome loads the same scene.
    /// </summary>
    public void moveToSelection()
    {
        Time.timeScale = 1;
        Application.LoadLevel(1);


    }

    /// <summary>
    /// When isWin is true, the stored currentLevel is lowered by one before the same scene reloads.
    /// If the key is absent, GetInt returns 0, so the stored value becomes -1.
    /// </summary>
    public void replay(bool isWin)
    {
        Time.timeScale = 1;
        if (isWin)
        {
            PlayerPrefs.SetInt("currentLevel", PlayerPrefs.GetInt("currentLevel") - 1);
        }

        Application.LoadLevel(Application.loadedLevel);
    }

   public void moveToHome()
    {
        Time.timeScale = 1;
        Application.LoadLevel(1);
    }

    public void moveToNextLevel()
    {
        Time.timeScale = 1;
        int currentLevel = PlayerPrefs.GetInt("currentLevel");
        // After levels 10, 20 and 30 the player goes to MissionSelection; after any other level,
        // to SelectionScene.
        if (currentLevel == 10 || currentLevel == 20 || currentLevel == 30)
        {
            Application.LoadLevel("MissionSelection");
        }
        else
        {
            Application.LoadLevel("SelectionScene");
        }
    }

    /// <summary>
    /// Ends a timed level. Music plays only if enabled, the world freezes, and the lose dialog
    /// opens.
    /// </summary>
    public void TimeOver()
    {
        if (GameManager.Instance.isMusic)
        {

            MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.playMusic();

        }
        minimap.SetActive(false);
        Time.timeScale = 0;
        loseDialog.gameObject.SetActive(true);



    }


    /// <summary>
    /// Grants the completion reward once, waits, then freezes the game, shows the win dialog, adds
    /// the coin bonus and unlocks a level in PlayerPreFX.
    /// </summary>
    IEnumerator LevelSuccess()
    {

        if (!lifeadd)
        {
            GameManager.Instance.giveLife(1);

            lifeadd = true;

            GameManager.Instance.SetCoin(50, true);




        }

        if (GameManager.Instance.isMusic)
        {

            MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.playMusic();

        }



        // The scene keeps running for 1.6 seconds of scaled time before it freezes.
        yield return new WaitForSeconds(1.6f);
        rewardcoins.GetComponent<Text>().text = LevelManager.Instance.currentLevel.CoinsOnComplete.ToString();

        print("Ads 5 Success ");


        Time.timeScale = 0;
        minimap.SetActive(false);
        winDialog.gameObject.SetActive(true);



        // levelbonus adds up CoinsOnComplete across wins and is not reset here.
        PlayerPrefs.SetInt("levelbonus", PlayerPrefs.GetInt("levelbonus") + LevelManager.Instance.currentLevel.CoinsOnComplete);



        int levelunlocknumber = GameManager.Instance.currentLevel;

        print("Next Unlock Level " + (levelunlocknumber + 2));


        // The key uses currentLevel + 2. For example, with currentLevel 3, "Level5Locked" is set
        // to false. The block below writes the same key again when 3 + 1 is below TotalLevels.
        PlayerPreFX.SetBool("Level" + (levelunlocknumber + 2) + "Locked", false);



        if (GameManager.Instance.currentLevel + 1 < GameManager.Instance.TotalLevels)
        {

            PlayerPreFX.SetBool("Level" + (GameManager.Instance.currentLevel + 2) + "Locked", false);
        }

    }

    /// <summary>
    /// Gives a two-second delay of scaled time after death before freezing the game and opening the
    /// lose dialog.
    /// </summary>
    IEnumerator LevelFailed()
    {



        if (GameManager.Instance.isMusic)
        {

            MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.playMusic();

        }

        yield return new WaitForSeconds(2f);
        print("Ads 4 Failed ");
        Time.timeScale = 0;
        minimap.SetActive(false);
        loseDialog.gameObject.SetActive(true);

    }

    /// <summary>
    /// Music plays only while the pause dialog is open; ResumeGame stops it again.
    /// </summary>
    public void PauseGame()
    {
        if (GameManager.Instance.isMusic)
        {

            MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.playMusic();

        }
        print("Ads 3 Pause ");
        Time.timeScale = 0;
        minimap.SetActive(false);
        pauseDialog.gameObject.SetActive(true);

    }

    /// <summary>
    /// Undoes PauseGame: it stops the music, restores speed and the minimap, and hides the pause
    /// dialog.
    /// </summary>
    public void ResumeGame()
    {
        MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.stopMusic();



        Time.timeScale = 1;
        minimap.SetActive(true);
        pauseDialog.gameObject.SetActive(false);

    }

    /// <summary>
    /// Reloads the current scene without resetting Time.timeScale; Awake in the reloaded scene sets
    /// it back to 1.
    /// </summary>
    public void Replay()
    {
        MoreMountains.Tools.PersistentSingleton<SoundManager>.Instance.stopMusic();



        Application.LoadLevel(Application.loadedLevel);

    }

    public void NextLevel()
    {
        Application.LoadLevel("LevelSelection");

    }

    public void Home()
    {
        Application.LoadLevel("MainMenu");

    }



    /// <summary>
    /// Only records that the next rewarded video is for a life. watchvideosuccess performs the
    /// revive afterwards.
    /// </summary>
    public void ReviveVideo()
    {


        GameManager.Instance.rewardvideoType = GameManager.RewardvideoType.Life;

    }
    /// <summary>
    /// Resumes play after a rewarded video: it restores speed, closes the lose dialog and sets
    /// watchvideo.
    /// </summary>
    public void watchvideosuccess()
    {
        Time.timeScale = 1;
        loseDialog.gameObject.SetActive(false);

        watchvideo = true;

        print("reveive 2 " + FPSPlayer.playerhealth);
        // Re-arms the death check, so the next Update checks health against the same threshold
        // again.
        lifeend = true;

    }
}
