/*
 * Holds the level being played: a serializable Level with its enemy, headshot, clock and coin
 * targets, on a LevelManager whose Awake publishes the latest instance as Instance.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    [System.Serializable]
    public class Level
    {
        public int NumOfEnemies;
        public bool isHeadShootEnable;
        public int HeadShoot;
        public bool isEnableTime;
        public float Time;
        public int CoinsOnComplete;
    }

    public class LevelManager : MonoBehaviour
    {
        public static LevelManager Instance;

        // Both are set in the level scene.
        public Level currentLevel;
        public int levelNumber;

        void Awake()
        {
            Instance = this;
        }
    }
}
