/*
 * Example input handler for a minimap. A Fire1 press casts a ray from the mouse position and adds
 * a minimap item where it hits a collider, and the H key plays the minimap's hit effect.
 */
using UnityEngine;

public class bl_CreateItemExample : MonoBehaviour
{
    bl_MMExampleManager exampler;
    bl_MiniMap MiniMap;

    void Start () 
    {
        exampler = this.GetComponent<bl_MMExampleManager>();
        MiniMap = exampler.GetActiveMiniMap;
    }

    void Update()
    {
        // If Start found no active minimap, all input is ignored from then on, because Start runs
        // only once.
        if (MiniMap == null)
            return;

        if(Input.GetButtonDown("Fire1"))
        {
            CreateItem();
        }

        if(Input.GetKeyDown(KeyCode.H))
        {
            MiniMap.DoHitEffect();
        }
    }

    void CreateItem()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // A click over empty space hits nothing and creates no item.
        if (Physics.Raycast(ray, out hit))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.red);
            bl_MMItemInfo Item = new bl_MMItemInfo(hit.point);
            MiniMap.CreateNewItem(Item);
        }
    }
}
