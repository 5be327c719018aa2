/*
 * Keeps game-wide settings and the Coins and Lives totals in PlayerPrefs, and runs the rewarded
 * video. The ad service calls RewardVideoFinished when the video ends; for the Life reward, that
 * method refills health and tells the active CustomContoller to carry on.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    public class GameManager : PersistentSingleton<GameManager>
    {
        public enum RewardvideoType { Life }

        public bool isMusic = true;
        // Set by the level selection.
        public int currentLevel, TotalLevels;
        public RewardvideoType rewardvideoType;

        public void giveLife(int lives)
        {
            PlayerPrefs.SetInt("Lives", PlayerPrefs.GetInt("Lives") + lives);
        }

        public void SetCoin(int coins, bool add)
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (add ? coins : -coins));
        }

        public void ShowRewardVideo()
        {
            RewardedVideoAd.Show(RewardVideoFinished);
        }

        void RewardVideoFinished()
        {
            // Life is the enum's only value, so this branch always runs.
            if (rewardvideoType == RewardvideoType.Life)
            {
                // Full health on the HUD's 100-200 bar, or the next frame would fail the level again.
                FPSPlayer.playerhealth = 200;
                FindObjectOfType<CustomContoller>().watchvideosuccess();
            }
        }
    }
}
