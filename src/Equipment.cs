/*
 * Holds one piece of equipment for the forge or shop screens. ConvertEquip copies a saved item,
 * chosen by index, out of Main's parallel arrays into these fields. It then calls InitSprite to
 * show the model that matches the item's subtype.
 */
using UnityEngine;
using DC;

public class Equipment : MonoBehaviour {

    public equipType myType;
    public int nbrSlots = 0;
    public int level;
    public int durability;
    public shield shieldType;
    public mace maceType;
    public sword swordType;
    public bool equiped = false;
    public int equipColor = 0;

    Sprite[] models;

    //3 slots
    public power[] mySlots = new power[3];
    /// <summary>
    /// Fill level of each rune slot, read from Main.slotPurcent in the forge only.
    /// </summary>
    public int[] mySlotsPurcent = new int[3];

    /// <summary>
    /// Picks the sprite from the array for the given type, indexed by the stored subtype, so the
    /// subtype fields must be set before this call; any other type leaves the sprite unchanged.
    /// </summary>
    public void InitSprite(equipType type)
    {
        switch (type)
        {
            case equipType.Shield: gameObject.GetComponent<UnityEngine.UI.Image>().sprite = GameData.shields[(int)shieldType]; break;
            case equipType.Sword: gameObject.GetComponent<UnityEngine.UI.Image>().sprite = GameData.swords[(int)swordType]; break;
            case equipType.Mace: gameObject.GetComponent<UnityEngine.UI.Image>().sprite = GameData.maces[(int)maceType]; break;
        }
    }

    public void ConvertEquip(int numi)
    {

        // Only the Forge and Shop states are handled; in any other state the object keeps its
        // current values.
        if (DCManager.Instance.myState == gameState.Forge)
        {
            // A saved slot of type None holds no item, so its icon is hidden instead of filled in.
            if (Main.myEquipType[numi] != (int)equipType.None)
            {
                myType = (equipType)Main.myEquipType[numi];
                // The tint is Main.colorEquip indexed by the saved colour number, which is also
                // kept in equipColor below.
                gameObject.GetComponent<UnityEngine.UI.Image>().color = Main.colorEquip[Main.myEquipcolor[numi]];
                // The saved subtype is read as a sword, mace or shield by the item's type.
                switch (Main.myEquipType[numi])
                {
                    case (int)equipType.Sword: swordType = (sword)Main.myEquipSubType[numi]; break;
                    case (int)equipType.Mace: maceType = (mace)Main.myEquipSubType[numi]; break;
                    case (int)equipType.Shield: shieldType = (shield)Main.myEquipSubType[numi]; break;
                }
                durability = Main.durability[numi];
                level = Main.level[numi];
                nbrSlots = Main.nbrslots[numi];
                mySlots[0] = (power)Main.slot[numi, 0];
                mySlots[1] = (power)Main.slot[numi, 1];
                mySlots[2] = (power)Main.slot[numi, 2];

                mySlotsPurcent[0] = Main.slotPurcent[numi, 0];
                mySlotsPurcent[1] = Main.slotPurcent[numi, 1];
                mySlotsPurcent[2] = Main.slotPurcent[numi, 2];

                equiped = Main.equiped[numi];
                equipColor = Main.myEquipcolor[numi];
                InitSprite(myType);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        else if (DCManager.Instance.myState == gameState.Shop)
        {
            // Shop items read the shop arrays; their rune slots and percentages are not copied,
            // and they are never marked as equipped.
            myType = (equipType)Main.myEquipTypeShop[numi];
            gameObject.GetComponent<UnityEngine.UI.Image>().color = Main.colorEquip[Main.myEquipcolorShop[numi]];
            switch (Main.myEquipTypeShop[numi])
            {
                case (int)equipType.Sword: swordType = (sword)Main.myEquipSubTypeShop[numi]; break;
                case (int)equipType.Mace: maceType = (mace)Main.myEquipSubTypeShop[numi]; break;
                case (int)equipType.Shield: shieldType = (shield)Main.myEquipSubTypeShop[numi]; break;
            }
            durability = Main.durabilityShop[numi];
            level = Main.levelShop[numi];
            nbrSlots = Main.nbrslotsShop[numi];
            equiped = false;
            InitSprite(myType);
        }
    }
}
