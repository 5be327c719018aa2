using UnityEngine;

public class SelectionScene : MonoBehaviour
{
    // The weapons chosen in the selection scene.
    public static int WeaponCounter;
}
