using UnityEngine;

public class EnemiesCount : MonoBehaviour
{
    // Dead enemies counted by RemoveBody, and the headshots of the level.
    public static int EnemiesCounter;
    public static int headShotCounter;
}
