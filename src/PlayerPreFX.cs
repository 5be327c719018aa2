using UnityEngine;

public static class PlayerPreFX
{
    // A bool is kept as an int pref, 1 or 0.
    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }
}
