/*
 * Runs the end-of-run results screen. RefreshPoints resets the panel, lists the carried
 * ingredients and the depth reached, then hands off to CalcScore, which adds the run's haul into
 * the lasting totals in Main. Coin value is then counted up by a chain of Invoke calls (CalcScore,
 * ShowCopper, ShowSilver, ShowGold, ShowMithril, ShowDepth, LevelUp). Each step adds one mineral's
 * value to the shared Crowns field and places its row one step lower using the shared mineralRowY.
 * ShowDepth banks the coins and saves; LevelUp fills the progress bar, queues unlock panels for
 * WhatIShow to reveal, and saves again.
 */
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;

public class UIScore : MonoBehaviour
{
    private static UIScore _instance;
    /// <summary>
    /// Indices 0 to 4 follow the order Blood, Mercury, Ectoplasm, Sulfur, Tooth, as used in
    /// RefreshPoints.
    /// </summary>
    public GameObject[] Ingrediants = new GameObject[5];
    public GameObject NewOK;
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
    public TextMeshProUGUI t_Depth;
    public TextMeshProUGUI t_Level;
    public TextMeshProUGUI t_Cash;
    
    /// <summary>
    /// Indices 0 to 4 show the coin value earned by Iron, Copper, Silver, Gold and Mithril; index 5
    /// is cleared in ShowDepth.
    /// </summary>
    public TextMeshProUGUI[] MultiplicatorsTXT = new TextMeshProUGUI[6];
    /// <summary>
    /// Indices 0 to 4 are the Iron to Mithril rows; 5 and 6 are placed below the last mineral row
    /// by ShowDepth.
    /// </summary>
    public GameObject[] Minerals = new GameObject[7];
	
    public Player myPlayer;
    public ProgressBar myBar;
    
    /// <summary>
    /// Delay in seconds between counting steps; CalcScore sets it to 0.5 and Faster sets it to 0.
    /// </summary>
    public float speedScore;
    public Image Fader;
    
    public GameObject CoinDrop;
    public GameObject CoinObj;
    public GameObject char1;
    public GameObject char2;
    
    /// <summary>
    /// Running coin total for the current tally: zeroed in RefreshPoints, built up across the
    /// Invoke chain, and added to Main.TotalCash in ShowDepth.
    /// </summary>
    private int Crowns;
    private float timeNext;
    /// <summary>
    /// Y position for the next mineral row, kept in a field because it must survive between the
    /// separately invoked steps.
    /// </summary>
    int mineralRowY;
    /// <summary>
    /// Records whether the first unlock panel has content this run; LevelUp routes a second unlock
    /// to myUnlock2 and sets unlockShow2 instead.
    /// </summary>
    bool unlockShow;
    bool unlockShow2;
    [SerializeField] GameObject myUnlock;
    [SerializeField] GameObject myUnlock2;
    [SerializeField] GameObject invButton;
    /// <summary>
    /// Finds the scene instance on first access and caches it; stays null if none exists.
    /// </summary>
    public static UIScore Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UIScore>();
            }
            return _instance;
        }
    }
    /// <summary>
    /// In tutorial mode no score is counted: the flag is cleared, saved and play returns to the
    /// main menu.
    /// </summary>
    public void RefreshPoints()
    {
        myBar.stopFill = false;
        NewOK.SetActive(false);
        invButton.SetActive(true);
        if(Main.tutorial)
        {
            Main.tutorial = false;
            Save.PlayerPrefs();
            DCManager.Instance.ReturnMain();
        }
        else
        {
            myUnlock.SetActive(false);
            myUnlock2.SetActive(false);
            myBar.Reset();
            for (int i = 0; i < 7; i++)
            {
                Minerals[i].SetActive(false);
            }
            for (int i = 0; i < 5; i++)
            {
                Ingrediants[i].SetActive(false);
            }

            Crowns = 0;
            // Ingredient rows start at y 186 and step down 100 for each one shown, so rows leave
            // no gaps. With only Mercury and Tooth carried, Mercury sits at 186 and Tooth at 86.
            int yPos = 186;

            if(myPlayer.d_Blood > 0)
            {
                t_Blood.text = "x"+myPlayer.d_Blood;
                Ingrediants[0].SetActive(true);
                Ingrediants[0].transform.localPosition = new Vector3(-247, yPos, -1);
                yPos -= 100;
            }
            if(myPlayer.d_Mercury > 0)
            {
                t_Mercury.text = "x"+myPlayer.d_Mercury;
                Ingrediants[1].SetActive(true);
                Ingrediants[1].transform.localPosition = new Vector3(-247, yPos, -1);
                yPos -= 100;
            }
            if(myPlayer.d_Ectoplasm > 0)
            {
                t_Ectoplasm.text = "x"+myPlayer.d_Ectoplasm;
                Ingrediants[2].SetActive(true);
                Ingrediants[2].transform.localPosition = new Vector3(-247, yPos, -1);
                yPos -= 100;
            }
            if(myPlayer.d_Sulfur > 0)
            {
                t_Sulfur.text = "x"+myPlayer.d_Sulfur;
                Ingrediants[3].SetActive(true);
                Ingrediants[3].transform.localPosition = new Vector3(-247, yPos, -1);
                yPos -= 100;
            }
            if(myPlayer.d_Tooth > 0)
            {
                t_Tooth.text = "x"+myPlayer.d_Tooth;
                Ingrediants[4].SetActive(true);
                Ingrediants[4].transform.localPosition = new Vector3(-247, yPos, -1);
                yPos -= 100;
            }

            // Mineral counts are written even when zero; their rows are only activated later in
            // the counting chain.
            t_Iron.text = "x"+myPlayer.d_Iron;
            t_Copper.text = "x"+myPlayer.d_Copper;
            t_Silver.text = "x"+myPlayer.d_Silver;
            t_Gold.text = "x"+myPlayer.d_Gold;
            t_Mithril.text = "x"+myPlayer.d_Mithril;

            t_Depth.text = ""+Main.Depth+" m";
            // Level is Depth/30 plus one, truncated; depth 75 gives 2.5 + 1 = 3.5, shown as 3.
            t_Level.text = Main.mainTXT[15]+Math.Truncate(((float)Main.Depth/30)+1);
            
            CalcScore();
        }
    }

    /// <summary>
    /// Each call adds the player's counts into the Main totals, then starts the timed counting
    /// chain.
    /// </summary>
    public void CalcScore()
    {
        AudioController.Play("Progress");
        
        Main.TotalIron += myPlayer.d_Iron;

        // Resets the step delay so a Faster call from an earlier screen does not carry over.
        speedScore = 0.5f; 
        
        Main.TotalCopper += myPlayer.d_Copper;
        Main.TotalSilver += myPlayer.d_Silver;
        Main.TotalGold += myPlayer.d_Gold;
        Main.TotalMithril += myPlayer.d_Mithril;
        

        Main.TotalBlood += myPlayer.d_Blood;
        Main.TotalMercury += myPlayer.d_Mercury;
        Main.TotalEctoplasm += myPlayer.d_Ectoplasm;
        Main.TotalSulfur += myPlayer.d_Sulfur;
        Main.TotalTooth += myPlayer.d_Tooth;

        // Ingredient totals are capped at 999; metal totals are not capped here.
        if(Main.TotalBlood > 999)
        {
            Main.TotalBlood = 999;
        }
        if(Main.TotalMercury > 999)
        {
            Main.TotalMercury = 999;
        }
        if(Main.TotalEctoplasm > 999)
        {
            Main.TotalEctoplasm = 999;
        }
        if(Main.TotalSulfur > 999)
        {
            Main.TotalSulfur = 999;
        }
        if(Main.TotalTooth > 999)
        {
            Main.TotalTooth = 999;
        }
        
        // Iron is worth 1 coin each; later steps add copper ×2, silver ×3, gold ×4 and mithril ×5.
        // For example, 10 iron, 3 copper and 1 gold give 10 + 6 + 4 = 20.
        Crowns = myPlayer.d_Iron;
        t_Cash.text = ""+Crowns;
        MultiplicatorsTXT[0].text = "= "+myPlayer.d_Iron+" <size=150%><sprite=0>";
        mineralRowY = 186;
        if(myPlayer.d_Iron > 0)
        {
            Minerals[0].SetActive(true);
            Minerals[0].transform.localPosition = new Vector3(-247, mineralRowY, -1);
            mineralRowY -= 100;
            MoneyShow(myPlayer.d_Iron);
        }
        // A mineral with a zero count is scheduled with no wait, while its label still reads "=
        // 0".
        if(myPlayer.d_Copper == 0){ timeNext = 0; }
        else{ timeNext = speedScore; }
        Invoke("ShowCopper", timeNext); 
    }

    /// <summary>
    /// Both branches play the coin sound; the coin drop effect is only switched on for a positive
    /// amount, and LevelUp switches it off.
    /// </summary>
    void MoneyShow(int money)
    {
        if(money > 0)
        {
            CoinDrop.SetActive(true);
            AudioController.Play("Coin");
        }
        else
        {
            AudioController.Play("Coin");
        }
    }

    /// <summary>
    /// Same pattern as each later Show step: add this mineral's value, activate its row if any were
    /// carried, then schedule the next step.
    /// </summary>
    void ShowCopper()
    {
        Crowns += (myPlayer.d_Copper*2);
        t_Cash.text = ""+Crowns;
        MultiplicatorsTXT[1].text = "= "+(myPlayer.d_Copper*2)+" <size=150%><sprite=0>";
        if(myPlayer.d_Copper > 0)
        {
            MoneyShow(myPlayer.d_Copper);
            Minerals[1].SetActive(true);
            Minerals[1].transform.localPosition = new Vector3(-247, mineralRowY, -1);
            mineralRowY -= 100;
        }

        
        if(myPlayer.d_Silver == 0){ timeNext = 0; }
        else{ timeNext = speedScore; }
        Invoke("ShowSilver", timeNext); 
    }

    void ShowSilver()
    {
        
        Crowns += (myPlayer.d_Silver*3);
        t_Cash.text = ""+Crowns;
        MultiplicatorsTXT[2].text = "= "+(myPlayer.d_Silver*3)+" <size=150%><sprite=0>";
        if(myPlayer.d_Silver > 0)
        {
            MoneyShow(myPlayer.d_Silver);
            Minerals[2].SetActive(true);
            Minerals[2].transform.localPosition = new Vector3(-247, mineralRowY, -1);
            mineralRowY -= 100;
        }

        if(myPlayer.d_Gold == 0){ timeNext = 0; }
        else{ timeNext = speedScore; }
        Invoke("ShowGold", timeNext); 
    }

    void ShowGold()
    {
        
        Crowns += (myPlayer.d_Gold*4);
        t_Cash.text = ""+Crowns;
        MultiplicatorsTXT[3].text = "= "+(myPlayer.d_Gold*4)+" <size=150%><sprite=0>";
        if(myPlayer.d_Gold > 0)
        {
            MoneyShow(myPlayer.d_Gold);
            Minerals[3].SetActive(true);
            Minerals[3].transform.localPosition = new Vector3(-247, mineralRowY, -1);
            mineralRowY -= 100;
        }

        if(myPlayer.d_Mithril == 0){ timeNext = 0; }
        else{ timeNext = speedScore; }
        Invoke("ShowMithril", timeNext); 
    }

    void ShowMithril()
    {
        
        Crowns += (myPlayer.d_Mithril*5);
        t_Cash.text = ""+Crowns;
        MultiplicatorsTXT[4].text = "= "+(myPlayer.d_Mithril*5)+" <size=150%><sprite=0>";
        if(myPlayer.d_Mithril > 0)
        {
            MoneyShow(myPlayer.d_Mithril);
            Minerals[4].SetActive(true);
            Minerals[4].transform.localPosition = new Vector3(-247, mineralRowY, -1);
            mineralRowY -= 100;
        }
        // ShowDepth always waits the full step delay, whatever the mithril count.
        Invoke("ShowDepth", speedScore); 
    }


    /// <summary>
    /// After two mineral rows mineralRowY is -14, so row 5 lands at -194 and row 6 at -374. Coins
    /// are banked and capped at 99999 before saving.
    /// </summary>
    void ShowDepth()
    {
        Main.TotalCash += Crowns;
        t_Cash.text = ""+Crowns;
        MultiplicatorsTXT[5].text = "";

        mineralRowY -= 180;
        Minerals[5].SetActive(true);
        Minerals[5].transform.localPosition = new Vector3(25, mineralRowY, -1);
        mineralRowY -= 180;
        Minerals[6].SetActive(true);
        Minerals[6].transform.localPosition = new Vector3(25, mineralRowY, -1);
        if(Main.TotalCash > 99999)
        {
            Main.TotalCash = 99999;
        }
        Save.PlayerPrefs();
        Invoke("LevelUp", speedScore);    
    }

    /// <summary>
    /// Counts the run, picks unlock panels, fills the progress bar and records stats. A second
    /// unlock in the same run goes to myUnlock2.
    /// </summary>
    void LevelUp()
    {
        Main.NumberTry++;
        unlockShow = false;
        unlockShow2 = false;
        float minDepth = 0;
        // Depth needed to level up is 30 per level; level 2 needs 60 m.
        float nextLvlDepth = (30 * Main.PlayerLvl);
        if(!Main.FirstIngrediant && Main.TotalBlood > 5)
        {
            Main.FirstIngrediant = true;
            ShowUnlock(1, 2);
            unlockShow = true;
        }
        if(!Main.FirstTry)
        {
            Main.FirstTry = true;
            if(!unlockShow)
            {
                ShowUnlock(1, 1);
                unlockShow = true;
            }
            else
            {
                ShowUnlock2(1, 1);
                unlockShow2 = true;
            }
        }
        // Runs 3, 50 and 100 each give a milestone unlock.
        if(Main.NumberTry == 3)
        {
            Main.FirstTry = true;
            if(!unlockShow)
            {
                ShowUnlock(2, 1);
                unlockShow = true;
            }
            else
            {
                ShowUnlock2(2, 1);
                unlockShow2 = true;
            }
        }
        else if(Main.NumberTry == 50)
        {
            Main.FirstTry = true;
            if(!unlockShow)
            {
                ShowUnlock(2, 2);
                unlockShow = true;
            }
            else
            {
                ShowUnlock2(2, 2);
                unlockShow2 = true;
            }
        }
        else if(Main.NumberTry == 100)
        {
            Main.FirstTry = true;
            if(!unlockShow)
            {
                ShowUnlock(2, 3);
                unlockShow = true;
            }
            else
            {
                ShowUnlock2(2, 3);
                unlockShow2 = true;
            }
        }

        float readBar;
        // minDepth is 0, so this branch only runs for a negative depth.
        if(Main.Depth < minDepth){
            readBar = 0f;
            myBar.FillMeUp(readBar, unlockShow);
        }
        else if(Main.Depth >= nextLvlDepth)
        {
            readBar = 1f;
            // Stores a time one hour earlier than now, as a long time string, in
            // Main.lastRestockShop.
            DateTime remoteDate = DateTime.Now.Add(new TimeSpan (-1, 0, 0 ));
            Main.lastRestockShop = remoteDate.ToLongTimeString();
            if(!unlockShow)
            {
                // Uses the level before it is updated below, minus one.
                ShowUnlock(0, Main.PlayerLvl - 1);
                unlockShow = true;
            }
            else
            {
                ShowUnlock2(0, Main.PlayerLvl - 1);
                unlockShow2 = true;
            }
            myBar.FillMeUp(readBar, unlockShow);
            // Level is recomputed from depth and can jump several steps. Depth 130 gives 4.33 + 1,
            // truncated to 5.
            Main.PlayerLvl = (int)Math.Truncate(((float)Main.Depth/30)+1);
        }
        else
        {
            // Partial fill is Depth/(30 × PlayerLvl); depth 45 at level 2 gives 0.75.
            readBar = (1f/(30*Main.PlayerLvl))*Main.Depth;
            myBar.FillMeUp(readBar, unlockShow);
        }

        if(Main.Depth > Main.statBestDepth)
        {
            Main.statBestDepth = Main.Depth;
        }

        // Kill stats use the ingredient order and are not capped.
        Main.statKillMob[0] = Main.statKillMob[0] + myPlayer.d_Blood;
        Main.statKillMob[1] = Main.statKillMob[1] + myPlayer.d_Mercury;
        Main.statKillMob[2] = Main.statKillMob[2] + myPlayer.d_Ectoplasm;
        Main.statKillMob[3] = Main.statKillMob[3] + myPlayer.d_Sulfur;
        Main.statKillMob[4] = Main.statKillMob[4] + myPlayer.d_Tooth;

        CoinDrop.SetActive(false);
        Save.PlayerPrefs();
    }

    void ShowUnlock(int unlockType, int unlockNum)
    {
        myUnlock.GetComponent<UnlockInfo>().UpdateInfo(unlockType, unlockNum);
        NewOK.SetActive(true);
    }

    void ShowUnlock2(int unlockType, int unlockNum)
    {
        myUnlock2.GetComponent<UnlockInfo>().UpdateInfo(unlockType, unlockNum);
        NewOK.SetActive(true);
    }

    /// <summary>
    /// myUnlock is shown without a check; myUnlock2 is shown only when LevelUp filled it.
    /// </summary>
    public void WhatIShow()
    {
        NewOK.SetActive(false);
        finalShowUnlock();
        if(unlockShow2)
        {
            finalShowUnlock2();
        }
    }

    void finalShowUnlock2()
    {
        myUnlock2.SetActive(true);
        AudioController.Play("Fanfare");
    }

    void finalShowUnlock()
    {
        myUnlock.SetActive(true);
        AudioController.Play("Fanfare");
    }

    /// <summary>
    /// true fades to opaque black and false fades to transparent; the fader object stays active
    /// after fading out.
    /// </summary>
    public void FaderOn(bool state, float duration)
    {
        Fader.gameObject.SetActive(true);

        if(state)
		{
			StartCoroutine(Main.FadeImage(Fader, duration, new Color(0f,0f,0f,1)));
		}
		else
        {
			StartCoroutine(Main.FadeImage(Fader, duration, new Color(0f,0f,0f,0)));
        }
    }

	/// <summary>
	/// Steps already scheduled by Invoke keep their delay; only later steps run with none.
	/// RefreshPoints turns the bar fill and invButton back on.
	/// </summary>
	public void Faster()
	{
        speedScore = 0;
        myBar.stopFill = true;
        invButton.SetActive(false);
        AudioController.Stop("Progress");
	}

    public void closeUnlock2()
    {
        myUnlock2.SetActive(false);
    }

}
