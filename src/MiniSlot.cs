/*
 * One rune slot on the forge screen, numbered from 1 and read at index mySlotNumber - 1 in
 * Main.slot and Main.slotPurcent. SetPurcent draws the slot's gem and fill for a weapon. SetActive
 * makes it the slot that UIForge works on.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MiniSlot : MonoBehaviour {

    public bool isSelected = false;

    public int mySlotNumber = 1;

    public Image completionSprite;
    public Image backImage;
    public TextMeshProUGUI MyText;

    public void InitSlot()
    {
        if (isSelected == false)
        {
                       
            // An unselected slot keeps its frame image but with zero alpha.
            gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        else
        {
            gameObject.GetComponent<Image>().color = Color.white;
        }

        completionSprite.fillAmount = 0;

        MyText.text = Main.forgeTXT[10];
    }

    public void SetPurcent(int equipNum)
    {

        if(isSelected == false)
        {
            gameObject.GetComponent<Image>().color = new Color(1,1, 1, 0);
        }


        // A gem id of 0 means the slot is empty; runes is indexed by the id and gemName by the id
        // minus 1.
        if (Main.slot[equipNum, mySlotNumber-1] != 0)
        {
            // For example, a stored 60 gives a fill of 0.6 drawn over the full background rune.
            float fill = Main.slotPurcent[equipNum, mySlotNumber-1] / 100f;
            backImage.fillAmount = 1;
            completionSprite.sprite = GameData.runes[Main.slot[equipNum, mySlotNumber - 1]];
            backImage.sprite = GameData.runes[Main.slot[equipNum, mySlotNumber - 1]];
            completionSprite.fillAmount = fill;
            MyText.text = Main.gemName[Main.slot[equipNum, mySlotNumber - 1] - 1];
        }
        else
        {
             MyText.text = Main.forgeTXT[10];
            backImage.fillAmount = 0;
            completionSprite.fillAmount = 0;
        }
        
                  

    }

    public void SetActive()
    {

        gameObject.GetComponent<Image>().color = Color.white;

        //Setdisable the gen if it's not enough rune put in

        if (Main.slotPurcent[Main.contentWeapon - 1, UIForge.Instance.activeSlot] == 0)
        {
            // Leaving a slot whose gem is at 0% empties that slot and redraws it, before
            // activeSlot moves to this one.
            Main.slot[Main.contentWeapon - 1, UIForge.Instance.activeSlot] = 0;
            UIForge.Instance.MiniSlots[UIForge.Instance.activeSlot].GetComponent<MiniSlot>().SetPurcent(Main.contentWeapon - 1);

        }
       
        UIForge.Instance.activeSlot = mySlotNumber-1;

        // contentGem keeps its previous value when this slot is empty.
        if (Main.slot[Main.contentWeapon - 1, mySlotNumber - 1] != 0)
        {
            Main.contentGem = Main.slot[Main.contentWeapon - 1, mySlotNumber-1];
        }

        isSelected = true;

        UIForge.Instance.gemHolder.SetActive(false);
        UIForge.Instance.activeSlot = mySlotNumber - 1;
        UIForge.Instance.resetgem  = true;
        UIForge.Instance.HasGemChanged();

    }

    /// <summary>
    /// Only clears the selection look; the Main data is left as it is.
    /// </summary>
    public void SetInActive()
    {
        
        isSelected = false;
        gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0);


    }



  
}
