/*
 * These tests check the values on the main menu after a first boot, and that cash and language
 * survive a restart. They also check that the building buttons appear only when the saved
 * first-time flags are set. A restart boot reads stored values, which is why the cash test saves
 * before restarting.
 */
using System.Linq;
using DC;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMainPageAndARestartTheSavedValues()
    {
        Host.Boot();
        Assert.Equal(gameState.MainMenu, Host.Game.myState);
        Assert.Equal("Play", Host.Text("t_dungeon"));
        Assert.Equal("0", Host.Text("t_Gold"));
        Assert.Equal("5", Host.Text("t_Life"));
        Assert.Equal("20", Host.Text("t_Weapon"));

        // The first boot showed 0, so seeing 77 after the restart proves the value came from the
        // save.
        Main.TotalCash = 77;
        Save.PlayerPrefs();
        Host.Boot(restart: true);
        Assert.Equal("77", Host.Text("t_Gold"));
        Host.NoErrors();
    }

    // Home, Shop and Forge are buttons on the buildings, shown once their first-time flag is saved.
    [Fact]
    public void MainPageBuildingsAnswerOnlyOnceShown()
    {
        Host.Boot();
        // With no flags set, only the button for screen 4 is active.
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(1, 4).Select(ButtonShown));
        // The chained assignment sets all three first-time flags to true.
        Host.Boot(() => Main.FirstTry = Main.FirstBuy = Main.FirstIngrediant = true);
        Assert.Equal(new[] { true, true, true, true }, Enumerable.Range(1, 4).Select(ButtonShown));
        Host.NoErrors();
    }

    static bool ButtonShown(int screen)
    {
        // Button hosts are looked up by a key such as "DCManager.GoScreen 3". Any one active host
        // counts as shown.
        return Scenes.ButtonHosts["DCManager.GoScreen " + screen].Any(h => h.activeInHierarchy);
    }

    [Fact]
    public void FrenchChosenInSettingsStaysAfterARestart()
    {
        Host.Boot();
        Host.Press<DCManager>("GoScreen", 4);
        // Language index 2 must switch the tutorial label to "Tutoriel".
        Host.Press<UISetting>("SelectLanguage", 2);
        Assert.Equal("Tutoriel", Host.Text("tutoTXT"));

        Host.Press<UISetting>("Back");
        Assert.Equal(gameState.MainMenu, Host.Game.myState);
        Assert.False(Host.Game.uiSetting.gameObject.activeSelf);
        Assert.Equal("Jouer", Host.Text("t_dungeon"));

        // No explicit save is made here, so the language choice must already be stored by the
        // settings screen.
        Host.Boot(restart: true);
        Assert.Equal("Jouer", Host.Text("t_dungeon"));
        Host.NoErrors();
    }
}
