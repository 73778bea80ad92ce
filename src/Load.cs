/*
 * Restores saved progress, inventory, shop stock and settings from ES2 storage into the static
 * fields of Main. Each value is read under its own tag in the PlayerPrefs-backed location and
 * copied straight into the matching Main field, with no checks on the data. If a tag was never
 * written, its field keeps the default Main gives it, so a first run starts from those initial
 * values. The tags and value types mirror Save.PlayerPrefs one for one, so the two files must
 * change together.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Load : MonoBehaviour
{
    /// <summary>
    /// Static and uses no instance state, so it can be called without a Load component in the
    /// scene. Inside Load the simple name PlayerPrefs resolves to this method, so Unity's own class
    /// would have to be written as UnityEngine.PlayerPrefs here. Each Exists check guards only its
    /// own Load call. The keys are independent, so their order does not matter, and a missing key
    /// skips just that one value.
    /// </summary>
    public static void PlayerPrefs()
    {
        // Player Drop Value
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=PlayerLvl"))
            Main.PlayerLvl = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=PlayerLvl");        

        // Totals are plain ints. A stored value replaces the in-memory one outright, so calling
        // this after play has changed them discards those changes.
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=TotalCash"))
            Main.TotalCash = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=TotalCash");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=TotalBlood"))
            Main.TotalBlood = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=TotalBlood");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=TotalMercury"))
            Main.TotalMercury = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=TotalMercury");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=TotalEctoplasm"))
            Main.TotalEctoplasm = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=TotalEctoplasm");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=TotalSulfur"))
            Main.TotalSulfur = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=TotalSulfur");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=TotalTooth"))
            Main.TotalTooth = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=TotalTooth");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=Life"))
            Main.Life = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=Life");

        // Flags are read with Load<bool>. The type argument has to match the one Save used for the
        // same tag.
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=PaidGame"))
            Main.PaidGame = ES2.Load<bool>("savespot.txt?savelocation=playerprefs&tag=PaidGame");

        // lastLostLife is kept as a raw string and not parsed here. Main gives it no initializer,
        // so without this key it stays null.
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=lastLostLife"))
            Main.lastLostLife = ES2.Load<string>("savespot.txt?savelocation=playerprefs&tag=lastLostLife");

        // EQUIP
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=myEquipType"))
            Main.myEquipType = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=myEquipType");

        // Array tags replace the whole Main array with the loaded one instead of copying into it.
        // After loading, the length is whatever was saved, not the six entries Main starts with.
        // Each array is replaced on its own, and nothing here checks that myEquipType, durability,
        // level and the rest still have matching lengths.
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=myEquipSubType"))
            Main.myEquipSubType = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=myEquipSubType");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=durability"))
            Main.durability = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=durability");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=level"))
            Main.level = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=level");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=nbrslots"))
            Main.nbrslots = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=nbrslots");

        // slot and slotPurcent are two-dimensional and must be read with Load2DArray, matching how
        // Save wrote them. Main's default shape is 6 by 3, but a loaded array brings its own
        // shape.
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=slot"))
            Main.slot = ES2.Load2DArray<int>("savespot.txt?savelocation=playerprefs&tag=slot");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=slotPurcent"))
            Main.slotPurcent = ES2.Load2DArray<int>("savespot.txt?savelocation=playerprefs&tag=slotPurcent");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=equiped"))
            Main.equiped = ES2.LoadArray<bool>("savespot.txt?savelocation=playerprefs&tag=equiped");

        // The Shop arrays follow the same replace-whole rule and default to eight entries each in
        // Main.
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=myEquipTypeShop"))
            Main.myEquipTypeShop = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=myEquipTypeShop");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=myEquipSubTypeShop"))
            Main.myEquipSubTypeShop = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=myEquipSubTypeShop");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=durabilityShop"))
            Main.durabilityShop = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=durabilityShop");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=levelShop"))
            Main.levelShop = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=levelShop");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=nbrslotsShop"))
            Main.nbrslotsShop = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=nbrslotsShop");

        // lastRestockShop is another string loaded verbatim, left null when absent.
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=lastRestockShop"))
            Main.lastRestockShop = ES2.Load<string>("savespot.txt?savelocation=playerprefs&tag=lastRestockShop");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=myEquipPrice"))
            Main.myEquipPrice = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=myEquipPrice");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=myEquipPriceShop"))
            Main.myEquipPriceShop = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=myEquipPriceShop");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=UpgradedGame"))
            Main.UpgradedGame = ES2.Load<bool>("savespot.txt?savelocation=playerprefs&tag=UpgradedGame");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=myEquipcolor"))
            Main.myEquipcolor = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=myEquipcolor");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=myEquipcolorShop"))
            Main.myEquipcolorShop = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=myEquipcolorShop");

        // statKillMob is an int array (five entries by default), while the stats that follow are
        // single ints.
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=statKillMob"))
            Main.statKillMob = ES2.LoadArray<int>("savespot.txt?savelocation=playerprefs&tag=statKillMob");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=statBestDepth"))
            Main.statBestDepth = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=statBestDepth");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=charSelected"))
            Main.charSelected = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=charSelected");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=typeWeapon"))
            Main.typeWeapon = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=typeWeapon");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=levelWeapon"))
            Main.levelWeapon = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=levelWeapon");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=FirstTry"))
            Main.FirstTry = ES2.Load<bool>("savespot.txt?savelocation=playerprefs&tag=FirstTry");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=FirstBuy"))
            Main.FirstBuy = ES2.Load<bool>("savespot.txt?savelocation=playerprefs&tag=FirstBuy");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=FirstIngrediant"))
            Main.FirstIngrediant = ES2.Load<bool>("savespot.txt?savelocation=playerprefs&tag=FirstIngrediant");

        // Language and both volume levels live in the same storage location as progress, so this
        // one pass restores settings and progress alike.
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=Language"))
            Main.Language = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=Language");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=VolumeMusic"))
            Main.VolumeMusic = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=VolumeMusic");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=VolumeSound"))
            Main.VolumeSound = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=VolumeSound");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=tutorial"))
            Main.tutorial = ES2.Load<bool>("savespot.txt?savelocation=playerprefs&tag=tutorial");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=EyeCamera"))
            Main.EyeCamera = ES2.Load<bool>("savespot.txt?savelocation=playerprefs&tag=EyeCamera");

        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=maceEquiped"))
            Main.maceEquiped = ES2.Load<bool>("savespot.txt?savelocation=playerprefs&tag=maceEquiped");

        // NumberTry is the last tag read. A new field added to Save.PlayerPrefs needs its own
        // Exists/Load pair here, or it will be written but never restored.
        if (ES2.Exists("savespot.txt?savelocation=playerprefs&tag=NumberTry"))
            Main.NumberTry = ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=NumberTry");
    }
}
