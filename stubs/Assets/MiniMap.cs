// Stand-in for UGUI MiniMap's item (asset store): the minimap icon of an object.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public void HideItem() { enabled = false; }

	public void DestroyItem(bool inmediate) { Destroy(this); }
}
