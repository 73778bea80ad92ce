/*
 * Round-trips player progress through Save.PlayerPrefs and Load.PlayerPrefs in a fresh temporary
 * folder named by GAME_SAVE_DIR. It checks that saved fields come back after being overwritten,
 * and that loading from an empty folder changes nothing. The assembly attribute turns off parallel
 * test runs, since every test shares static Main fields and the process environment variable.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void SavedProgressComesBackAfterReload()
    {
        // Each test gets a new temporary folder, so no save written by another test is read.
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Directory.CreateTempSubdirectory().FullName);
        Main.TotalCash = 345;
        Main.Life = 2;
        Main.equiped = new bool[] { false, true, false, false, false, false };
        Main.slot = new int[6, 3];
        Main.slot[1, 2] = 7;
        Main.slotPurcent = new int[6, 3];
        Main.slotPurcent[1, 2] = 100;
        Main.lastRestockShop = "10:11:12";
        Save.PlayerPrefs();

        // Every saved field is overwritten with other values, so the asserts can only pass if Load
        // restores them.
        Main.TotalCash = 0;
        Main.Life = 5;
        Main.equiped = new bool[6];
        Main.slot = new int[6, 3];
        Main.slotPurcent = new int[6, 3];
        Main.lastRestockShop = null;
        Load.PlayerPrefs();

        Assert.Equal(345, Main.TotalCash);
        Assert.Equal(2, Main.Life);
        Assert.True(Main.equiped[1]);
        Assert.False(Main.equiped[0]);
        Assert.Equal(7, Main.slot[1, 2]);
        Assert.Equal(100, Main.slotPurcent[1, 2]);
        Assert.Equal("10:11:12", Main.lastRestockShop);
    }

    [Fact]
    public void EmptySaveFolderLeavesTheDefaults()
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Directory.CreateTempSubdirectory().FullName);
        Main.TotalCash = 17;
        Main.tutorial = true;
        // With nothing saved, Load leaves the values set just before it.
        Load.PlayerPrefs();
        Assert.Equal(17, Main.TotalCash);
        Assert.True(Main.tutorial);
    }
}
