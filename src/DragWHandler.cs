/*
 * Lets a weapon icon be dragged across the forge UI and returned to its home slot. Begin drag
 * records the start position, reparents the item to BasePanel, and turns off raycast blocking so
 * drop targets underneath receive OnDrop. It also dims PanelForgeWeapon and hides the item's info
 * panel. The EventSystem runs a target's OnDrop before OnEndDrag, so slots set foundTarget and
 * placedOnAnvil first. OnEndDrag then either sends the item home or just clears foundTarget. The
 * static itemBeingDragged is shared with those slots and is null outside a drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragWHandler : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler, IEndDragHandler
{
    public static GameObject itemBeingDragged;

    private Vector3 startPosition;

    private GameObject MyParent;

    private GameObject BasePanel;

    private GameObject PanelForgeWeapon;

    public bool placedOnAnvil;

    public bool foundTarget;

    private void Awake()
    {
        this.BasePanel = GameObject.Find("BasePanel");
        this.PanelForgeWeapon = GameObject.Find("PanelForgeWeapon");
        // Home parent, restored whenever the item goes back.
        this.MyParent = base.transform.parent.gameObject;
        this.foundTarget = false;
        this.placedOnAnvil = false;
    }

    /// <summary>
    /// Called by FinalWeaponSlot when another item displaces this one. It restores position and
    /// parent and, if the item was on the anvil, clears the anvil state and resets the forge to
    /// slot 0.
    /// </summary>
    public void GoBack()
    {
        base.transform.position = this.startPosition;
        this.PanelForgeWeapon.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        base.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
        base.gameObject.transform.parent = this.MyParent.transform;
        if (this.placedOnAnvil)
        {
            this.placedOnAnvil = false;
            base.gameObject.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, 0f);
            Main.contentWeapon = 0;
            BigAnvil.itemOnTheAnvil = null;
            UIForge.Instance.activeSlot = 0;
            UIForge.Instance.refreshEquipInfo(0);
            // The object's name is parsed as a 1-based index into InfoWeapon, so a weapon named
            // "2" re-shows InfoWeapon[1].
            UIForge.Instance.InfoWeapon[Main.IntParseFast(base.gameObject.name) - 1].SetActive(true);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        DragWHandler.itemBeingDragged = base.gameObject;
        this.startPosition = base.transform.position;
        // Without this, the dragged item would catch the raycast, and the slot beneath would never
        // get OnDrop.
        DragWHandler.itemBeingDragged.GetComponent<CanvasGroup>().blocksRaycasts = false;
        this.PanelForgeWeapon.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.2f);
        DragWHandler.itemBeingDragged.transform.parent = this.BasePanel.transform;
        UIForge.Instance.InfoWeapon[Main.IntParseFast(DragWHandler.itemBeingDragged.name) - 1].SetActive(false);
    }

    public void OnDrag(PointerEventData eventData)
    {
        base.transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        base.transform.position = this.startPosition;
        this.PanelForgeWeapon.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        DragWHandler.itemBeingDragged.GetComponent<CanvasGroup>().blocksRaycasts = true;
        // A false foundTarget means no slot accepted the drop. The item returns to its home
        // parent, and if it had come off the anvil, the anvil and forge state are cleared.
        if (!this.foundTarget)
        {
            DragWHandler.itemBeingDragged.transform.parent = this.MyParent.transform;
            if (this.placedOnAnvil)
            {
                this.placedOnAnvil = false;
                DragWHandler.itemBeingDragged.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, 0f);
                Main.contentWeapon = 0;
                BigAnvil.itemOnTheAnvil = null;
                UIForge.Instance.activeSlot = 0;
                UIForge.Instance.refreshEquipInfo(0);
                UIForge.Instance.RemoveInfoAnvil();
            }
            UIForge.Instance.InfoWeapon[Main.IntParseFast(DragWHandler.itemBeingDragged.name) - 1].SetActive(true);
        }
        else
        {
            // Cleared so the next drag does not start with a stale success flag.
            this.foundTarget = false;
        }
        DragWHandler.itemBeingDragged = null;
    }
}
