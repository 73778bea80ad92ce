/*
 * Holds the game's shared state as static fields and offers two helpers: a digit-string parser and
 * coroutines that fade a UI Image or a TextMeshPro text toward a colour. Load.PlayerPrefs writes
 * into these fields and Save.PlayerPrefs reads from them. The initializers here are therefore the
 * values a first run sees when no saved tag exists. Text arrays such as purchaseTXT are only
 * allocated here and hold nulls until something assigns their entries.
 */
using DC;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Purchasing;
using System.Collections;

public static class Main
{
    public static World myWorld = new World(9, 26);
    public static int WeaponDurability = 30;
    public static int ShieldDurability = 5;
    public static int TempWeapon = 30;
    public static int TempShield = 5;
    public static int charSelected = 0;
    public static int TotalCash = 0;
    public static int TotalBlood = 0;
    public static int TotalSulfur = 0;
    public static int TotalMercury = 0;
    public static int TotalEctoplasm = 0;
    public static int TotalTooth = 0;
    public static int Life = 5;
    public static int PlayerLvl = 1;
    public static bool PaidGame = false;
    public static bool EyeCamera = false;
    public static string lastLostLife,lastRestockShop;
    public static int newTimer = 900;
    public static bool maceEquiped = false;

    // Tips
    public static string[] tips = new string[17];

    // EQUIP PREPARED
    public static int[] myEquipType = new int[] { 1, 0, 0, 0, 0, 0 };
    public static int[] myEquipSubType = new int[6];
    public static int[] durability = new int[] { 20, 0, 0, 0, 0, 0 };
    public static int[] level = new int[] { 1, 1, 1, 0, 0, 0 };
    public static int[] myEquipcolor = new int[6];
    public static int[] nbrslots = new int[] { 1, 0, 0, 0, 0, 0 };

    /// <summary>
    /// Six rows by three columns. The row count matches the six-entry equipment arrays above, and
    /// the nbrslotsShop defaults go up to 3, the column count.
    /// </summary>
    public static int[,] slot = new int[6, 3];
    public static int[,] slotPurcent = new int[6, 3];

    public static bool[] equiped = new bool[] { true, false, false, false, false, false };
    public static int[] myEquipPrice = new int[] { 20, 0, 0, 0, 0, 0 };

    // EQUIP SHOP
    public static int[] myEquipTypeShop = new int[] { 1, 2, 3, 2, 2, 2, 2, 2 };
    public static int[] myEquipSubTypeShop = new int[] { 3, 4, 2, 1, 2, 3, 4, 5 };
    public static int[] myEquipcolorShop = new int[8];
    public static int[] durabilityShop = new int[] { 20, 20, 20, 20, 20, 20, 20, 20 };
    public static int[] levelShop = new int[] { 1, 1, 1, 1, 1, 1, 1, 1 };
    public static int[] nbrslotsShop = new int[] { 0, 1, 2, 3, 0, 1, 2, 3 };
    public static int[] myEquipPriceShop = new int[8];

    // Stats
    public static int[] statKillMob = new int[5];
    public static bool UpgradedGame = false;

    // VALUE SHOP
    public static int TotalIron = 0;
    /// <summary>
    /// These metal totals, like Depth, BaseDepth, GameOver and the explode settings below, have no
    /// tag in Save.PlayerPrefs. They start from their initializers on each launch unless other code
    /// sets them.
    /// </summary>
    public static int TotalCopper = 0;
    public static int TotalSilver = 0;
    public static int TotalGold = 0;
    public static int TotalMithril = 0;

    public static int Depth = 0;
    public static int BaseDepth = 0;
    public static int statBestDepth = 0;
    public static bool GameOver = false;
    public static int contentGem = 0;
    public static int contentWeapon = 0;
    public static int typeWeapon = 1;
    public static int levelWeapon = 1;
    public static bool IceExplode = false;
    public static bool FirstTry = false;
    public static bool FirstBuy = false;
    public static bool FirstIngrediant = false;
    public static int Language = 1;
    public static int VolumeMusic = 100;
    public static int VolumeSound = 100;
    public static bool Explode = true;
    public static int ExplodeForce = 1;
    public static int NumberTry = 0;
    public static bool tutorial = true;

    public static string[] recepee = new string[14];
    public static string[] gemName = new string[14];
    public static string[] gemExplain = new string[14];
    public static string[] shopTXT = new string[9];
    public static string[] forgeTXT = new string[12];
    public static string[] UnlockTXT = new string[13];
    public static string[] mainTXT = new string[18];
    public static string[] upgrateTXT = new string[5];
    public static string[] tutorialTXT = new string[14];
    public static string[] equipTXT = new string[9];
    public static string[] swordTXT = new string[15];
    public static string[] maceTXT = new string[15];
    public static string[] shieldTXT = new string[15];
    public static string[] codexTXT = new string[21];
    /// <summary>
    /// MyIAPManager reads indexes 0 to 11, the whole array, so every entry must be filled before
    /// any purchase or restore call.
    /// </summary>
    public static string[] purchaseTXT = new string[12];

    public static bool cantClick = false;
    public static Color[] colorEquip = new Color[14];

    /// <summary>
    /// Parses decimal digits by multiplying the running value by ten and adding each digit, using
    /// 48 as the code of '0'. For example, "305" gives 3, then 30, then 305. An empty string
    /// returns 0. Signs and other non-digits are not rejected; each just adds its code minus 48, so
    /// "-5" gives -3*10+5 = -25. Overflow wraps silently in the default unchecked context.
    /// </summary>
    public static int IntParseFast(string value)
    {
        int result = 0;
        for (int i = 0; i < value.Length; i++)
        {
            result = 10 * result + (value[i] - 48);
        }
        return result;
    }

    /// <summary>
    /// This coroutine runs only when started through a MonoBehaviour's StartCoroutine. The target's
    /// RGB jumps to color on the first frame, while alpha eases from its starting value to color.a
    /// with SmoothStep. The fade takes about duration seconds, because t grows by the frame time
    /// divided by duration. The null checks, before the loop and on every frame, stop the fade if
    /// the Image is destroyed meanwhile.
    /// </summary>
    public static IEnumerator FadeImage(Image target, float duration, Color color)
    {
        if (target == null)
            yield break;

        float alpha = target.color.a;
        // The loop ends once t reaches 1 with no further assignment, so the last alpha set is the
        // one for the final t below 1. With duration 0 the step is infinite: one frame is drawn at
        // the starting alpha and the loop stops.
        for (var t = 0f; t < 1; t += Time.deltaTime / duration)
        {
            if (target == null)
                yield break;

            Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
            target.color = newColor;
            yield return null;
        }
    }

    /// <summary>
    /// Same fade as FadeImage, applied to a TextMeshPro component instead of a UI Image.
    /// </summary>
    public static IEnumerator FadeText(TextMeshPro target, float duration, Color color)
    {
        if (target == null)
            yield break;

        float alpha = target.color.a;
        for (var t = 0f; t < 1; t += Time.deltaTime / duration)
        {
            if (target == null)
                yield break;

            Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
            target.color = newColor;
            yield return null;
        }
    }
}
