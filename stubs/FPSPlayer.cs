// Plain stand-in for the first-person player controller asset: only the health that the level
// reads. Full health is 200; it is full when the player object wakes.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public static float playerhealth;

    void Awake()
    {
        playerhealth = 200;
    }
}
