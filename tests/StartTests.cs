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

        Main.TotalCash = 77;
        Save.PlayerPrefs();
        Host.Boot(restart: true);
        Assert.Equal("77", Host.Text("t_Gold"));
        Host.NoErrors();
    }

    [Fact]
    public void FrenchChosenInSettingsStaysAfterARestart()
    {
        Host.Boot();
        Host.Press<DCManager>("GoScreen", 4);
        Host.Press<UISetting>("SelectLanguage", 2);
        Assert.Equal("Tutoriel", Host.Text("tutoTXT"));

        Host.Press<UISetting>("Back");
        Assert.Equal(gameState.MainMenu, Host.Game.myState);
        Assert.False(Host.Game.uiSetting.gameObject.activeSelf);
        Assert.Equal("Jouer", Host.Text("t_dungeon"));

        Host.Boot(restart: true);
        Assert.Equal("Jouer", Host.Text("t_dungeon"));
        Host.NoErrors();
    }
}
