// Plain stand-in for the minimap asset's item: HideItem hides its icon on the minimap.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public bool iconShown = true;

    public void HideItem()
    {
        iconShown = false;
    }
}
