/*
 * Anvil drop slot that accepts any dragged weapon. If the slot is occupied, the current item is
 * first sent home through its GoBack. The dragged item then becomes the child, and its handler
 * gets foundTarget and placedOnAnvil so OnEndDrag leaves it here. The item is tilted 45 degrees
 * and IHaveChangedWeapon handlers up the hierarchy are notified. Finally it is recorded as
 * BigAnvil.itemOnTheAnvil, and UIForge.CheckName runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FinalWeaponSlot : MonoBehaviour, IEventSystemHandler, IDropHandler
{
    /// <summary>
    /// The slot's item is its first child, or null when the slot has no children.
    /// </summary>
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
        if (!item)
        {
            DragWHandler.itemBeingDragged.transform.SetParent(base.transform);
            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().placedOnAnvil = true;
            ExecuteEvents.ExecuteHierarchy<IHaveChangedWeapon>(base.gameObject, null, (IHaveChangedWeapon x, BaseEventData y) => x.HasWeaponChanged());
            DragWHandler.itemBeingDragged.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, 45f);
            BigAnvil.itemOnTheAnvil = DragWHandler.itemBeingDragged;
            UIForge.Instance.CheckName();
        }
        else
        {
            // GoBack clears the anvil state for the old item; the following lines set it again for
            // the new one.
            item.GetComponent<DragWHandler>().GoBack();
            DragWHandler.itemBeingDragged.transform.SetParent(base.transform);
            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().foundTarget = true;
            DragWHandler.itemBeingDragged.GetComponent<DragWHandler>().placedOnAnvil = true;
            ExecuteEvents.ExecuteHierarchy<IHaveChangedWeapon>(base.gameObject, null, (IHaveChangedWeapon x, BaseEventData y) => x.HasWeaponChanged());
            DragWHandler.itemBeingDragged.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, 45f);
            BigAnvil.itemOnTheAnvil = DragWHandler.itemBeingDragged;
            UIForge.Instance.CheckName();
        }
    }

    /// <summary>
    /// Sends the anvil item home through GoBack, and does nothing when the slot is empty.
    /// </summary>
    public void returnWeapon()
    {
        if (item)
        {
            item.GetComponent<DragWHandler>().GoBack();
        }
    }
}
