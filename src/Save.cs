/*
 * Writes the current values of Main's persisted fields to ES2 storage, each under its own tag in
 * the PlayerPrefs-backed location. The set and order are the same as those Load.PlayerPrefs reads
 * back. Each call rewrites every tag unconditionally, so the stored data becomes a full snapshot
 * of those fields at that moment.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Save : MonoBehaviour
{
    /// <summary>
    /// Inside Save the simple name PlayerPrefs means this method, not Unity's class. Any tag or
    /// type changed here must change identically in Load. Otherwise that value is saved but falls
    /// back to Main's default on the next load.
    /// </summary>
    public static void PlayerPrefs()
    {
        // The type argument is the element type. Further down, Save<int> also receives int[] and
        // int[,] values, which Load must read back with LoadArray and Load2DArray.
        ES2.Save<int>(Main.PlayerLvl, "savespot.txt?savelocation=playerprefs&tag=PlayerLvl");
        ES2.Save<int>(Main.TotalCash, "savespot.txt?savelocation=playerprefs&tag=TotalCash");
        ES2.Save<int>(Main.TotalBlood, "savespot.txt?savelocation=playerprefs&tag=TotalBlood");
        ES2.Save<int>(Main.TotalMercury, "savespot.txt?savelocation=playerprefs&tag=TotalMercury");
        ES2.Save<int>(Main.TotalEctoplasm, "savespot.txt?savelocation=playerprefs&tag=TotalEctoplasm");
        ES2.Save<int>(Main.TotalSulfur, "savespot.txt?savelocation=playerprefs&tag=TotalSulfur");
        ES2.Save<int>(Main.TotalTooth, "savespot.txt?savelocation=playerprefs&tag=TotalTooth");
        ES2.Save<int>(Main.Life, "savespot.txt?savelocation=playerprefs&tag=Life");
        ES2.Save<bool>(Main.PaidGame, "savespot.txt?savelocation=playerprefs&tag=PaidGame");
        // Strings are stored as they are, with no formatting, and Load reads them back unparsed.
        ES2.Save<string>(Main.lastLostLife, "savespot.txt?savelocation=playerprefs&tag=lastLostLife");
        // EQUIP
        ES2.Save<int>(Main.myEquipType, "savespot.txt?savelocation=playerprefs&tag=myEquipType");
        ES2.Save<int>(Main.myEquipSubType, "savespot.txt?savelocation=playerprefs&tag=myEquipSubType");
        ES2.Save<int>(Main.durability, "savespot.txt?savelocation=playerprefs&tag=durability");
        ES2.Save<int>(Main.level, "savespot.txt?savelocation=playerprefs&tag=level");
        ES2.Save<int>(Main.nbrslots, "savespot.txt?savelocation=playerprefs&tag=nbrslots");
        // slot and slotPurcent are int[,] values, 6 by 3 unless Load replaced them with arrays of
        // another shape.
        ES2.Save<int>(Main.slot, "savespot.txt?savelocation=playerprefs&tag=slot");
        ES2.Save<int>(Main.slotPurcent, "savespot.txt?savelocation=playerprefs&tag=slotPurcent");
        ES2.Save<bool>(Main.equiped, "savespot.txt?savelocation=playerprefs&tag=equiped");
        ES2.Save<int>(Main.myEquipTypeShop, "savespot.txt?savelocation=playerprefs&tag=myEquipTypeShop");
        ES2.Save<int>(Main.myEquipSubTypeShop, "savespot.txt?savelocation=playerprefs&tag=myEquipSubTypeShop");
        ES2.Save<int>(Main.durabilityShop, "savespot.txt?savelocation=playerprefs&tag=durabilityShop");
        ES2.Save<int>(Main.levelShop, "savespot.txt?savelocation=playerprefs&tag=levelShop");
        ES2.Save<int>(Main.nbrslotsShop, "savespot.txt?savelocation=playerprefs&tag=nbrslotsShop");
        ES2.Save<string>(Main.lastRestockShop, "savespot.txt?savelocation=playerprefs&tag=lastRestockShop");
        ES2.Save<int>(Main.myEquipPrice, "savespot.txt?savelocation=playerprefs&tag=myEquipPrice");
        ES2.Save<int>(Main.myEquipPriceShop, "savespot.txt?savelocation=playerprefs&tag=myEquipPriceShop");
        ES2.Save<bool>(Main.UpgradedGame, "savespot.txt?savelocation=playerprefs&tag=UpgradedGame");
        ES2.Save<int>(Main.myEquipcolor, "savespot.txt?savelocation=playerprefs&tag=myEquipcolor");
        ES2.Save<int>(Main.myEquipcolorShop, "savespot.txt?savelocation=playerprefs&tag=myEquipcolorShop");
        ES2.Save<int>(Main.statKillMob, "savespot.txt?savelocation=playerprefs&tag=statKillMob");
        ES2.Save<int>(Main.statBestDepth, "savespot.txt?savelocation=playerprefs&tag=statBestDepth");
        ES2.Save<int>(Main.charSelected, "savespot.txt?savelocation=playerprefs&tag=charSelected");
        ES2.Save<int>(Main.typeWeapon, "savespot.txt?savelocation=playerprefs&tag=typeWeapon");
        ES2.Save<int>(Main.levelWeapon, "savespot.txt?savelocation=playerprefs&tag=levelWeapon");
        ES2.Save<bool>(Main.FirstTry, "savespot.txt?savelocation=playerprefs&tag=FirstTry");
        ES2.Save<bool>(Main.FirstBuy, "savespot.txt?savelocation=playerprefs&tag=FirstBuy");
        ES2.Save<bool>(Main.FirstIngrediant, "savespot.txt?savelocation=playerprefs&tag=FirstIngrediant");
        ES2.Save<int>(Main.Language, "savespot.txt?savelocation=playerprefs&tag=Language");
        ES2.Save<int>(Main.VolumeMusic, "savespot.txt?savelocation=playerprefs&tag=VolumeMusic");
        ES2.Save<int>(Main.VolumeSound, "savespot.txt?savelocation=playerprefs&tag=VolumeSound");
        ES2.Save<bool>(Main.tutorial, "savespot.txt?savelocation=playerprefs&tag=tutorial");
        ES2.Save<bool>(Main.EyeCamera, "savespot.txt?savelocation=playerprefs&tag=EyeCamera");
        ES2.Save<bool>(Main.maceEquiped, "savespot.txt?savelocation=playerprefs&tag=maceEquiped");
        // This is the last write. A new persisted field needs a line here and a matching
        // Exists/Load pair in Load.PlayerPrefs.
        ES2.Save<int>(Main.NumberTry, "savespot.txt?savelocation=playerprefs&tag=NumberTry");
    }
}
