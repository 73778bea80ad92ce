/*
 * Drives the in-game HUD from the static state in Main. RefreshPoints is the main redraw, called
 * once at Start: it picks head sprites for the selected character, copies durability into the
 * temporary counters, fills the labels and shows the home, shop and forge buttons by tutorial
 * flags. The other methods toggle single panels or start a fade on Fader.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIMain : MonoBehaviour {
    
    private static UIMain _instance;
    
    public GameObject HUD;
    public GameObject PauseScreen;
    public GameObject TimeSplash;
    public GameObject TiredHead;
    public GameObject HappyHead;
    public GameObject Life;
    public TextMeshProUGUI t_Gold;
    public TextMeshProUGUI t_Weapon;
    public TextMeshProUGUI t_Shield;
    public TextMeshProUGUI t_Life;
    public TextMeshProUGUI t_home, t_shop, t_forge, t_dungeon;
    public TextMeshProUGUI t_HomeLevel;
    [SerializeField] TextMeshProUGUI t_extralife;
    [SerializeField] TextMeshProUGUI t_extralifeExplain;
    [SerializeField] TextMeshProUGUI t_connect;
    [SerializeField] TextMeshProUGUI t_connectExplain;
    public Image Fader;
    public GameObject Forge;
    public GameObject Home;
    public GameObject Shop;
    [SerializeField] GameObject lifeNB;

    public Sprite[] myHead = new Sprite[4];
    public Sprite[] myTiredHead = new Sprite[4];
    

    /// <summary>
    /// Lazy lookup; stays null if no UIMain exists in the loaded scenes.
    /// </summary>
    public static UIMain Instance
    {
        get
        {
			if (_instance == null)
			{
				_instance = FindObjectOfType<UIMain>();
			}
            return _instance;
        }
    }
    
    public void Start ()
    {
        RefreshPoints();
    }


    public void SetHUDActive (bool state) {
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

    public void ShowHappyFace()
    {
        HappyHead.SetActive(true);
    }

    public void RefreshPoints () {
        HappyHead.SetActive(false);

        // Both head arrays hold two entries per state, offset by the character index: with
        // charSelected 1, the tired head uses myTiredHead[3] and the happy head myTiredHead[1].
        TiredHead.GetComponent<Image>().sprite = myTiredHead[Main.charSelected + 2];
        HappyHead.GetComponent<Image>().sprite = myTiredHead[Main.charSelected];

        if (Main.Life <= 0)
        {
            Life.GetComponent<Image>().sprite = myHead[Main.charSelected + 2];
        }
        else
        {
            Life.GetComponent<Image>().sprite = myHead[Main.charSelected]; 
        }
    
        // The temporary counters restart from the stored durability values, and the HUD shows
        // these copies.
        Main.TempWeapon = Main.WeaponDurability;

        Main.TempShield = Main.ShieldDurability;
        
        if (Main.Life > 0)
        {
            TiredHead.SetActive(false);
        }
        else
        {
            TiredHead.SetActive(true);
        }

        t_home.text = Main.mainTXT[0];
        t_shop.text = Main.mainTXT[1];
        t_forge.text = Main.mainTXT[2];
        t_dungeon.text = Main.mainTXT[3];
        t_extralife.text = Main.mainTXT[9];
        t_extralifeExplain.text = Main.mainTXT[10];
        t_connect.text = Main.mainTXT[13];
        t_connectExplain.text = Main.mainTXT[14];
        t_Gold.text = "" + Main.TotalCash;
        t_Weapon.text = "" + Main.TempWeapon;
        t_Shield.text = "" + Main.TempShield;
        t_Life.text = "" + Main.Life;       
        t_HomeLevel.text = Main.mainTXT[17] + Main.PlayerLvl;
        
        // All three buttons are hidden first, then each is shown only when its flag is set:
        // FirstTry for the shop, FirstBuy for home, FirstIngrediant for the forge.
        Home.SetActive(false);
        Forge.SetActive(false);
        Shop.SetActive(false);

        if (Main.FirstTry) Shop.SetActive(true);
        if (Main.FirstBuy) Home.SetActive(true);
        if (Main.FirstIngrediant) Forge.SetActive(true);

        Life.GetComponent<Image>().sprite = myHead[Main.charSelected];
    }



    /// <summary>
    /// true fades Fader toward opaque black, false toward transparent black, over duration; the
    /// image is activated first so the coroutine has something visible to animate.
    /// </summary>
    public void FaderOn (bool state, float duration) {
        Fader.gameObject.SetActive(true);
        if (state) {
            StartCoroutine(Main.FadeImage(Fader, duration, new Color(0f, 0f, 0f, 1f)));
        }
        else {
            StartCoroutine(Main.FadeImage(Fader, duration, new Color(0f, 0f, 0f, 0f)));
        }
    }
}
