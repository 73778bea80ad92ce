/*
 * Settings screen that loads the stored volumes into two sliders, labels text from Main's language
 * tables, and switches language. Each exit (Back, BackInfos, BackCredits, GoRestorePurchase)
 * writes the slider values back to Main as 0–100 integers and saves. Only Back also applies the
 * volumes to AudioController and rebuilds the main menu through DCManager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class UISetting : MonoBehaviour
{
    private static UISetting _instance;
    [SerializeField] Slider myMusic;
    [SerializeField] Slider mySound;
    [SerializeField] TextMeshProUGUI title;
    [SerializeField] Button[] myLanguage = new Button[2];
    [SerializeField] GameObject[] tours = new GameObject[2];
    [SerializeField] TextMeshProUGUI tutoTXT;
    [SerializeField] TextMeshProUGUI creditTXT;
    [SerializeField] TextMeshProUGUI purchaseTXT;
    [SerializeField] GameObject Restore;

    [SerializeField] GameObject viewCredits;
    [SerializeField] GameObject viewInfos;

    /// <summary>
    /// Looked up by name in Start; SelectLanguage and Back call GameData on it, so Start must have
    /// run first.
    /// </summary>
    private GameObject myInit;
    [SerializeField] MyIAPManager MyIAP;

    public static UISetting Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UISetting>();
            }
            return _instance;
        }
    }

    public void Start()
    {
        myInit =  GameObject.Find("Init");
        // Volumes are stored as 0–100, while the sliders run from 0 to 1.
        myMusic.value = Main.VolumeMusic/100f;
        mySound.value = Main.VolumeSound/100f;
    }

    public void InitUI()
    {
        // The Restore button is hidden on Android.
        if(Application.platform == RuntimePlatform.Android)
        {
            Restore.SetActive(false);
        }
        title.text = Main.mainTXT[8];
        tutoTXT.text = Main.mainTXT[11];
        creditTXT.text = Main.mainTXT[12];
        viewCredits.SetActive(false);
        purchaseTXT.text = Main.purchaseTXT[11];
        
        for(int i = 0; i < tours.Length; i++)
        {
            tours[i].SetActive(false);
        }
        // Language 1 highlights tours[0]; any other value highlights tours[1].
        if(Main.Language == 1)
        {
            tours[0].SetActive(true);
        }
        else
        {
            tours[1].SetActive(true);
        }
    }

    /// <summary>
    /// numi is 1-based: 1 selects tours[0] and 2 selects tours[1]; values outside the array's range
    /// throw.
    /// </summary>
    public void SelectLanguage(int numi)
    {
        Main.Language = numi;

        for(int i = 0; i < tours.Length; i++)
        {
            tours[i].SetActive(false);
        }
        tours[numi-1].SetActive(true);

        // The language data is reloaded before InitUI so the labels pick up the new text.
        myInit.GetComponent<GameData>().CheckLanguage();
        InitUI();

        AudioController.Play("MenuSelect");
    }

    public void Back()
    {
        // Floored, so a slider at 0.756 is stored as 75.
        Main.VolumeMusic = Mathf.FloorToInt(myMusic.value * 100);
        Main.VolumeSound = Mathf.FloorToInt(mySound.value * 100);

        // Only this exit pushes the volumes to the audio categories; the other exits just save
        // them.
        AudioController.SetCategoryVolume("Music", Main.VolumeMusic/100f);
        AudioController.SetCategoryVolume("SFX", Main.VolumeSound/100f);

        Save.PlayerPrefs();

        viewCredits.SetActive(false);
        myInit.GetComponent<GameData>().CheckLanguage();
        // The state is set before initData and initUI rebuild the menu.
        DCManager.Instance.myState = DC.gameState.MainMenu;
        DCManager.Instance.initData();
        DCManager.Instance.initUI();
    }
    public void CreditsShow()
    {
        viewCredits.SetActive(true);
        gameObject.SetActive(false);
        AudioController.Play("MenuSelect");
    }

    public void Infos()
    {
        viewInfos.SetActive(true);
        gameObject.SetActive(false);
        viewInfos.GetComponent<UIInfos>().InitUI();
        AudioController.Play("MenuSelect");
    }
    public void BackInfos()
    {
        Main.VolumeMusic = Mathf.FloorToInt(myMusic.value * 100);
        Main.VolumeSound = Mathf.FloorToInt(mySound.value * 100);

        Save.PlayerPrefs();
        viewInfos.SetActive(false);
        DCManager.Instance.ReturnMain();
    }

    public void BackCredits()
    {
        Main.VolumeMusic = Mathf.FloorToInt(myMusic.value * 100);
        Main.VolumeSound = Mathf.FloorToInt(mySound.value * 100);

        Save.PlayerPrefs();
        viewCredits.SetActive(false);
        DCManager.Instance.ReturnMain();
    }

    public void GoRestorePurchase()
    {
        Main.VolumeMusic = Mathf.FloorToInt(myMusic.value * 100);
        Main.VolumeSound = Mathf.FloorToInt(mySound.value * 100);

        Save.PlayerPrefs();
        viewInfos.SetActive(false);
        DCManager.Instance.ReturnMain();
        // The purchase restore is started after returning to the main menu.
        MyIAP.RestorePurchases();
    }
}
