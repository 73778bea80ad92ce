/*
 * Home slot for one weapon. It accepts a drop only when a drag is active, the slot is empty, and
 * the dragged object's name equals myWeapon. On acceptance it takes the item as a child, sets
 * foundTarget so OnEndDrag does not send it back, and straightens it. It then clears the anvil
 * state and refreshes the forge panels for the active slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WeaponSlot : MonoBehaviour, IEventSystemHandler, IDropHandler
{
    public string myWeapon;

    public GameObject item
    {
        get
        {
            if (base.transform.childCount <= 0)
            {
                return null;
            }
            return base.transform.GetChild(0).gameObject;
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (DragWHandler.itemBeingDragged != null && !item && this.myWeapon == DragWHandler.itemBeingDragged.name)
        {
            DragWHandler.itemBeingDragged.transform.SetParent(base.transform);
            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
            DragWHandler.itemBeingDragged.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, 0f);
            Main.contentWeapon = 0;
            BigAnvil.itemOnTheAnvil = null;
            UIForge.Instance.refreshEquipInfo(UIForge.Instance.activeSlot);
            // The name doubles as a 1-based index into InfoWeapon, so an item named "3" re-shows
            // InfoWeapon[2].
            UIForge.Instance.InfoWeapon[Main.IntParseFast(DragWHandler.itemBeingDragged.name) - 1].SetActive(true);
            UIForge.Instance.RemoveInfoAnvil();
        }
    }
}
