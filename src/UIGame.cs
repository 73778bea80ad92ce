/*
 * Drives the in-game HUD and the pause summary of a Unity game. RefreshPoints reads shared static
 * state from Main to show depth, weapon, shield and depth level. It warns once when the depth
 * level passes the weapon level, darkens the view while Main.EyeCamera is set, and calls game over
 * when the weapon value reaches zero. CalcPause fills the pause screen with collected items and
 * minerals, stacking visible rows and pricing minerals by weights 1 to 5. FaderOn hands the fader
 * image to a fade coroutine in Main. The HUD only follows Main's values when RefreshPoints is
 * called again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIGame : MonoBehaviour
{
    private static UIGame _instance;
    public static UIGame Instance
    {
        get
        {
            // The scene is searched only while the cached reference compares equal to null.
            // Unity's null check is also true for a destroyed object, so the lookup runs again
            // after the object is destroyed.
            if (_instance == null) { _instance = FindObjectOfType<UIGame>(); }
            return _instance;
        }
    }

    #region shared stuff accessible from anywhere and containing infos about game parameters

    public TextMeshProUGUI t_Depth;
    public TextMeshProUGUI t_Weapon;
    public TextMeshProUGUI t_Shield;
    public TextMeshProUGUI t_Life;

    #endregion

    [SerializeField] private TextMeshProUGUI weaponlowTXT;
    
    [SerializeField] private GameObject Dark1;
    [SerializeField] private GameObject Dark2;

    public Player myPlayer;

    public GameObject HUD;
    public GameObject PauseScreen;
    public GameObject TimeSplash;

    public GameObject Buttons;

    public TextMeshProUGUI t_littleLvl;
    public TextMeshProUGUI t_NumlittleLvl;
    public TextMeshProUGUI t_Iron;
    public TextMeshProUGUI t_Copper;
    public TextMeshProUGUI t_Silver;
    public TextMeshProUGUI t_Gold;
    public TextMeshProUGUI t_Mithril;
    public TextMeshProUGUI t_Blood;
    public TextMeshProUGUI t_Mercury;
    public TextMeshProUGUI t_Ectoplasm;
    public TextMeshProUGUI t_Sulfur;
    public TextMeshProUGUI t_Tooth;
    public TextMeshProUGUI t_Depth2;

    public TextMeshProUGUI t_DepthLevel;

    public TextMeshProUGUI t_Cash;

    public GameObject[] Ingrediants = new GameObject[5];
    public TextMeshProUGUI[] MultiplicatorsTXT = new TextMeshProUGUI[6];
    public GameObject[] Minerals = new GameObject[7];

    public Image Fader; // fading to black
    [SerializeField] private GameObject WeapTooLow;
    /// <summary>
    /// Latch that keeps the weapon warning to one showing until InitPoints clears it again.
    /// </summary>
    private bool TooLow;

    public void Start()
    {
        InitPoints();
        RefreshPoints();
    }

    public void InitPoints()
    {
        TooLow = false;
        // This writes shared state in Main, so calling InitPoints mid-run also resets depth for
        // any other reader of Main.Depth.
        Main.Depth = 0;
        t_Depth.text = "" + 0;
        weaponlowTXT.text = Main.mainTXT[16];

        t_littleLvl.text = Main.mainTXT[17];
    }

    public void SetHUDActive(bool state)
    {
        HUD.SetActive(state);
    }

    public void SetPause(bool state)
    {
        PauseScreen.SetActive(state);
    }

    public void SetTimeSplash(bool state)
    {
        TimeSplash.SetActive(state);
    }

    public void RefreshPoints()
    {
        t_Depth.text = "" + Main.Depth + " m";
        t_Weapon.text = "" + Main.TempWeapon;
        t_Shield.text = "" + Main.TempShield;
        // The depth level is the depth divided by 30, plus one, truncated. For example, 75 m gives
        // 2.5 + 1 = 3.5, shown as 3; any depth from 0 to 29 shows level 1.
        t_NumlittleLvl.text = "" + Math.Truncate((float)Main.Depth / 30 + 1);

        // Invoke finds RemoveTooLow by its string name, so renaming that method silently stops the
        // warning from hiding after 4 seconds.
        if (Main.Depth / 30 + 1 > Main.levelWeapon && !TooLow)
        {
            WeapTooLow.SetActive(true);
            Invoke("RemoveTooLow", 4);
            TooLow = true;
        }

        if (Main.EyeCamera)
        {
            Dark1.SetActive(true);
            Dark2.SetActive(true);
        }
        else
        {
            Dark1.SetActive(false);
            Dark2.SetActive(false);
        }

        // This check runs on every refresh, so any refresh after the weapon value falls to zero or
        // below ends the game.
        if (Main.TempWeapon <= 0)
        {
            DCManager.Instance.GameOver();
        }
    }

    private void RemoveTooLow()
    {
        WeapTooLow.SetActive(false);
    }

    public void CalcPause()
    {
        int cash = 0;

        // Rows are hidden first so that items whose count dropped to zero don't stay visible from
        // an earlier pause.
        for (int i = 0; i < 6; i++)
        {
            Minerals[i].SetActive(false);
        }
        for (int i = 0; i < 5; i++)
        {
            Ingrediants[i].SetActive(false);
        }

        // Each shown row takes the current rowY and then moves it down 100, so visible rows pack
        // with no gaps. For example, with no blood and some mercury, the mercury row sits at 186.
        int rowY = 186; // y position of ui elements

        // quest ingrediants of the level
        if (myPlayer.d_Blood > 0)
        {
            t_Blood.text = "x" + myPlayer.d_Blood;
            Ingrediants[0].SetActive(true);
            Ingrediants[0].transform.localPosition = new Vector3(-286, rowY, -1);
            rowY -= 100;
        }
        if (myPlayer.d_Mercury > 0)
        {
            t_Mercury.text = "x" + myPlayer.d_Mercury;
            Ingrediants[1].SetActive(true);
            Ingrediants[1].transform.localPosition = new Vector3(-286, rowY, -1);
            rowY -= 100;
        }
        if (myPlayer.d_Ectoplasm > 0)
        {
            t_Ectoplasm.text = "x" + myPlayer.d_Ectoplasm;
            Ingrediants[2].SetActive(true);
            Ingrediants[2].transform.localPosition = new Vector3(-286, rowY, -1);
            rowY -= 100;
        }
        if (myPlayer.d_Sulfur > 0)
        {
            t_Sulfur.text = "x" + myPlayer.d_Sulfur;
            Ingrediants[3].SetActive(true);
            Ingrediants[3].transform.localPosition = new Vector3(-286, rowY, -1);
            rowY -= 100;
        }
        if (myPlayer.d_Tooth > 0)
        {
            t_Tooth.text = "x" + myPlayer.d_Tooth;
            Ingrediants[4].SetActive(true);
            Ingrediants[4].transform.localPosition = new Vector3(-286, rowY, -1);
            rowY -= 100;
        }

        // Mineral counts are written even when they are zero; only their rows below are hidden.
        t_Iron.text = "x" + myPlayer.d_Iron;
        t_Copper.text = "x" + myPlayer.d_Copper;
        t_Silver.text = "x" + myPlayer.d_Silver;
        t_Gold.text = "x" + myPlayer.d_Gold;
        t_Mithril.text = "x" + myPlayer.d_Mithril;

        t_Depth2.text = "" + Main.Depth + " m";

        t_DepthLevel.text = Main.mainTXT[15] + Math.Truncate((float)Main.Depth / 30 + 1);

        // Cash is a weighted sum: iron ×1, copper ×2, silver ×3, gold ×4, mithril ×5. For example,
        // 3 iron and 2 gold give 3 + 8 = 11.
        cash = myPlayer.d_Iron;

        // The mineral column restarts at the top, at x -266, independently of the ingredient
        // column at x -286.
        rowY = 186;
        MultiplicatorsTXT[0].text = "= " + myPlayer.d_Iron + " <size=150%><sprite=0>";
        if (myPlayer.d_Iron > 0) {
            Minerals[0].SetActive(true);
            Minerals[0].transform.localPosition = new Vector3(-266, rowY, -1);
            rowY -= 100;
        }

        cash += myPlayer.d_Copper * 2;
        MultiplicatorsTXT[1].text = "= " + myPlayer.d_Copper * 2 + " <size=150%><sprite=0>";
        if (myPlayer.d_Copper > 0) {
            Minerals[1].SetActive(true);
            Minerals[1].transform.localPosition = new Vector3(-266, rowY, -1);
            rowY -= 100;
        }
        cash += myPlayer.d_Silver * 3;
        MultiplicatorsTXT[2].text = "= " + myPlayer.d_Silver * 3 + " <size=150%><sprite=0>";
        if (myPlayer.d_Silver > 0) {
            Minerals[2].SetActive(true);
            Minerals[2].transform.localPosition = new Vector3(-266, rowY, -1);
            rowY -= 100;
        }
        cash += myPlayer.d_Gold * 4;
        MultiplicatorsTXT[3].text = "= " + myPlayer.d_Gold * 4 + " <size=150%><sprite=0>";
        if (myPlayer.d_Gold > 0) {
            Minerals[3].SetActive(true);
            Minerals[3].transform.localPosition = new Vector3(-266, rowY, -1);
            rowY -= 100;
        }
        cash += myPlayer.d_Mithril * 5;
        MultiplicatorsTXT[4].text = "= " + myPlayer.d_Mithril * 5 + " <size=150%><sprite=0>";
        if (myPlayer.d_Mithril > 0) {
            Minerals[4].SetActive(true);
            Minerals[4].transform.localPosition = new Vector3(-266, rowY, -1);
            rowY -= 100;
        }

        // In the tutorial the total is still computed, but the display shows 0.
        if (Main.tutorial)
        {
            t_Cash.text = "0";
        }
        else
        {
            t_Cash.text = "" + cash;
        }

        // arrow
        rowY -= 180;
        // The arrow and cash icon sit 180 apart below the last mineral row. With two minerals,
        // rowY is 186 − 200 = −14, so the arrow goes to −194 and the cash icon to −374.
        Minerals[5].SetActive(true);
        Minerals[5].transform.localPosition = new Vector3(-50, rowY, -1);

        // cash
        rowY -= 180;
        Minerals[6].SetActive(true);
        Minerals[6].transform.localPosition = new Vector3(-80, rowY, -1);
    }

    public void FaderOn(bool state, float duration)
    {
        // The fader is activated before the fade starts so the coroutine's effect is visible. True
        // fades toward opaque black and false toward transparent; the object is not deactivated
        // afterwards.
        Fader.gameObject.SetActive(true);
        if (state == true)
            StartCoroutine(Main.FadeImage(Fader, duration, new Color(0, 0, 0, 1)));
        else
            StartCoroutine(Main.FadeImage(Fader, duration, new Color(0, 0, 0, 0)));
    }
}
