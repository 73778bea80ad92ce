/*
 * Drives the home screen where the player reviews stats, picks a character and equips items,
 * reading and writing the static game state held in Main. The six items are shown three at a time,
 * and firstRow picks an offset of 0 or 3 that the redraw and click methods add to their column
 * index 0..2. InitUI is the full redraw: it fills the texts and badges, then calls InitWeaponSlot
 * for the rune icons and InitWeapEffect for the effect objects. ChooseEquipItem opens a detail
 * panel and stores the chosen item in Main.contentWeapon, which EquipMe then equips before saving
 * and calling InitUI again. Awake must run before any redraw, because it builds the 2D arrays the
 * redraw reads.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class UIHome : MonoBehaviour
{
    /// <summary>
    /// Cache behind Instance, filled on first access.
    /// </summary>
    private static UIHome _instance;
    [SerializeField]
    private TextMeshProUGUI textInfo;
    [SerializeField]
    private TextMeshProUGUI textCash;
    [SerializeField]
    private TextMeshProUGUI textDurWeapon;
    [SerializeField]
    private TextMeshProUGUI textDurShield;
    [SerializeField]
    private TextMeshProUGUI[] textMob = new TextMeshProUGUI[5];
    [SerializeField]
    private TextMeshProUGUI[] equipDurability = new TextMeshProUGUI[3];
    [SerializeField]
    private TextMeshProUGUI[] equipLevel = new TextMeshProUGUI[3];
    [SerializeField]
    private GameObject[] Blasons = new GameObject[5];
    [SerializeField]
    private GameObject BigInfo;
    [SerializeField]
    private GameObject[] InfoWeapon = new GameObject[3];
    [SerializeField]
    private GameObject[] Weapon = new GameObject[3];
    [SerializeField]
    private GameObject Upgrade;
    [SerializeField]
    private GameObject[] EquipHolder = new GameObject[3];
    [SerializeField]
    private TextMeshProUGUI Upgrade1Txt;
    [SerializeField]
    private TextMeshProUGUI Upgrade2Txt;
    [SerializeField]
    private GameObject[] charPlay = new GameObject[2];
    [SerializeField]
    private GameObject charNoPlay;
    [SerializeField]
    private GameObject[] EquipObject = new GameObject[3];
    [SerializeField]
    private TextMeshProUGUI YesTxt;
    [SerializeField]
    private TextMeshProUGUI NoTxt;
    [SerializeField]
    private TextMeshProUGUI EquipTxt;
    [SerializeField]
    private Sprite EquipUS;
    [SerializeField]
    private Sprite EquipFR;
    [SerializeField]
    private TextMeshProUGUI BigWeaponName;
    [SerializeField]
    private TextMeshProUGUI BigWeaponLevel;
    [SerializeField]
    private TextMeshProUGUI BigWeaponDur;
    [SerializeField]
    private TextMeshProUGUI[] PoweTxt = new TextMeshProUGUI[3];
    [SerializeField]
    private GameObject DialogHolder;
    [SerializeField]
    private GameObject SwitchButton;
    [SerializeField]
    private GameObject SwitchButton2;
    [SerializeField]
    private GameObject[] SlotScroll = new GameObject[3];
    [SerializeField]
    private GameObject[] MyWeaponEffects = new GameObject[6];
    [SerializeField]
    private GameObject[] MyShieldEffects = new GameObject[6];
    [SerializeField]
    private GameObject[] MyWeaponEffects2 = new GameObject[6];
    [SerializeField]
    private GameObject[] MyShieldEffects2 = new GameObject[6];

    /// <summary>
    /// True while the detail panel is open, so that a second click on the same item closes it
    /// again.
    /// </summary>
    private bool bigInfoShow = false;
	
    /// <summary>
    /// One serialized row of three slot markers per column; Awake packs them into equipTag.
    /// </summary>
    [SerializeField] GameObject[] equipTag1 = new GameObject[3];
    [SerializeField] GameObject[] equipTag2 = new GameObject[3];
    [SerializeField] GameObject[] equipTag3 = new GameObject[3];
    
    [SerializeField] GameObject[] equipItem = new GameObject[3];
    
    [SerializeField] GameObject[] equipedTag = new GameObject[3];

    /// <summary>
    /// Indexed [column, slot], both 0..2.
    /// </summary>
    private GameObject[,] equipTag = new GameObject[3,3];
    
    [SerializeField] GameObject[] BigMiniSlotsFond = new GameObject[3];
    [SerializeField] GameObject[] BigMiniSlotsRune = new GameObject[3];
    
    [SerializeField] GameObject[] InfoMiniSlotsFond1 = new GameObject[3];
    [SerializeField] GameObject[] InfoMiniSlotsFond2 = new GameObject[3];
    [SerializeField] GameObject[] InfoMiniSlotsFond3 = new GameObject[3];
    [SerializeField] GameObject[] InfoMiniSlotsRune1 = new GameObject[3];
    [SerializeField] GameObject[] InfoMiniSlotsRune2 = new GameObject[3];
    [SerializeField] GameObject[] InfoMiniSlotsRune3 = new GameObject[3];

    /// <summary>
    /// Same [column, slot] layout as equipTag, filled in Awake from the six serialized arrays
    /// above.
    /// </summary>
    private GameObject[,] InfoMiniSlotsFond = new GameObject[3,3];
    
    private GameObject[,] InfoMiniSlotsRune = new GameObject[3,3];
    
    /// <summary>
    /// True shows items 0..2, false shows items 3..5; SwitchRow flips it.
    /// </summary>
    public bool firstRow = true;

    /// <summary>
    /// Lazy lookup; stays null if no UIHome exists in the loaded scenes.
    /// </summary>
    public static UIHome Instance
    {
        get
        {
			if (_instance == null)
			{
				_instance = FindObjectOfType<UIHome>();
			}
            return _instance;
        }
    }
    
    /// <summary>
    /// Inspector fields cannot hold 2D arrays, so the three per-column arrays are copied into
    /// [column, slot] form here.
    /// </summary>
    void Awake ()
    {
        for (int i = 0; i < 3; i++)
        {
            equipTag[0,i] = equipTag1[i];
            equipTag[1,i] = equipTag2[i];
            equipTag[2,i] = equipTag3[i];
            
            InfoMiniSlotsRune[0,i] = InfoMiniSlotsRune1[i];
            InfoMiniSlotsRune[1,i] = InfoMiniSlotsRune2[i];
            InfoMiniSlotsRune[2,i] = InfoMiniSlotsRune3[i];
            
            InfoMiniSlotsFond[0,i] = InfoMiniSlotsFond1[i];
            InfoMiniSlotsFond[1,i] = InfoMiniSlotsFond2[i];
            InfoMiniSlotsFond[2,i] = InfoMiniSlotsFond3[i];
        }  
        
    }
    
    /// <summary>
    /// Rebuilds the whole screen from Main; it also resets the detail panel, because both the
    /// BigInfo line below and the ChooseChar call close it.
    /// </summary>
    public void InitUI ()
    {
        Upgrade1Txt.text = Main.upgrateTXT[0];
        Upgrade2Txt.text = Main.upgrateTXT[1];
        
        YesTxt.text = Main.mainTXT[4];
        NoTxt.text = Main.mainTXT[5];
        EquipTxt.text = Main.mainTXT[7];
        
        Sprite equipSprite;               
        
        // Language 1 selects EquipUS; every other value falls back to EquipFR.
        if (Main.Language == 1)
        {
            equipSprite = EquipUS;
        }
        else
        {
            equipSprite = EquipFR;
        }
        
        for (int i = 0; i < 3; i++)
        {
            EquipObject[i].GetComponent<Image>().sprite = equipSprite;
        }
       
        textCash.text = "" + Main.TotalCash;
		
        // The row switch buttons exist only in the upgraded game, where the second row of items is
        // reachable.
        if (Main.UpgradedGame)
        {
            SwitchButton.SetActive(true);
            SwitchButton2.SetActive(true);
		}
        else
        {
            SwitchButton.SetActive(false);
            SwitchButton2.SetActive(false);
        }
        
        int rowOffset = 0;
        
        // Second row: column 0 maps to item 3, column 2 to item 5.
        if (firstRow == false)
        {
            rowOffset = 3;
        }        
        
        textDurWeapon.text = "" + Main.WeaponDurability;
        textDurShield.text = "" + Main.ShieldDurability;
        
        textInfo.text = Main.mainTXT[6] + Main.statBestDepth + " m";
        
        BigInfo.SetActive(false);

        // A blason shows only for a mob kind killed at least once.
        for (int i = 0; i < 5; i++)
        {
            textMob[i].text = "" + Main.statKillMob[i];
            
            if(Main.statKillMob[i] == 0)
            {
                Blasons[i].SetActive(false);
            }
            else
            {
                Blasons[i].SetActive(true);
            }
        }
        
        if (Main.UpgradedGame)
        {
            Upgrade.SetActive(false);
        }
        else
        {
            Upgrade.SetActive(true);
        }
        
        // DCManager reports Forge while the equipment objects are converted and the slot icons
        // built, and Home once that is done.
        DCManager.Instance.myState = DC.gameState.Forge;

        for (int i = 0; i < 3; i++)
        {
            // ConvertEquip receives the absolute item index 0..5, not the column.
            equipItem[i].GetComponent<Equipment>().ConvertEquip(i + rowOffset);

            for (int j = 0; j < 3; j++)
            {
                equipTag[i,j].SetActive(false);
                // Marker j shows when j is below the slot count; with nbrslots 2, markers 0 and 1
                // show and marker 2 stays hidden.
                if (Main.nbrslots[i + rowOffset] > j)
                {
                    equipTag[i,j].SetActive(true);
                }
            }
            
            equipDurability[i].text = "" + Main.durability[i + rowOffset];
            equipLevel[i].text = "" + Main.level[i + rowOffset];      
        }
        
        // For items whose type is not None this also rewrites the level text written above, adding
        // the mainTXT[17] prefix.
        InitWeaponSlot();
               
        DCManager.Instance.myState = DC.gameState.Home;
        
        // Reselects the saved character, which is saved again; if it is the second one and the
        // game is not upgraded, ChooseChar plays the refusal sound and changes nothing.
        ChooseChar(Main.charSelected + 1);
        
        if (!Main.UpgradedGame)
        {
            charNoPlay.SetActive(true);
        }
        else
        {
            charNoPlay.SetActive(false);
        }
        
        // Runs last so the effects reflect the state just drawn.
        InitWeapEffect();
    }
    
    /// <summary>
    /// Fills the three visible columns: equipped badge, level, durability and the mini rune icons
    /// of each slot.
    /// </summary>
    private void InitWeaponSlot()
    {
        int rowOffset = 0;
        
        if (firstRow == false)
        {
            rowOffset = 3;
        }
               
        for (int i = 0; i < 3; i++)
        {
            if (Main.equiped[i + rowOffset] == true)
            {
                equipedTag[i].SetActive(true);
            }
            else
            {
                equipedTag[i].SetActive(false);
            }
            
            // An item of type None hides both its info block and its weapon object.
            if (Main.myEquipType[i + rowOffset] != (int)DC.equipType.None)
            {
                InfoWeapon[i].SetActive(true);
                Weapon[i].SetActive(true);
                
                equipLevel[i].text = Main.mainTXT[17] + Main.level[i + rowOffset];
                equipDurability[i].text = "" + Main.durability[i + rowOffset];

                for (int j = 0; j < 3; j++)
                {
                    equipTag[i,j].SetActive(false);
                    if (Main.nbrslots[i + rowOffset] >= j + 1)
                    {
                        equipTag[i,j].SetActive(true);

                        // Rune and background both take the sprite of the rune id from
                        // GameData.runes; only the rune image is partly filled, so a rune at 40
                        // percent fills 0.4 of its image over the full background.
                        InfoMiniSlotsRune[i,j].GetComponent<Image>().sprite = GameData.runes[Main.slot[i + rowOffset, j]];
                        InfoMiniSlotsFond[i,j].GetComponent<Image>().sprite = GameData.runes[Main.slot[i + rowOffset, j]];
                        
                        InfoMiniSlotsRune[i,j].GetComponent<Image>().fillAmount = Main.slotPurcent[i + rowOffset, j] / 100f;
                    }
                    else
                    {
                        equipTag[i,j].SetActive(false);
                    }
                }
            }
            else
            {
                InfoWeapon[i].SetActive(false);
                Weapon[i].SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// numItem is the 1-based button number 1..3 of the visible row.
    /// </summary>
    public void ChooseEquipItem(int numItem)
    {
        int rowOffset = 0;
        
        if (firstRow == false)
        {
            rowOffset = 3;
        }    
        
        AudioController.Play("MenuSelect");
        
        // Without the upgrade, the third button opens the upgrade screen through DCManager instead
        // of showing an item.
        if (numItem == 3 && Main.UpgradedGame == false)
        {
            DCManager.Instance.myState = DC.gameState.Upgrade;
            DCManager.Instance.initUI();
        }
        else
        {
            // contentWeapon stores the 1-based absolute item: on the second row button 2 gives 2 +
            // 3 = 5. After numItem-- the column is 1, so contentWeapon - 1 and numItem + rowOffset
            // both equal 4 and address the same item below.
            int previousWeapon = Main.contentWeapon;
            
            Main.contentWeapon = numItem + rowOffset;
            
            numItem--;

            // Clicking the item that is already shown while the panel is open falls to the else
            // branch and closes the panel.
            if (Main.contentWeapon != previousWeapon || bigInfoShow == false)
            {
                BigInfo.SetActive(true);
                bigInfoShow = true;
                
                if (Main.equiped[numItem + rowOffset] == false)
                {
                    DialogHolder.SetActive(true);
                }
                
                string superTXT = string.Empty;
                string reinforcedTXT = string.Empty;
                string suffTXT = string.Empty;
                
                string typeTXT = string.Empty;
                string kindTXT = string.Empty;                
                
                // Builds name parts from completed runes only. Ids 8..14 are treated like 1..7,
                // and any of them also adds equipTXT[3]. suffTXT is shared by several checks, so
                // a later slot overwrites an earlier slot's word.
                for (int i = 0; i < 3; i++)
                {
                    if (Main.slot[Main.contentWeapon - 1, i] > 7 && Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
                    {
                        superTXT = Main.equipTXT[3] + " ";
                    }

                    if ((Main.slot[Main.contentWeapon - 1, i] == 1 || Main.slot[Main.contentWeapon - 1, i] == 8) && Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
                    {
                        reinforcedTXT = Main.equipTXT[4] + " ";
                    }
                    
                    if ((Main.slot[Main.contentWeapon - 1, i] > 1 && Main.slot[Main.contentWeapon - 1, i] < 5 || Main.slot[Main.contentWeapon - 1, i] > 8 && Main.slot[Main.contentWeapon - 1, i] < 12) && Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
                    {
                        suffTXT = Main.equipTXT[5] + " ";
                    }
                    
                    if ((Main.slot[Main.contentWeapon - 1, i] == 5 || Main.slot[Main.contentWeapon - 1, i] == 12) && Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
                    {
                        suffTXT = Main.equipTXT[6] + " ";
                    }
                    
                    if ((Main.slot[Main.contentWeapon - 1, i] == 6 || Main.slot[Main.contentWeapon - 1, i] == 13) && Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
                    {
                        suffTXT = Main.equipTXT[7] + " ";
                    }
                    
                    if ((Main.slot[Main.contentWeapon - 1, i] == 7 || Main.slot[Main.contentWeapon - 1, i] == 14) && Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
                    {
                        suffTXT = Main.equipTXT[8] + " ";
                    }
                }

                // The item's subtype enum indexes the matching name table, and equipTXT 0..2 gives
                // the kind word.
                switch (Weapon[numItem].GetComponent<Equipment>().myType)
                {
                    case DC.equipType.Sword :
                        typeTXT = Main.swordTXT[(int)Weapon[numItem].GetComponent<Equipment>().swordType];
                        kindTXT = Main.equipTXT[0];
                        break;
                
                    case DC.equipType.Mace :
                        typeTXT = Main.maceTXT[(int)Weapon[numItem].GetComponent<Equipment>().maceType];
                        kindTXT = Main.equipTXT[1];
                        break;
                
                    case DC.equipType.Shield :
                        typeTXT = Main.shieldTXT[(int)Weapon[numItem].GetComponent<Equipment>().shieldType];
                        kindTXT = Main.equipTXT[2];
                        
                        // For shields, this word switches to its other spelling. The check only
                        // fires when equipTXT[4], with its trailing space, is exactly this string.
                        if (reinforcedTXT == "Renforcée ")
                        {
                            reinforcedTXT = "Renforcé ";
                        }
                        break;
                }
                
                // Each part ends in a space when set; with only the equipTXT[4] word and the
                // equipTXT[5] word, the name reads those two words, the subtype and the kind word.
                // Language 2 moves the kind word first and the rune words after the subtype.
                BigWeaponName.text = superTXT + reinforcedTXT + suffTXT + typeTXT + " " + kindTXT;

                if (Main.Language == 2)
                {
                    BigWeaponName.text = superTXT + kindTXT + " " + typeTXT + " " + suffTXT + reinforcedTXT;
                }
                
                // Length is counted before the tag is added; names over 44 characters get the
                // TextMesh Pro size tag and render at 80 percent.
                if (BigWeaponName.text.Length > 44)
                {
                    BigWeaponName.text = "<size=80%>" + BigWeaponName.text;
                }
                
                // The yes/no equip dialog shows only for an item that is not yet equipped.
                if (Main.equiped[numItem + rowOffset])
                {
                    DialogHolder.SetActive(false);
                }
                else
                {
                    DialogHolder.SetActive(true);
                }
                
                // An empty item shows no details, so the panel opened above is closed again.
                if (Main.myEquipType[numItem + rowOffset] != (int)DC.equipType.None)
                {
                    BigWeaponLevel.text = Main.mainTXT[17] + Main.level[numItem + rowOffset];
                    BigWeaponDur.text = "Dur " + Main.durability[numItem + rowOffset];

                    for (int i = 0; i < 3; i++)
                    {
                        // Only the item's unlocked slots get a scroll; the rest are hidden.
                        if (Main.nbrslots[numItem + rowOffset] > i)
                        {
                            SlotScroll[i].SetActive(true);
                            
                            BigMiniSlotsRune[i].GetComponent<Image>().sprite = GameData.runes[Main.slot[numItem + rowOffset, i]];
                            BigMiniSlotsFond[i].GetComponent<Image>().sprite = GameData.runes[Main.slot[numItem + rowOffset, i]];
                            
                            BigMiniSlotsRune[i].GetComponent<Image>().fillAmount = Main.slotPurcent[numItem + rowOffset, i] / 100f;
                            
                            // Rune id 0 marks an empty slot and gives index -1, so the power line
                            // stays blank.
                            int gemIndex = Main.slot[numItem + rowOffset, i] - 1;
                            
                            if (gemIndex == -1)
                            {
                                PoweTxt[i].text = string.Empty;
                            }
                            else
                            {
                                // Shows the gem name and the first four characters of its
                                // explanation, so each gemExplain entry must be at least four
                                // characters long.
                                PoweTxt[i].text = Main.gemName[gemIndex] + " " + Main.gemExplain[gemIndex].Substring(0, 4); 
                            }
                            
                        }
                        else
                        {
                            SlotScroll[i].SetActive(false);
                        }
                    }
                }
                else
                {
                    BigInfo.SetActive(false);
                    bigInfoShow = false;
                }

            }
            else
            {
                BigInfo.SetActive(false);
                bigInfoShow = false;
            }
        }
    }
    
    /// <summary>
    /// numItem 1 picks the first character, 2 the second; the detail panel closes either way.
    /// </summary>
    public void ChooseChar(int numItem)
    {        
        AudioController.Play("MenuSelect");
        
        BigInfo.SetActive(false);
        bigInfoShow = false;
        
        if (numItem == 1)
        {
            // The chosen character shows its equipment and the other hides it, then the choice is
            // saved.
            charPlay[0].GetComponent<SelectChar>().SelectMe();
            charPlay[1].GetComponent<SelectChar>().UnSelectMe();
            charPlay[0].GetComponent<Player>().showEquip();
            charPlay[1].GetComponent<Player>().UnShowEquip();
            Main.charSelected = 0;
            Save.PlayerPrefs();                                   
        }
        else if (numItem == 2 && Main.UpgradedGame)
        {
            charPlay[1].GetComponent<SelectChar>().SelectMe();
            charPlay[0].GetComponent<SelectChar>().UnSelectMe();
            charPlay[1].GetComponent<Player>().showEquip();
            charPlay[0].GetComponent<Player>().UnShowEquip();
            Main.charSelected = 1;
            Save.PlayerPrefs();  
        }
		else
		{
			// Any other call, including the second character without the upgrade, only plays the
			// refusal sound and saves nothing.
			AudioController.Play("NotGood");
		}
    }
    
    /// <summary>
    /// Acts on Main.contentWeapon, so it depends on ChooseEquipItem having set it; yes equips, no
    /// just closes the panel.
    /// </summary>
    public void EquipMe(bool yes)
    {
        if (yes)
        {            
            // Swords and maces share one weapon slot: all six items are scanned, so an equipped
            // weapon on the hidden row is also unequipped.
            if (Main.myEquipType[Main.contentWeapon - 1] == (int)DC.equipType.Sword || Main.myEquipType[Main.contentWeapon - 1] == (int)DC.equipType.Mace)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (Main.equiped[i] && (Main.myEquipType[i] == (int)DC.equipType.Sword || Main.myEquipType[i] == (int)DC.equipType.Mace))
                    {
                        Main.equiped[i] = false;
                    }
                }
                
                Main.equiped[Main.contentWeapon - 1] = true;
                
                // Copies the new weapon's type, level and durability into the Main fields that
                // describe the equipped weapon.
                Main.typeWeapon = Main.myEquipType[Main.contentWeapon - 1];
                Main.levelWeapon = Main.level[Main.contentWeapon - 1];
                Main.WeaponDurability = Main.durability[Main.contentWeapon - 1];
                
                DCManager.Instance.ChangeIconWeapon();
            }
            else
            {
                
                // Any type other than sword or mace takes this branch, which unequips only shields
                // before equipping the chosen item.
                for (int i = 0; i < 6; i++)
                {
                    if (Main.equiped[i] && Main.myEquipType[i] == (int)DC.equipType.Shield)
                    {                        
                        Main.equiped[i] = false;
                    }
                }
                
                Main.equiped[Main.contentWeapon - 1] = true;
                
                Main.ShieldDurability = Main.durability[Main.contentWeapon - 1];
            }
            
            Save.PlayerPrefs();
            
            // Redraws both rows' worth of state; the ChooseChar call inside InitUI also closes the
            // panel and clears bigInfoShow.
            InitUI();
        }
        else
        {
            BigInfo.SetActive(false);
            bigInfoShow = false;
        }
    }
    
    /// <summary>
    /// Lights the effect objects for the runes of the equipped weapon and shield, looking only at
    /// the visible row.
    /// </summary>
    private void InitWeapEffect()
    {
        int rowOffset = 0;
        
        if (firstRow == false)
        {
            rowOffset = 3;
        }
        
        int weaponIndex = -1;
        int shieldIndex = -1;
        
        int tempWeapon = 0;
        int tempShield = 0;
        
        // weaponIndex and shieldIndex are columns 0..2; an item equipped on the hidden row leaves
        // its index at -1 and lights nothing.
        for (int i = 0; i < 3; i++)
        {
            if (Main.equiped[i + rowOffset] && Main.myEquipType[i + rowOffset] == (int)DC.equipType.Shield)
            {
                shieldIndex = i;
            }
            else if (Main.equiped[i + rowOffset] && Main.myEquipType[i + rowOffset] == (int)DC.equipType.Sword)
            {
                weaponIndex = i;
            }
            else if (Main.equiped[i + rowOffset] && Main.myEquipType[i + rowOffset] == (int)DC.equipType.Mace)
            {
                weaponIndex = i;
            }
        }
        
        // Clears all 24 effect objects first, so an effect from a previous redraw never stays lit.
        for (int i = 0; i < 6; i++)
        {
            MyWeaponEffects[i].SetActive(false);
            MyShieldEffects[i].SetActive(false);
            MyWeaponEffects2[i].SetActive(false);
            MyShieldEffects2[i].SetActive(false);
        }
        
        if (weaponIndex != -1)
        {
            for (int i = 0; i < 3; i++)
            {
                // Only completed runes count. Ids 2..7 and 9..14 light the same six effects, so id
                // 11 lights entry 2; ids 0, 1 and 8 have no case and light nothing.
                if (Main.slotPurcent[weaponIndex + rowOffset, i] == 100)
                {
                    switch (Main.slot[weaponIndex + rowOffset, i])
                    {
                        case 2 :
                            MyWeaponEffects[0].SetActive(true);
                            MyWeaponEffects2[0].SetActive(true);
                            tempWeapon++;
                            break;
                        case 3 :
                            MyWeaponEffects[1].SetActive(true);
                            MyWeaponEffects2[1].SetActive(true);
                            tempWeapon++;
                            break;
                        case 4 :
                            MyWeaponEffects[2].SetActive(true);
                            MyWeaponEffects2[2].SetActive(true);
                            tempWeapon++;
                            break;
                        case 5 :
                            MyWeaponEffects[3].SetActive(true);
                            MyWeaponEffects2[3].SetActive(true);
                            tempWeapon++;
                            break;
                        case 6 :
                            MyWeaponEffects[4].SetActive(true);
                            MyWeaponEffects2[4].SetActive(true);
                            tempWeapon++;
                            break;
                        case 7 :
                            MyWeaponEffects[5].SetActive(true);
                            MyWeaponEffects2[5].SetActive(true);
                            tempWeapon++;
                            break;
                            
                        case 9 :
                            MyWeaponEffects[0].SetActive(true);
                            MyWeaponEffects2[0].SetActive(true);
                            tempWeapon++;
                            break;
                        case 10 :
                            MyWeaponEffects[1].SetActive(true);
                            MyWeaponEffects2[1].SetActive(true);
                            tempWeapon++;
                            break;
                        case 11 :
                            MyWeaponEffects[2].SetActive(true);
                            MyWeaponEffects2[2].SetActive(true);
                            tempWeapon++;
                            break;
                        case 12 :
                            MyWeaponEffects[3].SetActive(true);
                            MyWeaponEffects2[3].SetActive(true);
                            tempWeapon++;
                            break;
                        case 13 :
                            MyWeaponEffects[4].SetActive(true);
                            MyWeaponEffects2[4].SetActive(true);
                            tempWeapon++;
                            break;
                        case 14 :
                            MyWeaponEffects[5].SetActive(true);
                            MyWeaponEffects2[5].SetActive(true);
                            tempWeapon++;
                            break;
                    }
                }
            }
        }
        
        if (shieldIndex != -1)
        {
            for (int i = 0; i < 3; i++)
            {
                // Same rune-to-effect mapping as for the weapon, applied to the shield arrays.
                if (Main.slotPurcent[shieldIndex + rowOffset, i] == 100)
                {
                    switch (Main.slot[shieldIndex + rowOffset, i])
                    {
                        case 2 :
                            MyShieldEffects[0].SetActive(true);
                            MyShieldEffects2[0].SetActive(true);
                            tempShield++;
                            break;
                        case 3 :
                            MyShieldEffects[1].SetActive(true);
                            MyShieldEffects2[1].SetActive(true);
                            tempShield++;
                            break;
                        case 4 :
                            MyShieldEffects[2].SetActive(true);
                            MyShieldEffects2[2].SetActive(true);
                            tempShield++;
                            break;
                        case 5 :
                            MyShieldEffects[3].SetActive(true);
                            MyShieldEffects2[3].SetActive(true);
                            tempShield++;
                            break;
                        case 6 :
                            MyShieldEffects[4].SetActive(true);
                            MyShieldEffects2[4].SetActive(true);
                            tempShield++;
                            break;
                        case 7 :
                            MyShieldEffects[5].SetActive(true);
                            MyShieldEffects2[5].SetActive(true);
                            tempShield++;
                            break;
                            
                        case 9 :
                            MyShieldEffects[0].SetActive(true);
                            MyShieldEffects2[0].SetActive(true);
                            tempShield++;
                            break;
                        case 10 :
                            MyShieldEffects[1].SetActive(true);
                            MyShieldEffects2[1].SetActive(true);
                            tempShield++;
                            break;
                        case 11 :
                            MyShieldEffects[2].SetActive(true);
                            MyShieldEffects2[2].SetActive(true);
                            tempShield++;
                            break;
                        case 12 :
                            MyShieldEffects[3].SetActive(true);
                            MyShieldEffects2[3].SetActive(true);
                            tempShield++;
                            break;
                        case 13 :
                            MyShieldEffects[4].SetActive(true);
                            MyShieldEffects2[4].SetActive(true);
                            tempShield++;
                            break;
                        case 14 :
                            MyShieldEffects[5].SetActive(true);
                            MyShieldEffects2[5].SetActive(true);
                            tempShield++;
                            break;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Shows the other three items; contentWeapon is left as it was, and InitUI closes the detail
    /// panel.
    /// </summary>
    public void SwitchRow()
    {
        AudioController.Play("Switch");
        
        if (firstRow)
        {
            firstRow = false;
        }
        else
        {
            firstRow = true;
        }
        
        InitUI();
    }
}
