// Stand-in for the minimap asset: the map keeps the items created on it and whether a hit effect was
// asked for; the example manager hands out the map that is active.
using System.Collections.Generic;
using UnityEngine;

public class bl_MMItemInfo
{
    public Vector3 Position;
    public bl_MMItemInfo(Vector3 position) { Position = position; }
}

public class bl_MiniMap : MonoBehaviour
{
    public readonly List<bl_MMItemInfo> items = new List<bl_MMItemInfo>();
    public bool hitEffect;
    public void CreateNewItem(bl_MMItemInfo item) { items.Add(item); }
    public void DoHitEffect() { hitEffect = true; }
}

public class bl_MMExampleManager : MonoBehaviour
{
    public bl_MiniMap[] maps = new bl_MiniMap[0];
    public bl_MiniMap GetActiveMiniMap { get { return System.Array.Find(maps, m => m != null && m.gameObject.activeInHierarchy); } }
}
