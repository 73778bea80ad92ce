/*
 * Runs a forge screen. The player drags one equipment item onto the anvil, picks a gem for one of
 * its sockets, and spends drop ingredients to fill that socket toward 100 percent. Almost all
 * state is static data on Main: per-item arrays indexed by contentWeapon - 1, the socket grids
 * slot and slotPurcent, and the ingredient totals. This component copies that data into the UI and
 * writes results back. InitUI rebuilds the screen for the visible row of three items.
 * HasWeaponChanged leads through refreshEquipInfo to HasGemChanged, which in turn calls
 * FillUpScroll, and FillUpScroll parses the recipe into the lists that TryCraft checks and
 * consumes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using TMPro;

public class UIForge : MonoBehaviour, IHaveChangedWeapon
{

    [SerializeField] private GameObject InfoInForge;
    [SerializeField] private TextMeshProUGUI DurInForge;
    [SerializeField] private TextMeshProUGUI LevelInForge;
    [SerializeField] private GameObject FinalGemSlot;
    [SerializeField] private GameObject FinalWeaponSlot;
    [SerializeField] private TextMeshProUGUI textInfo;
    [SerializeField] private TextMeshProUGUI textError;
    [SerializeField] private GameObject FillUp;
    [SerializeField] private GameObject EquipSlot1;
    [SerializeField] private GameObject EquipSlot2;
    [SerializeField] private GameObject EquipSlot3;
    [SerializeField] private GameObject Scroll;
    [SerializeField] private TextMeshProUGUI FormulaDetail;
    [SerializeField] private TextMeshProUGUI FormulaName;
    [SerializeField] private GameObject Upgrade;
    [SerializeField] private TextMeshProUGUI equipNameTXT;
    [SerializeField] private TextMeshProUGUI costTxt;
    public GameObject gemHolder;
    [SerializeField] private TextMeshProUGUI LuckyTxt;
    [SerializeField] private TextMeshProUGUI Upgrade1Txt;
    [SerializeField] private TextMeshProUGUI Upgrade2Txt;
    [SerializeField] private GameObject[] IngrediantsTXT = new GameObject[5];
    [SerializeField] private GameObject[] Equip = new GameObject[3];
    [SerializeField] private GameObject ImageDrag;
    [SerializeField] private GameObject[] Formula = new GameObject[4];
    [SerializeField] private TextMeshProUGUI[] FormulaTXT = new TextMeshProUGUI[4];
    [SerializeField] private GameObject[] Gems = new GameObject[14];
    public GameObject[] MiniSlots = new GameObject[3];
    [SerializeField] private Texture[] Ingrediants = new Texture[5];
    public GameObject[] InfoWeapon = new GameObject[3];
    [SerializeField] private GameObject[] InfoMiniSlots1 = new GameObject[3];
    [SerializeField] private GameObject[] InfoMiniSlots2 = new GameObject[3];
    /// <summary>
    /// Each group of three cells covers one visible item position. Awake copies these arrays into
    /// the 2D grids below.
    /// </summary>
    [SerializeField] private GameObject[] InfoMiniSlots3 = new GameObject[3];
    [SerializeField] private GameObject[] InfoMiniSlotsFond1 = new GameObject[3];
    [SerializeField] private GameObject[] InfoMiniSlotsFond2 = new GameObject[3];
    [SerializeField] private GameObject[] InfoMiniSlotsFond3 = new GameObject[3];
    /// <summary>
    /// Built in Awake: the first index is the visible item position (0-2) and the second is the
    /// socket (0-2), so InitWeaponSlot can loop over both.
    /// </summary>
    private GameObject[,] InfoMiniSlots = new GameObject[3, 3];
    private GameObject[,] InfoMiniSlotsFond = new GameObject[3, 3];
    [SerializeField] private GameObject[] InfoMiniSlotsRune1 = new GameObject[3];
    [SerializeField] private GameObject[] InfoMiniSlotsRune2 = new GameObject[3];
    [SerializeField] private GameObject[] InfoMiniSlotsRune3 = new GameObject[3];
    private GameObject[,] InfoMiniSlotsRune = new GameObject[3, 3];
    [SerializeField] private TextMeshProUGUI[] InfoLevel = new TextMeshProUGUI[3];
    [SerializeField] private TextMeshProUGUI[] InfoDurability = new TextMeshProUGUI[3];
    /// <summary>
    /// Chooses which group of three items is shown: Main indices 0-2 when true and 3-5 when false.
    /// Most methods turn this into a rowOffset of 0 or 3.
    /// </summary>
    public bool firstRow = true;
    [SerializeField] private GameObject SwitchButton;
    [SerializeField] private GameObject SwitchButton2;
    /// <summary>
    /// Index (0-2) of the socket on the anvil item that gem choice and crafting act on.
    /// HasWeaponChanged resets it to 0.
    /// </summary>
    public int activeSlot = 0;
    /// <summary>
    /// Read once by HasGemChanged. ChooseGem sets it to false so the next HasGemChanged keeps the
    /// gem just chosen instead of clearing contentGem. The other branch restores it to true.
    /// </summary>
    public bool resetgem = true;
    public bool gemEmpty = true;
    public bool anvilEmpty = true;
    /// <summary>
    /// Parallel to IngrediantNbr: entry i holds an ingredient type as a DC.typeDropMob int, and
    /// IngrediantNbr[i] holds the amount the current recipe needs. FillUpScroll fills both lists.
    /// </summary>
    private List<int> IngrediantToUse = new List<int>();
    private List<int> IngrediantNbr = new List<int>();

    static UIForge _instance;
    public static UIForge Instance
    {
        get
        {
            // FindObjectOfType runs only while the cache compares equal to null, which for a
            // destroyed Unity object is also true. The getter returns null when the scene has no
            // UIForge.
            if (_instance == null)
                _instance = FindObjectOfType<UIForge>();

            return _instance;
        }

    }

    public void Awake()
    {

        // Links the serialized per-row arrays into the 3x3 grids. This must happen before
        // InitWeaponSlot, which reads only the grids.
        for (int i = 0; i < 3; i++)
        {
            InfoMiniSlots[0, i] = InfoMiniSlots1[i];
            InfoMiniSlots[1, i] = InfoMiniSlots2[i];
            InfoMiniSlots[2, i] = InfoMiniSlots3[i];
            InfoMiniSlotsRune[0, i] = InfoMiniSlotsRune1[i];
            InfoMiniSlotsRune[1, i] = InfoMiniSlotsRune2[i];
            InfoMiniSlotsRune[2, i] = InfoMiniSlotsRune3[i];
            InfoMiniSlotsFond[0, i] = InfoMiniSlotsFond1[i];
            InfoMiniSlotsFond[1, i] = InfoMiniSlotsFond2[i];
            InfoMiniSlotsFond[2, i] = InfoMiniSlotsFond3[i];
        }
    }

    public void InitUI()
    {
        Upgrade1Txt.text = Main.upgrateTXT[0];
        Upgrade2Txt.text = Main.upgrateTXT[1];
        equipNameTXT.text = "";
        InfoInForge.SetActive(false);
        EraseLucky();

        // The row switch buttons appear only in the upgraded game, because only then can a second
        // row of items be reached.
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

        // Each text shows the player's current stock of one ingredient. TryCraft updates these
        // same entries by index after it spends ingredients.
        IngrediantsTXT[0].GetComponent<TextMeshProUGUI>().text = "" + Main.TotalBlood;
        IngrediantsTXT[1].GetComponent<TextMeshProUGUI>().text = "" + Main.TotalMercury;
        IngrediantsTXT[2].GetComponent<TextMeshProUGUI>().text = "" + Main.TotalEctoplasm;
        IngrediantsTXT[3].GetComponent<TextMeshProUGUI>().text = "" + Main.TotalSulfur;
        IngrediantsTXT[4].GetComponent<TextMeshProUGUI>().text = "" + Main.TotalTooth;
        costTxt.text = Main.forgeTXT[11];
        textInfo.text = Main.forgeTXT[9];
        ImageDrag.SetActive(true);
        textError.text = "";
        FillUp.SetActive(false);
        Scroll.SetActive(false);
        MiniSlots[0].SetActive(false);
        MiniSlots[1].SetActive(false);
        MiniSlots[2].SetActive(false);
        PlaceEquip();
        // The number of selectable gems equals the player level, capped at the 14 gem buttons. For
        // example, level 5 shows Gems[0] to Gems[4], and level 20 shows all 14.
        int visibleGems = Main.PlayerLvl;
        if (visibleGems > 14)
        {
            visibleGems = 14;
        }
        for (int i = 0; i < 14; i++)
        {
            Gems[i].SetActive(true);
            if (visibleGems <= i)
            {
                Gems[i].SetActive(false);
            }
        }
        gemEmpty = true;
        anvilEmpty = true;
        gemHolder.SetActive(false);

        if (Main.UpgradedGame)
        {
            Upgrade.SetActive(false);
        }
        else
        {
            Upgrade.SetActive(true);
        }
        // Runs last so the info panels reflect the row and data that InitUI has just set up.
        InitWeaponSlot();
    }

    private void PlaceEquip()
    {
        // Maps the three visible positions to Main item indices: position i becomes i + rowOffset.
        int rowOffset = 0;
        if (!firstRow)
        {
            rowOffset = 3;
        }

        for (int i = 0; i < 3; i++)
        {
            Equip[i].SetActive(true);
            // Each item type uses its own GameData sprite array, indexed by the item's subtype.
            // Any other type, including None, hides that position.
            if (Main.myEquipType[i + rowOffset] == (int)DC.equipType.Shield)
            {
                Equip[i].GetComponent<Image>().sprite = GameData.shields[Main.myEquipSubType[i + rowOffset]];
                Equip[i].GetComponent<Equipment>().ConvertEquip(i + rowOffset);
            }
            else if (Main.myEquipType[i + rowOffset] == (int)DC.equipType.Sword)
            {
                Equip[i].GetComponent<Image>().sprite = GameData.swords[Main.myEquipSubType[i + rowOffset]];
                Equip[i].GetComponent<Equipment>().ConvertEquip(i + rowOffset);
            }
            else if (Main.myEquipType[i + rowOffset] == (int)DC.equipType.Mace)
            {
                Equip[i].GetComponent<Image>().sprite = GameData.maces[Main.myEquipSubType[i + rowOffset]];
                Equip[i].GetComponent<Equipment>().ConvertEquip(i + rowOffset);
            }
            else
            {
                Equip[i].SetActive(false);
            }
        }
    }

    public void TryCraft()
    {
        // Set by the check loop below; the loop never changes a total, so a refused craft leaves
        // every stock untouched.
        bool ingredientShort = false;

        // The checks run in order: no item on the anvil (contentWeapon is 1-based, so 0 means
        // empty), an item with no sockets, then no gem chosen. Only the first failing check shows
        // its message.
        if (Main.contentWeapon == 0)
        {
            textInfo.text = "";
            textError.text = Main.forgeTXT[0];
            AudioController.Play("NotGood");
        }
        else if (Main.nbrslots[Main.contentWeapon - 1] == 0)
        {
            textInfo.text = "";
            textError.text = Main.forgeTXT[1];
            AudioController.Play("NotGood");
        }
        else if (Main.contentGem == 0)
        {
            textInfo.text = "";
            textError.text = Main.forgeTXT[2];
            AudioController.Play("NotGood");
        }
        else
        {


            // Each recipe entry is compared with the full stock of its type before anything is
            // subtracted.
            for (int i = 0; i < IngrediantToUse.Count; i++)
            {
                switch (IngrediantToUse[i])
                {
                    case (int)DC.typeDropMob.Blood:
                        if (Main.TotalBlood < IngrediantNbr[i])
                        {
                            ingredientShort = true;
                        }
                        break;
                    case (int)DC.typeDropMob.Mercury:
                        if (Main.TotalMercury < IngrediantNbr[i])
                        {
                            ingredientShort = true;
                        }
                        break;
                    case (int)DC.typeDropMob.Ectoplasm:
                        if (Main.TotalEctoplasm < IngrediantNbr[i])
                        {
                            ingredientShort = true;
                        }
                        break;
                    case (int)DC.typeDropMob.Sulfur:
                        if (Main.TotalSulfur < IngrediantNbr[i])
                        {
                            ingredientShort = true;
                        }
                        break;
                    case (int)DC.typeDropMob.Tooth:
                        if (Main.TotalTooth < IngrediantNbr[i])
                        {
                            ingredientShort = true;
                        }
                        break;
                    default:
                        break;
                }
            }

            // The check loop above sets ingredientShort when any ingredient is short, and the craft
            // is then refused. Both conditions are needed: a slot already at 100 never consumes
            // ingredients.
            if (!ingredientShort & Main.slotPurcent[Main.contentWeapon - 1, activeSlot] < 100)
            {
                // Spends each recipe entry, refreshes the matching counter (IngrediantsTXT 0-4 in
                // the fixed order Blood, Mercury, Ectoplasm, Sulfur, Tooth) and bounces it.
                for (int i = 0; i < IngrediantToUse.Count; i++)
                {
                    switch (IngrediantToUse[i])
                    {
                        case (int)DC.typeDropMob.Blood:
                            Main.TotalBlood -= IngrediantNbr[i];
                            IngrediantsTXT[0].GetComponent<TextMeshProUGUI>().text = "" + Main.TotalBlood;
                            IngrediantsTXT[0].GetComponent<GiggleRecT>().Bounce();
                            break;
                        case (int)DC.typeDropMob.Mercury:
                            Main.TotalMercury -= IngrediantNbr[i];
                            IngrediantsTXT[1].GetComponent<TextMeshProUGUI>().text = "" + Main.TotalMercury;
                            IngrediantsTXT[1].GetComponent<GiggleRecT>().Bounce();
                            break;
                        case (int)DC.typeDropMob.Ectoplasm:
                            Main.TotalEctoplasm -= IngrediantNbr[i];
                            IngrediantsTXT[2].GetComponent<TextMeshProUGUI>().text = "" + Main.TotalEctoplasm;
                            IngrediantsTXT[2].GetComponent<GiggleRecT>().Bounce();
                            break;
                        case (int)DC.typeDropMob.Sulfur:
                            Main.TotalSulfur -= IngrediantNbr[i];
                            IngrediantsTXT[3].GetComponent<TextMeshProUGUI>().text = "" + Main.TotalSulfur;
                            IngrediantsTXT[3].GetComponent<GiggleRecT>().Bounce();
                            break;
                        case (int)DC.typeDropMob.Tooth:
                            Main.TotalTooth -= IngrediantNbr[i];
                            IngrediantsTXT[4].GetComponent<TextMeshProUGUI>().text = "" + Main.TotalTooth;
                            IngrediantsTXT[4].GetComponent<GiggleRecT>().Bounce();
                            break;
                        default:
                            break;
                    }
                }

                AudioController.Play("Craft");

                // At 0 percent the socket has no progress yet, so this first craft commits the
                // chosen gem to the socket. It also raises the item price by 10 percent using
                // integer math: 250 becomes 250 + 2500/100 = 275, while 5 stays 5 + 50/100 = 5.
                if (Main.slotPurcent[Main.contentWeapon - 1, activeSlot] == 0)
                {
                    Main.slot[Main.contentWeapon - 1, activeSlot] = Main.contentGem;
                    gemHolder.SetActive(false);
                    Main.myEquipPrice[Main.contentWeapon - 1] = Main.myEquipPrice[Main.contentWeapon - 1] + ((10 * Main.myEquipPrice[Main.contentWeapon - 1]) / 100);
                    Save.PlayerPrefs();
                }

                // Range(0, 100) with ints returns 0 to 99. Values 21 to 99 (79 outcomes) add 20
                // points; values 0 to 20 (21 outcomes) are lucky and add 40 points.
                int luckyOrNot = UnityEngine.Random.Range(0, 100);
                if (luckyOrNot > 20)//NORMAL
                {
                    FillUp.GetComponent<FillUp>().FillMe(.2f);
                    // The clamp keeps progress at or below 100. For example, 90 + 20 = 110 is
                    // stored as 100.
                    Main.slotPurcent[Main.contentWeapon - 1, activeSlot] += 20;
                    if (Main.slotPurcent[Main.contentWeapon - 1, activeSlot] > 100)
                    {
                        Main.slotPurcent[Main.contentWeapon - 1, activeSlot] = 100;
                    }
                    MiniSlots[activeSlot].GetComponent<MiniSlot>().SetPurcent(Main.contentWeapon - 1);
                }
                else//LUCKY
                {
                    FillUp.GetComponent<FillUp>().FillMe(.4f);
                    FillUp.GetComponent<FillUp>().Lucky();
                    Main.slotPurcent[Main.contentWeapon - 1, activeSlot] += 40;
                    if (Main.slotPurcent[Main.contentWeapon - 1, activeSlot] > 100)
                    {
                        Main.slotPurcent[Main.contentWeapon - 1, activeSlot] = 100;
                    }
                    MiniSlots[activeSlot].GetComponent<MiniSlot>().SetPurcent(Main.contentWeapon - 1);
                    LuckyTxt.text = Main.forgeTXT[3];
                    // Invoke finds the method by its name string, so the lucky text clears after 2
                    // seconds only while that name matches EraseLucky.
                    Invoke("EraseLucky", 2);

                }

                // The socket has just reached completion: the screen reports the finished gem by
                // name, and gem ids are 1-based, hence the - 1.
                if (Main.slotPurcent[Main.contentWeapon - 1, activeSlot] == 100)
                {

                    textInfo.text = Main.forgeTXT[4] + Main.gemName[Main.slot[Main.contentWeapon - 1, activeSlot] - 1];
                    textError.text = "";
                    // Only contentGem 1 (+10%) and 8 (+20%) change durability, rounded to the
                    // nearest integer. For example, 47 with gem 1 gives 47 + RoundToInt(4.7) = 52.
                    int lastDurability = Main.durability[Main.contentWeapon - 1];
                    if (Main.contentGem == 1)
                    {
                        Main.durability[Main.contentWeapon - 1] = lastDurability + Mathf.RoundToInt((lastDurability * 10f / 100f));
                    }
                    if (Main.contentGem == 8)
                    {
                        Main.durability[Main.contentWeapon - 1] = lastDurability + Mathf.RoundToInt((lastDurability * 20f / 100f));
                    }
                    CheckName();
                    DurInForge.text = "" + Main.durability[Main.contentWeapon - 1];
                    // If the item is equipped, the new durability is also copied into the live
                    // weapon or shield durability so it applies right away.
                    if (Main.myEquipType[Main.contentWeapon - 1] == (int)DC.equipType.Sword || Main.myEquipType[Main.contentWeapon - 1] == (int)DC.equipType.Mace)
                    {
                        if (Main.equiped[Main.contentWeapon - 1])
                        {
                            Main.WeaponDurability = Main.durability[Main.contentWeapon - 1];
                        }
                    }
                    else if (Main.myEquipType[Main.contentWeapon - 1] == (int)DC.equipType.Shield)
                    {
                        if (Main.equiped[Main.contentWeapon - 1])
                        {
                            Main.ShieldDurability = Main.durability[Main.contentWeapon - 1];
                        }
                    }

                }
                Save.PlayerPrefs();
                // Redraws the active socket's ring from the stored percent, for example 60 gives a
                // fill of 0.6.
                MiniSlots[activeSlot].GetComponent<MiniSlot>().completionSprite.fillAmount = Main.slotPurcent[Main.contentWeapon - 1, activeSlot] / 100f;
                InitWeaponSlot();
            }
            else if (Main.slotPurcent[Main.contentWeapon - 1, activeSlot] == 100)
            {
                textInfo.text = "";
                textError.text = Main.forgeTXT[5];
                AudioController.Play("NotGood");
            }
            else
            {
                textInfo.text = "";
                textError.text = Main.forgeTXT[6];
                AudioController.Play("NotGood");
            }
        }


    }

    /// <summary>
    /// Also called from InitUI, so the lucky text never carries over into a rebuilt screen.
    /// </summary>
    private void EraseLucky()
    {
        LuckyTxt.text = "";
    }

    /// <summary>
    /// Needs a non-zero Main.contentWeapon, because it indexes contentWeapon - 1. It first syncs
    /// the progress bar and socket highlights, then picks one of three cases: the socket already
    /// has a gem, the item has no sockets, or the gem should be cleared so a new one can be picked.
    /// </summary>
    public void HasGemChanged()
    {
        FillUp.GetComponent<FillUp>().FixedFill(Main.slotPurcent[Main.contentWeapon - 1, activeSlot]);
        // Clears the highlight on every socket except the active one.
        for (int i = 0; i < 3; i++)
        {
            if (i != activeSlot)
            {
                MiniSlots[i].GetComponent<MiniSlot>().SetInActive();
            }
        }

        // A non-zero slot value means a gem is set: one committed by crafting, or one just written
        // by ChooseGem. Either way the recipe scroll is shown.
        if (Main.slot[Main.contentWeapon - 1, activeSlot] != 0)
        {
            AudioController.Play("MenuSelect");
            MiniSlots[activeSlot].GetComponent<MiniSlot>().SetPurcent(Main.contentWeapon - 1);
            Scroll.SetActive(true);
            FillUpScroll();
            if (Main.slotPurcent[Main.contentWeapon - 1, activeSlot] != 100)
            {
                textInfo.text = Main.forgeTXT[7];
                textError.text = "";
            }
            else
            {
                textInfo.text = Main.forgeTXT[4] + Main.gemName[Main.slot[Main.contentWeapon - 1, activeSlot] - 1];
                textError.text = "";
            }
        }
        else
            if (Main.nbrslots[Main.contentWeapon - 1] == 0)
        {
            textInfo.text = "";
            textError.text = Main.forgeTXT[1];
            AudioController.Play("NotGood");
        }
        else
            if (resetgem == true)
        {
            AudioController.Play("MenuSelect");
            Main.contentGem = 0;
            Scroll.SetActive(false);
            gemHolder.SetActive(true);
            textInfo.text = Main.forgeTXT[8];
            textError.text = "";
        }
        else
        {
            resetgem = true;
        }
    }

    private void FillUpScroll()
    {
        IngrediantToUse.Clear();
        IngrediantNbr.Clear();
        FormulaName.text = Main.gemName[Main.contentGem - 1];
        FormulaDetail.text = Main.gemExplain[Main.contentGem - 1];
        // The recipe text is a '/'-separated list of amount and type-name pairs. For example,
        // "3/Blood/2/Sulfur" fills Formula[0] with 3 and the Blood texture, and Formula[1] with 2
        // and the Sulfur texture. It produces the lists [Blood, Sulfur] and [3, 2].
        char[] delimiter = { '/' };
        string[] recepee = Main.recepee[Main.contentGem - 1].Split(delimiter);
        Formula[0].SetActive(false);
        Formula[1].SetActive(false);
        Formula[2].SetActive(false);
        Formula[3].SetActive(false);
        // The loop steps by two, so the text needs an even number of parts and at most four pairs,
        // one for each Formula display.
        for (int i = 0; i < recepee.Length; i += 2)
        {
            Formula[i / 2].SetActive(true);
            FormulaTXT[i / 2].text = recepee[i];
            // Enum.Parse throws if the name is not a DC.typeDropMob member. The parsed int also
            // indexes the Ingrediants textures, so that array must follow the enum's order.
            int ingredient = (int)((DC.typeDropMob)System.Enum.Parse(typeof(DC.typeDropMob), recepee[i + 1]));
            IngrediantToUse.Add(ingredient);
            IngrediantNbr.Add(Main.IntParseFast(recepee[i]));
            Formula[i / 2].GetComponent<RawImage>().texture = Ingrediants[ingredient];
        }
    }

    public void HasWeaponChanged()
    {
        // Called when the anvil's content changes: it either loads the dropped item or resets the
        // screen to its empty state.
        int rowOffset = 0;
        if (!firstRow)
        {
            rowOffset = 3;
        }
        equipNameTXT.text = "";
        InfoInForge.SetActive(false);
        GameObject item = FinalWeaponSlot.GetComponent<FinalWeaponSlot>().item;
        // A Unity object converts to false when it is null or destroyed, so both cases count as an
        // empty anvil.
        if (item)
        {
            ImageDrag.SetActive(false);
            // The dragged item's name holds its 1-based position within the visible row, and
            // rowOffset shifts it to the second row.
            Main.contentWeapon = Main.IntParseFast(item.name) + rowOffset;
            InfoInForge.SetActive(true);
            DurInForge.text = "" + Main.durability[Main.contentWeapon - 1];
            LevelInForge.text = "" + Main.level[Main.contentWeapon - 1];
            textError.text = "";
            anvilEmpty = false;
            // Every new item starts on its first socket. refreshEquipInfo then shows that item's
            // sockets and runs the gem logic for socket 0.
            activeSlot = 0;
            refreshEquipInfo(activeSlot);
            MiniSlots[activeSlot].GetComponent<MiniSlot>().SetActive();
        }
        else
        {
            Main.contentWeapon = 0;
            gemHolder.SetActive(false);
            textError.text = "";
            textInfo.text = Main.forgeTXT[9];
            ImageDrag.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the display name from the anvil item's completed sockets only. Gem ids fall into two
    /// sets of seven, 1-7 and 8-14, and ids 8-14 also add the prefix from equipTXT[3]. Ids 1 and 8
    /// add the reinforced word. Ids 2-4 and 9-11, 5 and 12, 6 and 13, and 7 and 14 each pick a
    /// suffix.
    /// </summary>
    public void CheckName()
    {
        GameObject item = FinalWeaponSlot.GetComponent<FinalWeaponSlot>().item;
        string superTXT = "";
        string reinforcedTXT = "";
        string suffTXT = "";
        string typeTXT = "";
        string kindTXT = "";
        // Sockets are scanned in order, so a later completed socket overrides an earlier suffix.
        // For example, gem 3 done in socket 0 and gem 6 done in socket 1 gives equipTXT[7].
        for (int i = 0; i < 3; i++)
        {
            if (Main.slot[Main.contentWeapon - 1, i] > 7 & Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
            {
                superTXT = Main.equipTXT[3] + " ";
            }
            if ((Main.slot[Main.contentWeapon - 1, i] == 1 || Main.slot[Main.contentWeapon - 1, i] == 8) & Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
            {
                reinforcedTXT = Main.equipTXT[4] + " ";
            }
            if (((Main.slot[Main.contentWeapon - 1, i] > 1 & Main.slot[Main.contentWeapon - 1, i] < 5) || (Main.slot[Main.contentWeapon - 1, i] > 8 & Main.slot[Main.contentWeapon - 1, i] < 12)) & Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
            {
                suffTXT = Main.equipTXT[5] + " ";
            }
            if ((Main.slot[Main.contentWeapon - 1, i] == 5 || Main.slot[Main.contentWeapon - 1, i] == 12) & Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
            {
                suffTXT = Main.equipTXT[6] + " ";
            }
            if ((Main.slot[Main.contentWeapon - 1, i] == 6 || Main.slot[Main.contentWeapon - 1, i] == 13) & Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
            {
                suffTXT = Main.equipTXT[7] + " ";
            }
            if ((Main.slot[Main.contentWeapon - 1, i] == 7 || Main.slot[Main.contentWeapon - 1, i] == 14) & Main.slotPurcent[Main.contentWeapon - 1, i] == 100)
            {
                suffTXT = Main.equipTXT[8] + " ";
            }
        }
        // Needs an item on the anvil: the item's Equipment component supplies the type word and
        // the subtype name.
        switch (item.GetComponent<Equipment>().myType)
        {
            case DC.equipType.Sword:
                typeTXT = Main.swordTXT[(int)item.GetComponent<Equipment>().swordType];
                kindTXT = Main.equipTXT[0];
                break;
            case DC.equipType.Mace:
                typeTXT = Main.maceTXT[(int)item.GetComponent<Equipment>().maceType];
                kindTXT = Main.equipTXT[1];
                break;
            case DC.equipType.Shield:
                typeTXT = Main.shieldTXT[(int)item.GetComponent<Equipment>().shieldType];
                kindTXT = Main.equipTXT[2];
                // For shields, a reinforced word that exactly matches this text is replaced with
                // the other spelling.
                if (reinforcedTXT == "Renforcée ")
                {
                    reinforcedTXT = "Renforcé ";
                }
                break;
        }
        equipNameTXT.text = superTXT + reinforcedTXT + suffTXT + typeTXT + " " + kindTXT;
        // For Language 2 the word order is reversed, with the kind before the type and the
        // modifiers after it.
        if (Main.Language == 2)
        {
            equipNameTXT.text = superTXT + kindTXT + " " + typeTXT + " " + suffTXT + reinforcedTXT;
        }
        // Names longer than 44 characters get a TextMeshPro size tag so they render at 80 percent.
        if (equipNameTXT.text.Length > 44)
        {
            equipNameTXT.text = "<size=80%>" + equipNameTXT.text;
        }
    }

    /// <summary>
    /// mySlot picks which socket is highlighted. With an item on the anvil, it shows one socket per
    /// Main.nbrslots entry and ends in HasGemChanged. With no item, it hides the socket UI and
    /// discards unfinished gem choices.
    /// </summary>
    public void refreshEquipInfo(int mySlot)
    {
        if (Main.contentWeapon != 0)
        {
            int myWeapon = Main.contentWeapon - 1;
            MiniSlots[0].GetComponent<MiniSlot>().SetInActive();
            MiniSlots[1].GetComponent<MiniSlot>().SetInActive();
            MiniSlots[2].GetComponent<MiniSlot>().SetInActive();
            MiniSlots[mySlot].GetComponent<MiniSlot>().SetActive();
            // Shows exactly Main.nbrslots sockets for the item, for example sockets 0 and 1 for an
            // item with 2, each with its stored percent.
            for (int i = 0; i < Main.nbrslots[myWeapon]; i++)
            {
                MiniSlots[i].SetActive(true);
                MiniSlots[i].GetComponent<MiniSlot>().SetPurcent(myWeapon);
            }
            FillUp.SetActive(true);
            HasGemChanged();
        }
        else
        {
            MiniSlots[0].SetActive(false);
            MiniSlots[1].SetActive(false);
            MiniSlots[2].SetActive(false);
            FillUp.SetActive(false);

            // Scans all six items and three sockets. A gem id at 0 percent is a choice that was
            // never crafted, so it is cleared here; this undoes the provisional write made by
            // ChooseGem.
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (Main.slot[i, j] != 0)
                    {
                        if (Main.slotPurcent[i, j] == 0)
                        {
                            Main.slot[i, j] = 0;
                        }
                    }
                }
            }



            gemHolder.SetActive(false);
            Main.contentGem = 0;
            Scroll.SetActive(false);
            textError.text = "";
            textInfo.text = "";
        }
    }

    /// <summary>
    /// Refreshes the info panel of each visible item: level, durability, and one rune image per
    /// socket filled to its percent.
    /// </summary>
    private void InitWeaponSlot()
    {
        int rowOffset = 0;
        if (!firstRow)
        {
            rowOffset = 3;
        }
        for (int i = 0; i < 3; i++)
        {
            if (Main.myEquipType[i + rowOffset] != (int)DC.equipType.None)
            {
                // The panel for the item on the anvil is not switched on here; the anvil view
                // shows that item instead.
                if (Main.contentWeapon != i + 1 + rowOffset)
                {
                    InfoWeapon[i].SetActive(true);
                }
                InfoLevel[i].text = Main.mainTXT[17] + Main.level[i + rowOffset];
                InfoDurability[i].text = "" + Main.durability[i + rowOffset];
                for (int j = 0; j < 3; j++)
                {
                    InfoMiniSlots[i, j].SetActive(false);
                    // Socket j is shown only when the item has at least j + 1 sockets, so an item
                    // with 2 shows sockets 0 and 1.
                    if (Main.nbrslots[i + rowOffset] >= j + 1)
                    {
                        InfoMiniSlots[i, j].SetActive(true);
                        // Rune sprites are indexed by gem id, so GameData.runes[0] is the image
                        // for an empty socket.
                        InfoMiniSlotsRune[i, j].GetComponent<Image>().sprite = GameData.runes[Main.slot[i + rowOffset, j]];
                        InfoMiniSlotsFond[i, j].GetComponent<Image>().sprite = GameData.runes[Main.slot[i + rowOffset, j]];
                        InfoMiniSlotsRune[i, j].GetComponent<Image>().fillAmount = Main.slotPurcent[i + rowOffset, j] / 100f;
                    }
                }
            }
            else
            {
                InfoWeapon[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Writes the gem straight into the active socket. The write becomes permanent only once a
    /// craft raises the percent above 0; otherwise the sweep in refreshEquipInfo clears it.
    /// resetgem = false stops the HasGemChanged call that follows from clearing contentGem.
    /// </summary>
    public void ChooseGem(int myChoice)
    {
        Main.contentGem = myChoice;
        Main.slot[Main.contentWeapon - 1, activeSlot] = myChoice;
        resetgem = false;
        HasGemChanged();
    }

    /// <summary>
    /// Returns the anvil item through FinalWeaponSlot before DCManager changes state and rebuilds
    /// the UI for the main menu.
    /// </summary>
    public void Back()
    {
        AudioController.Play("Cancel");
        FinalWeaponSlot.GetComponent<FinalWeaponSlot>().returnWeapon();
        DCManager.Instance.myState = DC.gameState.MainMenu;
        DCManager.Instance.initUI();

    }
    /// <summary>
    /// Also returns the anvil item before the state switch, so the item does not stay on the anvil
    /// while the upgrade screen is open.
    /// </summary>
    public void GoUpgrade()
    {
        FinalWeaponSlot.GetComponent<FinalWeaponSlot>().returnWeapon();
        DCManager.Instance.myState = DC.gameState.Upgrade;
        DCManager.Instance.initUI();
    }

    /// <summary>
    /// Flips between the two groups of three items, returns the anvil item, then rebuilds the whole
    /// screen for the new row.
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
        FinalWeaponSlot.GetComponent<FinalWeaponSlot>().returnWeapon();
        InitUI();
    }

    /// <summary>
    /// Hides the name and info panel of the anvil item without changing Main.contentWeapon.
    /// </summary>
    public void RemoveInfoAnvil()
    {
        equipNameTXT.text = "";
        InfoInForge.SetActive(false);
    }
}
