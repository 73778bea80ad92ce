/*
 * Drives the menu screens as xunit facts. Each test boots the game from a save written with chosen
 * Main fields, opens a screen with DCManager.GoScreen, then acts through the scripts' public
 * methods, SendMessage taps and simulated drags. Each action is followed by half a second or more
 * of frames, so the screens have updated before the asserts. The tests check shown texts, the
 * sounds AudioController recorded, and values read back through ES2 from the playerprefs save.
 * Every test ends with Host.NoErrors, which fails on any error the frame loop collected.
 */
using System;
using System.Linq;
using DC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The menu screens' jobs: home, shop, forge, upgrade purchase, settings, codex and credits,
// played as the example plays them, from a prepared save.
public class MenuTests
{
    // ---- helpers: the player's taps and drags as the example passes them on, and the save ----

    // A save with its time stamps (as any save the game wrote has) and the given fields.
    static void Boot(Action more = null)
    {
        // Host.Boot stamps the restock an hour back before calling this, and the stamp here moves
        // it to two minutes back. That is why the shop shows 58 min. more runs last, so a test can
        // still override either stamp.
        Host.Boot(() =>
        {
            Main.lastLostLife = DateTime.Now.ToLongTimeString();
            Main.lastRestockShop = DateTime.Now.AddMinutes(-2).ToLongTimeString();
            if (more != null) more();
        });
    }

    static GameObject Active(string name)
    {
        // First throws when no active object has that name, so a screen that failed to open stops
        // the test here rather than at a later assert.
        return EngineLoop.AllObjects.First(g => g.name == name && g.activeInHierarchy);
    }

    // A button on a named object (several objects carry the script).
    static void PressOn(string name, string method)
    {
        // The method goes by name to the scripts of that one object, unlike Host.Press, which
        // picks the first script of a type among all active objects.
        Active(name).SendMessage(method);
        EngineLoop.Run(0.5f);
    }

    // A button placed outside its script's object (Scenes.ButtonHosts): pressed while it is shown.
    static void PressHosted<T>(string method) where T : Component
    {
        // Only the host object listed under "Type.method" must be active. The method is then
        // invoked without arguments on the first script of that type, active or not.
        Assert.Contains(Scenes.ButtonHosts[typeof(T).Name + "." + method], h => h.activeInHierarchy);
        T script = EngineLoop.AllObjects.SelectMany(g => g.GetComponents<T>()).First();
        typeof(T).GetMethod(method).Invoke(script, null);
        EngineLoop.Run(0.5f);
    }

    static void Tap(string name)
    {
        // Cleared first, so a check on NotGood sees only the sounds of this tap.
        AudioController.Played.Clear();
        Active(name).SendMessage("OnMouseDown");
        EngineLoop.Run(0.5f);
    }

    // Begin-drag, drag, drop on the target (or its first parent taking drops), end-drag.
    static void Drag(string item, string target)
    {
        GameObject src = Active(item), dst = Active(target);
        PointerEventData data = new PointerEventData();
        foreach (IBeginDragHandler h in src.GetComponents<Component>().OfType<IBeginDragHandler>().ToList()) h.OnBeginDrag(data);
        // The pointer moves onto the target between begin-drag and drag, so drag handlers that
        // follow Input.mousePosition see the item over the target.
        Input.mousePosition = dst.transform.position;
        foreach (IDragHandler h in src.GetComponents<Component>().OfType<IDragHandler>().ToList()) h.OnDrag(data);
        ExecuteEvents.ExecuteHierarchy<IDropHandler>(dst, data, (h, d) => h.OnDrop((PointerEventData)d));
        foreach (IEndDragHandler h in src.GetComponents<Component>().OfType<IEndDragHandler>().ToList()) h.OnEndDrag(data);
        EngineLoop.Run(0.5f);
    }

    static void Hit()
    {
        // Each hit is a press of BigAnvil.GiggleMe, cleared first so the Lucky and NotGood checks
        // see only this hit's sounds.
        AudioController.Played.Clear();
        Host.Press<BigAnvil>("GiggleMe");
    }

    static bool SelectedShown(string figure)
    {
        // Reads activeSelf of a direct child named Selected, not activeInHierarchy. False when the
        // figure has no such child.
        foreach (Transform t in Active(figure).transform)
            if (t.gameObject.name == "Selected") return t.gameObject.activeSelf;
        return false;
    }

    static T Saved<T>(string tag)
    {
        // Reads what the game wrote to the playerprefs save under that tag, not Main's fields in
        // memory.
        return ES2.Load<T>("savespot.txt?savelocation=playerprefs&tag=" + tag);
    }

    static int[,] Saved2D(string tag)
    {
        return ES2.Load2DArray<int>("savespot.txt?savelocation=playerprefs&tag=" + tag);
    }

    // ---- shop ----

    [Fact]
    public void ShopRestocksAfterAnHourAndBuysAShieldIntoTheFreeSlot()
    {
        // A restock two hours old is due. Prices of 1 everywhere let the test see that the whole
        // stock was replaced.
        Boot(() =>
        {
            Main.TotalCash = 500;
            Main.lastRestockShop = DateTime.Now.AddHours(-2).ToLongTimeString();
            Main.myEquipPriceShop = Enumerable.Repeat(1, 8).ToArray();
        });
        Host.Press<DCManager>("GoScreen", 2);
        // After the restock, the countdown starts again at a full hour.
        Assert.Equal("Restock in 60 min", Host.Text("textRestock"));
        int[] prices = Saved<int[]>("myEquipPriceShop");
        Assert.DoesNotContain(1, prices);
        // Shop cards are 1-based: card 4 shows prices[3].
        Assert.Equal("" + prices[3], Host.Text("shopPrice4"));

        // The stock always holds a shield; none is equipped yet, so the bought one is.
        int offer = Array.IndexOf(Saved<int[]>("myEquipTypeShop"), 3);
        // The shield's stock index plus one is its card number.
        Host.Press<UIShop>("ChooseBuyItem", offer + 1);
        Assert.StartsWith("Buy for " + prices[offer], Host.Text("textVendor"));
        Host.Press<UIShop>("Choice", true);
        Assert.Equal("Thank you!", Host.Text("textVendor"));
        // Cash falls by the price, so a price of 120 leaves 380.
        Assert.Equal("" + (500 - prices[offer]), Host.Text("CashTxt"));
        // equipPrice2 is the new shield's card, shown at half its cost with integer division, e.g.
        // 125 gives 62.
        Assert.Equal("" + prices[offer] / 2, Host.Text("equipPrice2"));
        Assert.Equal(500 - prices[offer], Saved<int>("TotalCash"));
        // The shield, type 3, is stored and marked equipped at index 1.
        Assert.Equal(3, Saved<int[]>("myEquipType")[1]);
        Assert.True(Saved<bool[]>("equiped")[1]);
        Host.NoErrors();
    }

    [Fact]
    public void ShopSellsAnItemForItsShownPriceAndPagesTips()
    {
        Boot(() =>
        {
            // Every stock price of 100 is out of reach of the 7 in cash; the two owned items are
            // priced 20 and 40.
            Main.TotalCash = 7;
            Main.myEquipPriceShop = Enumerable.Repeat(100, 8).ToArray();
            Main.myEquipType = new[] { 1, 2, 0, 0, 0, 0 };
            Main.durability = new[] { 20, 40, 0, 0, 0, 0 };
            Main.myEquipPrice = new[] { 20, 40, 0, 0, 0, 0 };
        });
        Host.Press<DCManager>("GoScreen", 2);
        // 58, not 60, because Boot stamped the last restock two minutes ago.
        Assert.Equal("Restock in 58 min", Host.Text("textRestock"));
        // SwitchButton appears only in the upgraded game; the paid-upgrade test sees it after the
        // purchase.
        Assert.False(Host.Shown("SwitchButton"));

        // Wherever the shown tip starts, next moves one forward and two previous steps land one
        // before the start, wrapping at both ends. With 10 tips starting at 9, next shows 0 and
        // then 8.
        int tip = Array.IndexOf(Main.tips, Host.Text("tips"));
        Host.Press<UIShop>("nextTip");
        Assert.Equal(Main.tips[(tip + 1) % Main.tips.Length], Host.Text("tips"));
        Host.Press<UIShop>("previousTip");
        Host.Press<UIShop>("previousTip");
        Assert.Equal(Main.tips[(tip + Main.tips.Length - 1) % Main.tips.Length], Host.Text("tips"));

        // Sell card 2 is the item priced 40, so cash becomes 7 + 40 = 47 and its slot is cleared
        // in the save.
        Host.Press<UIShop>("ChooseSellItem", 2);
        Assert.StartsWith("Sell for 40", Host.Text("textVendor"));
        Host.Press<UIShop>("Choice", true);
        Assert.Equal("Thank you!", Host.Text("textVendor"));
        Assert.Equal("47", Host.Text("CashTxt"));
        Assert.False(Host.Shown("InfoWeapon2"));
        Assert.Equal(47, Saved<int>("TotalCash"));
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, Saved<int[]>("myEquipType"));
        Host.NoErrors();
    }

    [Fact]
    public void ShopRefusesWithoutSpaceOrMoney()
    {
        Boot(() =>
        {
            // Cash 10 against 100 for every stock item, with two items owned.
            Main.TotalCash = 10;
            Main.myEquipPriceShop = Enumerable.Repeat(100, 8).ToArray();
            Main.myEquipType = new[] { 1, 2, 0, 0, 0, 0 };
            Main.durability = new[] { 20, 40, 0, 0, 0, 0 };
            Main.myEquipPrice = new[] { 20, 40, 0, 0, 0, 0 };
        });
        Host.Press<DCManager>("GoScreen", 2);

        // Both free slots of the game that is not upgraded are taken: space is checked first.
        AudioController.Played.Clear();
        // Money would fail too, yet the answer is about space, so space is checked before money.
        Host.Press<UIShop>("ChooseBuyItem", 1);
        Host.Press<UIShop>("Choice", true);
        Assert.Equal("No available space\nSell an item first.", Host.Text("textVendor"));
        Assert.Contains("NotGood", AudioController.Played);

        // Selling the 40 item frees a slot and brings cash to 50, still short of 100, so the next
        // try fails on money instead.
        Host.Press<UIShop>("ChooseSellItem", 2);
        Host.Press<UIShop>("Choice", true);
        AudioController.Played.Clear();
        Host.Press<UIShop>("ChooseBuyItem", 1);
        Host.Press<UIShop>("Choice", true);
        Assert.Equal("Not enough money!", Host.Text("textVendor"));
        Assert.Contains("NotGood", AudioController.Played);
        Assert.Equal("50", Host.Text("CashTxt"));
        Assert.Equal(50, Saved<int>("TotalCash"));
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, Saved<int[]>("myEquipType"));

        Host.Press<UIShop>("ChooseBuyItem", 1);
        // Turning the offer down answers with the "Check our products" line.
        Host.Press<UIShop>("Choice", false);
        Assert.Equal("Check\nour products.", Host.Text("textVendor"));

        // The third card is for the upgraded game: it opens the upgrade screen.
        Host.Press<UIShop>("ChooseSellItem", 3);
        Assert.Equal(gameState.Upgrade, Host.Game.myState);
        Assert.True(Host.Shown("UIUpgrade"));
        Host.NoErrors();
    }

    // ---- home ----

    [Fact]
    public void HomeShowsStatsAndItemDetailsAndEquipsTheChosenItem()
    {
        Boot(() =>
        {
            // Item 2 is level 2 with two gem slots, its first holding gem 7 fully crafted. Four
            // kills of monster kind 2 show Blasons2.
            Main.statBestDepth = 45;
            Main.statKillMob = new[] { 0, 0, 4, 0, 0 };
            Main.myEquipType = new[] { 1, 2, 0, 0, 0, 0 };
            Main.level = new[] { 1, 2, 1, 1, 1, 1 };
            Main.durability = new[] { 20, 40, 0, 0, 0, 0 };
            Main.nbrslots = new[] { 1, 2, 0, 0, 0, 0 };
            Main.slot[1, 0] = 7;
            Main.slotPurcent[1, 0] = 100;
        });
        Host.Press<DCManager>("GoScreen", 1);
        Assert.Equal("Best Depth: 45 m", Host.Text("textInfo"));
        Assert.Equal("4", Host.Text("textMob2"));
        Assert.True(Host.Shown("Blasons2"));
        Assert.False(Host.Shown("Blasons0"));
        // Item 1's durability, 20, is shown until item 2 is equipped.
        Assert.Equal("20", Host.Text("textDurWeapon"));

        Host.Press<UIHome>("ChooseEquipItem", 2);
        // The detail name joins the gem's word, a Main.maceTXT entry and the noun of type 2.
        Assert.Equal("Exploding " + Main.maceTXT[0] + " Mace", Host.Text("BigWeaponName"));
        Assert.Equal("Lvl 2", Host.Text("BigWeaponLevel"));
        Assert.Equal("Dur 40", Host.Text("BigWeaponDur"));
        Assert.StartsWith("Fire blast", Host.Text("PoweTxt1"));
        Assert.Equal("Equip?", Host.Text("EquipTxt"));

        // Confirming shows item 2's durability of 40 and closes the detail panel. The save then
        // holds the equipped flag at index 1 and typeWeapon 2.
        Host.Press<UIHome>("EquipMe", true);
        Assert.Equal("40", Host.Text("textDurWeapon"));
        Assert.False(Host.Shown("BigInfo"));
        Assert.Equal(new[] { false, true, false, false, false, false }, Saved<bool[]>("equiped"));
        Assert.Equal(2, Saved<int>("typeWeapon"));

        // The third card is for the upgraded game: it opens the upgrade screen.
        Host.Press<UIHome>("ChooseEquipItem", 3);
        Assert.Equal(gameState.Upgrade, Host.Game.myState);
        Host.NoErrors();
    }

    [Fact]
    public void FirstCharacterSelectsSecondAnswersNotGoodUnlessUpgraded()
    {
        // In a game that is not upgraded, Rogue answers NotGood and leaves charSelected at 0,
        // while Warrior gets the Selected mark.
        Boot();
        Host.Press<DCManager>("GoScreen", 1);
        Tap("Rogue");
        Assert.Contains("NotGood", AudioController.Played);
        Assert.False(SelectedShown("Rogue"));
        Assert.Equal(0, Saved<int>("charSelected"));

        Tap("Warrior");
        Assert.DoesNotContain("NotGood", AudioController.Played);
        Assert.True(SelectedShown("Warrior"));
        Assert.Equal(0, Saved<int>("charSelected"));
        Host.NoErrors();
    }

    // ---- forge ----

    [Fact]
    public void ForgeCraftsAGemOnTheItemOnTheAnvilThenGivesItBack()
    {
        Boot(() =>
        {
            // One item on hand with durability 50, price 100 and two gem slots, 20 blood, and
            // player level 5.
            Main.PlayerLvl = 5;
            Main.TotalBlood = 20;
            Main.durability = new[] { 50, 0, 0, 0, 0, 0 };
            Main.nbrslots = new[] { 2, 0, 0, 0, 0, 0 };
            Main.myEquipPrice = new[] { 100, 0, 0, 0, 0, 0 };
        });
        Host.Press<DCManager>("GoScreen", 3);
        Assert.Equal("Drag your equipment on the anvil.", Host.Text("textInfo"));
        Assert.Equal("20", Host.Text("IngrediantsTXT0"));

        Drag("1", "FinalWeaponSlot");
        Assert.Equal("50", Host.Text("DurInForge"));
        Assert.Equal("Choose a gem for this slot.", Host.Text("textInfo"));
        // With PlayerLvl 5, Gem5 is offered and Gem6 is not.
        Assert.True(Host.Shown("Gem5"));
        Assert.False(Host.Shown("Gem6"));

        // Gem 1 is Reinforce, whose recipe asks 5 of the first ingredient.
        Host.Press<UIForge>("ChooseGem", 1);
        Assert.Equal("Reinforce", Host.Text("FormulaName"));
        Assert.Equal("5", Host.Text("FormulaTXT1"));
        Assert.Equal("Hit the anvil to craft the gem.", Host.Text("textInfo"));

        // Every hit takes the recipe (5 blood) and adds 20 % or, on a lucky hit, 40 %.
        int hits = 0, last = 0;
        // Six hits bound the loop. Lucky, lucky, plain gives 40, 80, then 100 (80 + 40 capped by
        // Min), taking three hits and leaving 20 - 15 = 5 blood.
        while (last < 100 && hits < 6)
        {
            Hit();
            hits++;
            int now = Saved2D("slotPurcent")[0, 0];
            Assert.Equal(Math.Min(100, last + (AudioController.Played.Contains("Lucky") ? 40 : 20)), now);
            Assert.Equal("" + (20 - 5 * hits), Host.Text("IngrediantsTXT0"));
            last = now;
        }
        Assert.Equal("Crafted Gem : Reinforce", Host.Text("textInfo"));
        Assert.Equal(100, last);
        // Reinforce raised durability from 50 to 55 and the price from 100 to 110.
        Assert.Equal("55", Host.Text("DurInForge"));
        Assert.Equal("Reinforced " + Main.swordTXT[0] + " Sword", Host.Text("equipNameTXT"));
        Assert.Equal(20 - 5 * hits, Saved<int>("TotalBlood"));
        Assert.Equal(1, Saved2D("slot")[0, 0]);
        Assert.Equal(100, Saved2D("slotPurcent")[0, 0]);
        Assert.Equal(55, Saved<int[]>("durability")[0]);
        Assert.Equal(110, Saved<int[]>("myEquipPrice")[0]);

        // Moving the item to WeaponSlot1 takes it off the anvil, hides the forge info and shows
        // its new durability on its card.
        Drag("1", "WeaponSlot1");
        Assert.False(Host.Shown("InfoInForge"));
        Assert.Equal("55", Host.Text("InfoDurability1"));
        Host.Press<UIForge>("Back");
        Assert.Equal(gameState.MainMenu, Host.Game.myState);
        Assert.True(Host.Shown("HUD"));
        Host.NoErrors();
    }

    [Fact]
    public void ForgeRefusesEachHitItsCodeTurnsDown()
    {
        Boot(() =>
        {
            // The sword has its first slot already crafted with gem 1. The shield, type 3, has no
            // slots. The 3 mercury is short of the 5 that Detect monsters takes.
            Main.PlayerLvl = 5;
            Main.TotalBlood = 20;
            Main.TotalMercury = 3;
            Main.myEquipType = new[] { 1, 3, 0, 0, 0, 0 };
            Main.durability = new[] { 55, 8, 0, 0, 0, 0 };
            Main.nbrslots = new[] { 2, 0, 0, 0, 0, 0 };
            Main.slot[0, 0] = 1;
            Main.slotPurcent[0, 0] = 100;
        });
        Host.Press<DCManager>("GoScreen", 3);
        // With nothing on the anvil, the hit is refused before anything else.
        Hit();
        Assert.Equal("Weapon or Shield missing.", Host.Text("textError"));
        Assert.Contains("NotGood", AudioController.Played);

        Drag("1", "FinalWeaponSlot");
        Assert.Equal("Crafted Gem : Reinforce", Host.Text("textInfo"));
        // The crafted slot refuses the hit without spending: blood stays 20.
        Hit();
        Assert.Equal("Slot already crafted", Host.Text("textError"));
        Assert.Equal("20", Host.Text("IngrediantsTXT0"));

        // MiniSlot2 picks the sword's empty second slot, which first needs a gem.
        PressOn("MiniSlot2", "SetActive");
        Assert.Equal("Choose a gem for this slot.", Host.Text("textInfo"));
        Hit();
        Assert.Equal("Pick a gem first.", Host.Text("textError"));

        // Detect monsters takes 5 mercury; there are 3.
        Host.Press<UIForge>("ChooseGem", 2);
        Hit();
        Assert.Equal("Not Enough Ingredients", Host.Text("textError"));
        Assert.Contains("NotGood", AudioController.Played);
        // The refused hit spent nothing and left the gem at 0%.
        Assert.Equal("3", Host.Text("IngrediantsTXT1"));
        Assert.Equal("0%", Host.Text("txtPurcent"));

        // The shield takes the anvil; the sword goes home and its unforged gem is dropped.
        Drag("2", "FinalWeaponSlot");
        Assert.Equal("No slot available on this item.", Host.Text("textError"));
        // InfoWeapon1 is back: the sword returned to the inventory.
        Assert.True(Host.Shown("InfoWeapon1"));
        Hit();
        Assert.Equal("No slot available on this item.", Host.Text("textError"));
        Assert.Contains("NotGood", AudioController.Played);

        // Neither the mercury in the save nor the sword's second slot kept any trace of the
        // refused crafting.
        Assert.Equal(3, Saved<int>("TotalMercury"));
        Assert.Equal(0, Main.slot[0, 1]);
        Host.NoErrors();
    }

    // ---- upgrade purchase ----

    [Fact]
    public void UnpaidUpgradePurchaseFailsAndUnlocksNothing()
    {
        // Unlike the paid test, approveNext is not set before buying. The purchase fails, the menu
        // returns, and UpgradedGame stays false in memory and in the save.
        Boot();
        Host.Press<DCManager>("GoScreen", 3);
        Host.Press<UIForge>("GoUpgrade");
        Assert.Equal(gameState.Upgrade, Host.Game.myState);
        Host.Press<UIUpgrade>("GoBuy");
        Assert.Equal(gameState.MainMenu, Host.Game.myState);
        Assert.Equal("Purchase", Host.Text("t_info1"));
        Assert.StartsWith("Purchase Failure. Reason: ", Host.Text("t_info2"));
        Assert.False(Main.UpgradedGame);
        Assert.False(Saved<bool>("UpgradedGame"));
        Host.Press<MyIAPManager>("CloseScroll");
        Assert.False(Host.Shown("PurchaseDialog"));
        Host.NoErrors();
    }

    [Fact]
    public void PaidUpgradePurchaseUnlocksTheUpgradedPartsForGood()
    {
        Boot();
        Host.Press<DCManager>("GoScreen", 3);
        Host.Press<UIForge>("GoUpgrade");
        // Set just before GoBuy, so this purchase is the one approved.
        UnityPurchasing.approveNext = true;
        Host.Press<UIUpgrade>("GoBuy");
        Assert.Equal("Process Purchase: PASS. Your game is now upgraded!", Host.Text("t_info2"));
        Assert.True(Saved<bool>("UpgradedGame"));

        // The purchase stays in force after a restart.
        Host.Boot(restart: true);
        // The restart keeps the save folder while Main is reset, so the upgrade here comes back
        // from the save.
        Assert.True(Main.UpgradedGame);
        Host.Press<DCManager>("GoScreen", 1);
        Assert.False(Host.Shown("charNoPlay"));
        // Upgraded, Rogue is playable: no NotGood, and the save holds charSelected 1.
        Tap("Rogue");
        Assert.DoesNotContain("NotGood", AudioController.Played);
        Assert.True(SelectedShown("Rogue"));
        Assert.Equal(1, Saved<int>("charSelected"));
        Host.Press<DCManager>("Back");
        Host.Press<DCManager>("GoScreen", 2);
        // Once upgraded, the shop shows SwitchButton and hides the Upgrade offer.
        Assert.True(Host.Shown("SwitchButton"));
        Assert.False(Host.Shown("Upgrade"));
        Host.NoErrors();
    }

    [Fact]
    public void RestorePurchasesAnswersAsOnADesktop()
    {
        // The stub platform stays LinuxPlayer, so restoring is refused and nothing is unlocked.
        Boot();
        Host.Press<DCManager>("GoScreen", 4);
        Host.Press<UISetting>("GoRestorePurchase");
        Assert.Equal(gameState.MainMenu, Host.Game.myState);
        Assert.Equal("Restore Purchase", Host.Text("t_info1"));
        Assert.Equal("Not supported on this platform. Current = ", Host.Text("t_info2"));
        Assert.False(Main.UpgradedGame);
        Host.NoErrors();
    }

    // ---- settings, codex, credits ----

    [Fact]
    public void SettingsSaveLanguageAndVolumesAndBackAppliesThem()
    {
        Boot();
        Host.Press<DCManager>("GoScreen", 4);
        Assert.Equal("LANGUAGE", Host.Text("title"));
        // Language 2 switches the texts to French, as LANGUE and Jouer show.
        Host.Press<UISetting>("SelectLanguage", 2);
        Assert.Equal("LANGUE", Host.Text("title"));
        // The sliders are set directly; the stub slider keeps each value within 0 to 1.
        Active("myMusic").GetComponent<Slider>().value = 0.555f;
        Active("mySound").GetComponent<Slider>().value = 0.3f;
        Host.Press<UISetting>("Back");
        Assert.Equal(gameState.MainMenu, Host.Game.myState);
        Assert.Equal("Jouer", Host.Text("t_dungeon"));
        // The music's 0.555 is stored as 55 and applied as 0.55 (within three decimals), while 0.3
        // gives 30 and 0.3.
        Assert.Equal(0.55f, AudioController.CategoryVolume["Music"], 3);
        Assert.Equal(0.3f, AudioController.CategoryVolume["SFX"], 3);
        Assert.Equal(55, Saved<int>("VolumeMusic"));
        Assert.Equal(30, Saved<int>("VolumeSound"));
        Assert.Equal(2, Saved<int>("Language"));
        Host.NoErrors();
    }

    [Fact]
    public void CodexPagesWrapBothWaysAndCreditsGoBack()
    {
        // Two kills of monster kind 0 show Blasons0 in the codex, while no kills of kind 1 leave
        // Blasons1 hidden.
        Boot(() => Main.statKillMob = new[] { 2, 0, 0, 0, 0 });
        Host.Press<DCManager>("GoScreen", 4);
        Host.Press<UISetting>("Infos");
        Assert.False(Host.Shown("UISetting"));
        Assert.Equal(Main.codexTXT[0], Host.Text("codex0"));
        // Back from page 1 wraps to page 5. Two steps forward then pass page 1 and land on page 2.
        Host.Press<UIInfos>("previous");
        Assert.True(Host.Shown("InfosPanel5"));
        Assert.False(Host.Shown("InfosPanel1"));
        Host.Press<UIInfos>("next");
        Host.Press<UIInfos>("next");
        Assert.True(Host.Shown("InfosPanel2"));
        Assert.False(Host.Shown("InfosPanel1"));
        Assert.True(Host.Shown("Blasons0"));
        Assert.False(Host.Shown("Blasons1"));
        // The codex and credits back buttons sit outside UISetting's object, so they are pressed
        // through PressHosted.
        PressHosted<UISetting>("BackInfos");
        Assert.False(Host.Shown("Infos"));
        Assert.True(Host.Shown("HUD"));

        Host.Press<DCManager>("GoScreen", 4);
        Host.Press<UISetting>("CreditsShow");
        Assert.True(Host.Shown("Credits"));
        Assert.False(Host.Shown("UISetting"));
        PressHosted<UISetting>("BackCredits");
        Assert.False(Host.Shown("Credits"));
        Assert.Equal(gameState.MainMenu, Host.Game.myState);
        Assert.True(Host.Shown("HUD"));
        Host.NoErrors();
    }
}
