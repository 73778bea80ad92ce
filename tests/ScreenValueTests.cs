/*
 * Each test boots the game host, sometimes with an action that presets saved `Main` fields. It
 * then drives the game through button presses and engine time, and checks both the model values
 * and the text shown on screen. The stored life time is a bare time of day, so the life test
 * relies on comparing it with the current clock.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ScreenValueTests
{
    [Fact]
    public void LivesOwedWhileClosedAreCreditedOnce()
    {
        // A long time string carries no date, so a time 20 minutes earlier reads as an earlier
        // time on the same day.
        string stamp = DateTime.Now.AddMinutes(-20).ToLongTimeString();
        Host.Boot(() => { Main.Life = 3; Main.lastLostLife = stamp; });
        // Two seconds of engine time let the owed life be credited and the timer text refresh.
        EngineLoop.Run(2f);
        Assert.Equal(4, Main.Life);
        Assert.Equal("4", Host.Text("t_Life"));
        // Only countdowns from 09:00 to 10:59 match, so the credit must have restarted the timer
        // within that range.
        Assert.Matches(new Regex("^(09|10):[0-5][0-9]$"), Host.Text("t_LifeTimer"));

        // A stamp later in the day than now was left the evening before: the night refills them.
        Host.Boot(() => { Main.Life = 2; Main.lastLostLife = DateTime.Now.AddHours(1).ToLongTimeString(); });
        // No engine time runs here, so the refill to 5 must already have happened during boot.
        Assert.Equal(5, Main.Life);
        Assert.Equal("5", Host.Text("t_Life"));
    }

    [Fact]
    public void CodexOpensWithEveryPage()
    {
        Host.Boot();
        Host.Press<DCManager>("GoScreen", 4);
        Host.Press<UISetting>("Infos");
        // The codex text at index 20 must appear on some text component of a live object, so the
        // codex reaches that page.
        Assert.Contains(EngineLoop.AllObjects, g => g.GetComponents<TMPro.TMP_Text>().Any(t => t.text == Main.codexTXT[20]));
        Host.NoErrors();
    }

    [Fact]
    public void PauseAndScoreValueMithrilAlike()
    {
        Host.Boot(() => Main.tutorial = false);
        Host.Press<DCManager>("Play");
        // Setting 2 mithril must show as 10 on the pause screen, in the saved total and on score
        // multiplier row 4.
        Host.Game.player.d_Mithril = 2;
        Host.Press<DCManager>("Pause");
        Assert.Equal("10", Host.Game.uiGame.t_Cash.text);
        Host.Press<DCManager>("QuitRun");
        EngineLoop.Run(5f);
        Assert.Equal(10, Main.TotalCash);
        Assert.StartsWith("= 10 ", Host.Game.uiScore.MultiplicatorsTXT[4].text);
        Host.NoErrors();
    }

    [Fact]
    public void UnfinishedDetectGemAddsNoWordToTheShopName()
    {
        Host.Boot(() =>
        {
            // Equipment 1 gets type 1, level 1 and one slot holding value 2, which the shop text
            // must not turn into `equipTXT[5]`.
            Main.myEquipType[1] = 1;
            Main.level[1] = 1;
            Main.nbrslots[1] = 1;
            Main.slot[1, 0] = 2;
        });
        Host.Press<DCManager>("GoScreen", 2);
        Host.Press<UIShop>("ChooseSellItem", 2);
        Assert.DoesNotContain(Main.equipTXT[5], Host.Text("equipInfoText"));
        Assert.Contains(Main.swordTXT[0], Host.Text("equipInfoText"));
    }
}
