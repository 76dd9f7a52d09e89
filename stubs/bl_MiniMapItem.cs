// A stand-in for the mini map asset's item: hiding is only recorded.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour {

    public bool hidden;

    public void HideItem () => hidden = true;
}
