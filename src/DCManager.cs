using System;
using UnityEngine;
using UnityEngine.Advertisements;
using DG.Tweening;
using DC;

/// <summary>
/// Scene controller of MainPage: switches the screens, runs a dig (lives, grid, visibility,
/// falling tiles, scrolling, powers, game over) and answers the purchase callback.
/// </summary>
public class DCManager : MonoBehaviour
{
    private static DCManager _instance;

    public gameState myState = gameState.MainMenu;

    // Grid slots [x-1, y-1] for the 1-based tile coordinates x 1..7, y 1..24.
    public GameObject[,] o_GameTiles = new GameObject[7, 24];

    // Cumulative percents for one roll 0..99: blast below powerBlast, then ice, then lightning.
    public int powerBlast, powerIce, powerLight;

    public UIMain uiMain;
    public UIHome uiHome;
    public UIShop uiShop;
    public UIForge uiForge;
    public UIUpgrade uiUpgrade;
    public UISetting uiSetting;
    public UIGame uiGame;
    public UIScore uiScore;
    public Tutorial tutorial;
    public ScrollTiles scrollTiles;
    public ShakeCam shakeCam;
    public EjectMe shieldEject;
    // The hero of the dig; its parent holds the tiles too.
    public Player player;
    public GameObject noConnection;

    private const float step = 1.54f;
    private Vector3 gridStart;
    private bool gridStartKept;
    private bool deeperDue;
    private int backLevel;
    private GameObject background;

    public static DCManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<DCManager>();
            }
            return _instance;
        }
    }

    void Start()
    {
        initData();
        myState = gameState.MainMenu;
        initUI();
    }

    void Update()
    {
        if (myState != gameState.Game)
            return;

        // A blast sets the flag; the camera shakes once for it.
        if (Main.Explode)
        {
            shakeCam.ShakeMe(Main.ExplodeForce);
            Main.Explode = false;
        }

        // The grid moves up only between orders, so no walk or strike holds old coordinates.
        if (deeperDue && player.moveOrderX.Count == 0 && !Main.GameOver)
        {
            deeperDue = false;
            ScrollGrid();
        }
    }

    #region screens

    /// <summary>
    /// Shows the screen for myState, hides the others and fills the one shown.
    /// </summary>
    public void initUI()
    {
        uiMain.SetHUDActive(myState == gameState.MainMenu);
        uiHome.gameObject.SetActive(myState == gameState.Home);
        uiShop.gameObject.SetActive(myState == gameState.Shop);
        uiForge.gameObject.SetActive(myState == gameState.Forge);
        uiUpgrade.gameObject.SetActive(myState == gameState.Upgrade);
        uiSetting.gameObject.SetActive(myState == gameState.Setting);
        uiGame.gameObject.SetActive(myState == gameState.Game);
        uiScore.gameObject.SetActive(myState == gameState.Score);

        switch (myState)
        {
            case gameState.MainMenu: uiMain.RefreshPoints(); break;
            case gameState.Home: uiHome.InitUI(); break;
            case gameState.Shop: uiShop.InitUI(); break;
            case gameState.Forge: uiForge.InitUI(); break;
            case gameState.Upgrade: uiUpgrade.InitUI(); break;
            case gameState.Setting: uiSetting.InitUI(); break;
        }
    }

    /// <summary>
    /// Main page buttons: 1 Home, 2 Shop, 3 Forge, 4 Settings.
    /// </summary>
    public void GoScreen(int numi)
    {
        AudioController.Play("MenuSelect");
        switch (numi)
        {
            case 1: myState = gameState.Home; break;
            case 2: myState = gameState.Shop; break;
            case 3: myState = gameState.Forge; break;
            case 4: myState = gameState.Setting; break;
        }
        initUI();
    }

    // Back button of the screens that have none of their own.
    public void Back()
    {
        AudioController.Play("Cancel");
        ReturnMain();
    }

    public void ReturnMain()
    {
        CancelInvoke("ShowScore");
        if (player.transform.parent.gameObject.activeSelf)
            EndDungeon();
        myState = gameState.MainMenu;
        initUI();
    }

    /// <summary>
    /// Applies what DCManager takes from Main: the saved volumes and the equipped weapon.
    /// </summary>
    public void initData()
    {
        AudioController.SetCategoryVolume("Music", Main.VolumeMusic / 100f);
        AudioController.SetCategoryVolume("SFX", Main.VolumeSound / 100f);
        ChangeIconWeapon();
    }

    /// <summary>
    /// Rescans the equipped items after a buy, sell or equip and redraws the weapon shown.
    /// </summary>
    public void ChangeIconWeapon()
    {
        player.showEquip();
        Main.maceEquiped = player.myWeapon.activeSelf && Main.typeWeapon == (int)equipType.Mace;
        uiMain.RefreshPoints();
    }

    public void ReturnAchatOK()
    {
        Main.UpgradedGame = true;
        Save.PlayerPrefs();
        initUI();
    }

    #endregion

    #region lives

    public void Play()
    {
        if (Main.Life <= 0)
        {
            uiMain.SetTimeSplash(true);
            return;
        }

        // Leaving the cap starts the refill clock that Timer and GameData.CalcDate read.
        int maxLife = Main.UpgradedGame ? 10 : 5;
        if (Main.Life >= maxLife)
        {
            Main.lastLostLife = DateTime.Now.ToLongTimeString();
            Main.newTimer = 900;
        }
        Main.Life--;
        Save.PlayerPrefs();
        AudioController.Play("MenuSelect");

        Main.GameOver = false;
        Main.cantClick = false;
        Main.BaseDepth = 0;
        Main.Explode = false;
        Main.IceExplode = false;
        deeperDue = false;

        GameObject holder = player.transform.parent.gameObject;
        holder.SetActive(true);
        if (!gridStartKept)
        {
            gridStart = holder.transform.position;
            gridStartKept = true;
        }
        holder.transform.position = gridStart;

        player.Init();
        player.transform.localPosition = CellPos(4, 0);
        player.ShowSkin(Main.charSelected);
        ChangeIconWeapon();
        player.recolorSword();
        CalcPowers();

        BuildGrid();
        backLevel = 0;
        ShowBackground();

        myState = gameState.Game;
        initUI();
        uiGame.SetPause(false);
        uiGame.InitPoints();
        uiGame.RefreshPoints();
        scrollTiles.InitScroll();
        scrollTiles.StartScroll();
    }

    // Extra-life dialog: Yes shows a rewarded ad, a watched ad gives one life.
    public void ExtraLifeYes()
    {
        uiMain.SetTimeSplash(false);
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = AdResult;
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            noConnection.SetActive(true);
        }
    }

    public void ExtraLifeNo()
    {
        uiMain.SetTimeSplash(false);
    }

    public void CloseNoConnection()
    {
        noConnection.SetActive(false);
    }

    private void AdResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Main.Life++;
            Save.PlayerPrefs();
            uiMain.RefreshPoints();
        }
    }

    #endregion

    #region run

    /// <summary>
    /// Finished fire, ice and lightning gems of the equipped items: 5 or 10 percent each, added up
    /// on one item; the same element on weapon and shield counts once, the larger.
    /// </summary>
    private void CalcPowers()
    {
        int[,] elem = new int[2, 3];
        for (int c = 0; c < 6; c++)
        {
            if (!Main.equiped[c] || Main.myEquipType[c] == (int)equipType.None)
                continue;
            int item = Main.myEquipType[c] == (int)equipType.Shield ? 1 : 0;
            for (int s = 0; s < 3; s++)
            {
                if (Main.slotPurcent[c, s] != 100)
                    continue;
                switch ((power)Main.slot[c, s])
                {
                    case power.Fire: elem[item, 0] += 5; break;
                    case power.SuperFire: elem[item, 0] += 10; break;
                    case power.Ice: elem[item, 1] += 5; break;
                    case power.SuperIce: elem[item, 1] += 10; break;
                    case power.Light: elem[item, 2] += 5; break;
                    case power.SuperLight: elem[item, 2] += 10; break;
                }
            }
        }
        powerBlast = Math.Max(elem[0, 0], elem[1, 0]);
        powerIce = powerBlast + Math.Max(elem[0, 1], elem[1, 1]);
        powerLight = powerIce + Math.Max(elem[0, 2], elem[1, 2]);
    }

    private Vector3 CellPos(int x, int row)
    {
        return new Vector3((x - 4) * step, -row * step, 0);
    }

    // The tutorial's first rows: E empty, W wood, I iron, C copper, A anvil, B monster, T chest,
    // X Y Z the three bombs, H wall, 1..8 the panels in Tutorial.UpdateText's order.
    private static readonly string[] tutorialRows = {
        "W21EEEE",
        "HHH3I4C",
        "HHH5AEB",
        "HHH6EEE",
        "HHH7TEE",
        "HHH8XYZ",
    };

    private void BuildGrid()
    {
        o_GameTiles = new GameObject[7, 24];
        for (int y = 0; y < 24; y++)
            for (int x = 0; x < 7; x++)
            {
                if (Main.tutorial && y < tutorialRows.Length)
                    MakeTutorialTile(x, y, tutorialRows[y][x]);
                else if (y == 0)
                    MakeTile(GameData.emptyTile, typeTile.Empty, x, y);
                else
                    DrawTile(x, y);
            }
        MarkWorld();
        for (int x = 0; x < 7; x++)
            o_GameTiles[x, 0].GetComponent<Tile>().ClearTile();
        CheckVisibleTiles();
    }

    private GameObject MakeTile(GameObject prefab, typeTile type, int x, int y)
    {
        GameObject tile = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        tile.transform.parent = player.transform.parent;
        tile.transform.localPosition = CellPos(x + 1, Main.BaseDepth + y);
        tile.name = "Tile" + x + "_" + y;
        Tile t = tile.GetComponent<Tile>();
        t.locX = x + 1;
        t.locY = y + 1;
        t.myType = type;
        o_GameTiles[x, y] = tile;

        if (tile.GetComponent<Empty>()) tile.GetComponent<Empty>().myPlayer = player.gameObject;
        if (tile.GetComponent<Wood>()) { tile.GetComponent<Wood>().myPlayer = player.gameObject; tile.GetComponent<Wood>().myManager = this; }
        if (tile.GetComponent<Mineral>()) { tile.GetComponent<Mineral>().myPlayer = player.gameObject; tile.GetComponent<Mineral>().myManager = this; }
        if (tile.GetComponent<Wall>()) { tile.GetComponent<Wall>().myPlayer = player.gameObject; tile.GetComponent<Wall>().myManager = this; }
        if (tile.GetComponent<Mob>()) { tile.GetComponent<Mob>().myPlayer = player.gameObject; tile.GetComponent<Mob>().myManager = this; }
        if (tile.GetComponent<Pickup>()) { tile.GetComponent<Pickup>().myPlayer = player.gameObject; tile.GetComponent<Pickup>().myManager = this; }

        // Every 30 m a marker shows the depth of its row.
        int depth = Main.BaseDepth + y;
        if (x == 0 && depth > 0 && depth % 30 == 0)
        {
            GameObject bar = Instantiate(GameData.deepBar, Vector3.zero, Quaternion.identity) as GameObject;
            bar.transform.parent = player.transform.parent;
            bar.transform.localPosition = CellPos(4, depth);
            bar.GetComponent<DeepBar>().UpdateDeep(depth);
        }
        return tile;
    }

    private void MakeMineral(int x, int y, typeMineral ore)
    {
        GameObject tile = MakeTile(GameData.mineralTile[UnityEngine.Random.Range(0, 3)], typeTile.Mineral, x, y);
        tile.GetComponent<Mineral>().myMineral = ore;
        tile.GetComponent<Mineral>().PutInclude(ore);
    }

    private void MakeMob(int x, int y, typeMob kind, int level)
    {
        GameObject tile = MakeTile(GameData.mobTile[(int)kind], typeTile.Mob, x, y);
        tile.GetComponent<Mob>().myMob = kind;
        tile.GetComponent<Mob>().level = level;
    }

    private void MakePickup(int x, int y, typePickup kind, int panel)
    {
        GameObject tile = MakeTile(GameData.itemTile[(int)kind], typeTile.Item, x, y);
        tile.GetComponent<Pickup>().myPickup = kind;
        tile.GetComponent<Pickup>().myPanel = panel;
    }

    private void MakeTutorialTile(int x, int y, char c)
    {
        switch (c)
        {
            case 'E': MakeTile(GameData.emptyTile, typeTile.Empty, x, y); break;
            case 'W': MakeTile(GameData.woodTile[0], typeTile.Wood, x, y); break;
            case 'H': MakeTile(GameData.hardTile[0], typeTile.Hard, x, y); break;
            case 'I': MakeMineral(x, y, typeMineral.Iron); break;
            case 'C': MakeMineral(x, y, typeMineral.Copper); break;
            case 'B': MakeMob(x, y, typeMob.Basic, 1); break;
            case 'A': MakePickup(x, y, typePickup.Anvil, 0); break;
            case 'T': MakePickup(x, y, typePickup.Chest, 0); break;
            case 'X': MakePickup(x, y, typePickup.Bomb, 0); break;
            case 'Y': MakePickup(x, y, typePickup.IceBomb, 0); break;
            case 'Z': MakePickup(x, y, typePickup.LightBomb, 0); break;
            default: MakePickup(x, y, typePickup.Panel, c - '0'); break;
        }
    }

    /// <summary>
    /// Draws one cell for the level of its depth: deeper levels hold fewer crates, more walls and
    /// monsters, stronger monsters and richer ore.
    /// </summary>
    private void DrawTile(int x, int y)
    {
        int level = (Main.BaseDepth + y) / 30 + 1;
        int r = UnityEngine.Random.Range(0, 100);
        int empty = 10;
        int wood = empty + Math.Max(10, 34 - 3 * level);
        int mineral = wood + 30;
        int hard = mineral + Math.Min(15, 4 + 2 * level);
        int mob = hard + Math.Min(20, 8 + 2 * level);

        if (r < empty)
            MakeTile(GameData.emptyTile, typeTile.Empty, x, y);
        else if (r < wood)
            MakeTile(GameData.woodTile[UnityEngine.Random.Range(0, 3)], typeTile.Wood, x, y);
        else if (r < mineral)
        {
            int o = UnityEngine.Random.Range(0, 100) + 4 * (level - 1);
            typeMineral ore = o < 35 ? typeMineral.Empty : o < 60 ? typeMineral.Iron : o < 78 ? typeMineral.Copper
                : o < 90 ? typeMineral.Silver : o < 98 ? typeMineral.Gold : typeMineral.Mithril;
            MakeMineral(x, y, ore);
        }
        else if (r < hard)
            MakeTile(GameData.hardTile[UnityEngine.Random.Range(0, 3)], typeTile.Hard, x, y);
        else if (r < mob)
            MakeMob(x, y, (typeMob)UnityEngine.Random.Range(0, Math.Min(5, 1 + (level + 1) / 2)), level);
        else
        {
            int p = UnityEngine.Random.Range(0, 100);
            typePickup kind = p < 30 ? typePickup.Anvil : p < 60 ? typePickup.Chest : p < 75 ? typePickup.Bomb
                : p < 90 ? typePickup.IceBomb : typePickup.LightBomb;
            MakePickup(x, y, kind, 0);
        }
    }

    // The border of the 9x26 world and every tile that is not empty are blocked.
    private void MarkWorld()
    {
        Main.myWorld = new World(9, 26);
        for (int x = 0; x < 9; x++)
            for (int y = 0; y < 26; y++)
            {
                bool blocked = x == 0 || y == 0 || x == 8 || y == 25
                    || o_GameTiles[x - 1, y - 1].GetComponent<Tile>().myType != typeTile.Empty;
                Main.myWorld.MarkPosition(new Point3D(x, y, 0), blocked);
            }
    }

    /// <summary>
    /// Uncovers the tiles beside uncovered empty cells until none is left, then lets uncovered
    /// monsters and items fall into uncovered empty cells below them. The bottom row stays covered.
    /// </summary>
    public void CheckVisibleTiles()
    {
        bool changed = true;
        while (changed)
        {
            changed = false;
            for (int x = 0; x < 7; x++)
                for (int y = 0; y < 24; y++)
                {
                    Tile t = o_GameTiles[x, y].GetComponent<Tile>();
                    if (t.covered || t.myType != typeTile.Empty)
                        continue;
                    changed |= Uncover(x - 1, y) | Uncover(x + 1, y) | Uncover(x, y - 1) | Uncover(x, y + 1);
                }
        }

        for (int y = 22; y >= 0; y--)
            for (int x = 0; x < 7; x++)
            {
                Tile t = o_GameTiles[x, y].GetComponent<Tile>();
                if (t.covered || (t.myType != typeTile.Mob && t.myType != typeTile.Item))
                    continue;
                if (t.myType == typeTile.Mob)
                    o_GameTiles[x, y].GetComponent<Mob>().TestFalling();
                else
                    o_GameTiles[x, y].GetComponent<Pickup>().TestFalling();
            }
    }

    private bool Uncover(int x, int y)
    {
        if (x < 0 || x > 6 || y < 0 || y > 22)
            return false;
        Tile t = o_GameTiles[x, y].GetComponent<Tile>();
        if (!t.covered)
            return false;
        t.ClearTile();
        return true;
    }

    /// <summary>
    /// Message from Player.ApplyLocY when the hero's row changes.
    /// </summary>
    void Deeper()
    {
        deeperDue = true;
        ShowBackground();
    }

    private void ShowBackground()
    {
        int level = Math.Min(Main.Depth / 30 + 1, GameData.backDrop.Length);
        if (level == backLevel)
            return;
        backLevel = level;
        if (background != null)
            Destroy(background);
        background = Instantiate(GameData.backDrop[level - 1], scrollTiles.transform.position, Quaternion.identity) as GameObject;
        background.transform.parent = scrollTiles.transform;
    }

    /// <summary>
    /// Once the hero is below row 8 the top rows go, the others move up in the grid, new rows are
    /// drawn at the bottom, and the holder rises so the hero stays on screen.
    /// </summary>
    private void ScrollGrid()
    {
        int shift = player.playerPosY - 4;
        if (player.playerPosY <= 8)
            return;

        for (int x = 0; x < 7; x++)
        {
            for (int y = 0; y < shift; y++)
                Destroy(o_GameTiles[x, y]);
            for (int y = shift; y < 24; y++)
            {
                o_GameTiles[x, y - shift] = o_GameTiles[x, y];
                o_GameTiles[x, y - shift].name = "Tile" + x + "_" + (y - shift);
                o_GameTiles[x, y - shift].GetComponent<Tile>().locY = y - shift + 1;
            }
        }
        Main.BaseDepth += shift;
        for (int y = 24 - shift; y < 24; y++)
            for (int x = 0; x < 7; x++)
                DrawTile(x, y);

        player.playerPosY -= shift;
        for (int i = 0; i < player.moveOrderY.Count; i++)
            player.moveOrderY[i] -= shift;
        Transform holder = player.transform.parent;
        holder.position = holder.position + new Vector3(0, shift * step * holder.localScale.y, 0);

        MarkWorld();
        CheckVisibleTiles();
    }

    #endregion

    #region hero effects

    public void GlowMyWeapon()
    {
        player.myWeapon.GetComponent<DOTweenAnimation>().DOPlay();
    }

    public void StopGlowMyWeapon()
    {
        player.myWeapon.GetComponent<DOTweenAnimation>().DORestart(false);
        player.myWeapon.GetComponent<DOTweenAnimation>().DOPause();
    }

    public void GlowMyShield()
    {
        player.myShield.GetComponent<DOTweenAnimation>().DOPlay();
    }

    // The broken shield leaves the hero and its copy is flung away.
    public void EjectMyShield()
    {
        player.myShield.SetActive(false);
        shieldEject.transform.position = player.myShield.transform.position;
        shieldEject.EjectThis();
    }

    #endregion

    #region pause, tutorial, end

    public void Pause()
    {
        if (Main.GameOver)
            return;
        Main.cantClick = true;
        uiGame.CalcPause();
        uiGame.SetPause(true);
    }

    public void Resume()
    {
        uiGame.SetPause(false);
        Main.cantClick = false;
    }

    public void QuitRun()
    {
        uiGame.SetPause(false);
        GameOver();
    }

    public void ShowTutorial(int numi)
    {
        tutorial.gameObject.SetActive(true);
        tutorial.UpdateText(numi);
        Main.cantClick = true;
    }

    public void CloseTutorial()
    {
        tutorial.gameObject.SetActive(false);
        if (Main.GameOver)
            ShowScore();
        else
            Main.cantClick = false;
    }

    /// <summary>
    /// UIGame calls this on every refresh while the weapon is at 0, often from tile code that goes
    /// on using the grid, so the rest is deferred.
    /// </summary>
    public void GameOver()
    {
        if (Main.GameOver)
            return;
        Main.GameOver = true;
        Main.cantClick = true;
        if (Main.tutorial)
            ShowTutorial(9);
        else
            Invoke("ShowScore", 1.5f);
    }

    private void ShowScore()
    {
        scrollTiles.StopScroll();
        myState = gameState.Score;
        initUI();
        uiScore.RefreshPoints();
    }

    private void EndDungeon()
    {
        DOTween.Kill(player.transform);
        scrollTiles.StopScroll();
        Transform holder = player.transform.parent;
        for (int i = holder.childCount - 1; i >= 0; i--)
        {
            if (holder.GetChild(i) != player.transform)
                Destroy(holder.GetChild(i).gameObject);
        }
        o_GameTiles = new GameObject[7, 24];
        if (background != null)
            Destroy(background);
        holder.gameObject.SetActive(false);
        tutorial.gameObject.SetActive(false);
        uiGame.SetPause(false);
    }

    #endregion
}
