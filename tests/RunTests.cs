/*
 * Plays run scenarios through Host and checks game state, saved values and UI text after each
 * step. NormalRun boots with the tutorial off, an optional prepare action and seed 1 by default,
 * then presses Play. Tests that need the tutorial layout call Host.Boot directly instead. The
 * scenarios cover a full run from digging to the score screen and back, covered tiles, shield and
 * weapon wear against a monster, mace against sword, life stamps at the cap, and starting with no
 * lives.
 */
using System;
using System.Linq;
using DC;
using UnityEngine;
using Xunit;

public class RunTests
{
    static void NormalRun(Action prepare = null, int seed = 1)
    {
        // prepare runs after the tutorial is switched off, so it can change any setting.
        Host.Boot(() => { Main.tutorial = false; prepare?.Invoke(); }, seed);
        Host.Press<DCManager>("Play");
    }

    [Fact]
    public void RunDigsCollectsOreEndsAndBanksTheScore()
    {
        // Seed 1 draws row 2 as wood, copper, iron, wood, empty, wood, iron.
        NormalRun(() => Main.durability[0] = 3);
        // Play takes one life, leaving 4, which is also saved under the Life tag.
        Assert.Equal(4, Main.Life);
        Assert.Equal(4, ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=Life"));
        Assert.Equal(gameState.Game, Host.Game.myState);
        Assert.Equal(typeTile.Empty, Host.TileAt(4, 1).myType);
        // Row 2 starts uncovered and row 3 covered.
        Assert.False(Host.TileAt(3, 2).covered);
        Assert.True(Host.TileAt(3, 3).covered);

        // The crate's debris flies out.
        Host.Game.o_GameTiles[2, 1].SendMessage("OnMouseDown");
        bool flung = false;
        for (int i = 0; i < 30; i++)
        {
            EngineLoop.Run(1f / 30);
            foreach (Debris d in EngineLoop.AllObjects.Select(g => g.GetComponent<Debris>()).Where(d => d))
            {
                Vector2 v = d.GetComponent<Rigidbody2D>().velocity;
                // Compares squared speed with 500 squared to avoid a square root; one piece
                // reaching that speed is enough.
                flung |= v.x * v.x + v.y * v.y >= 500f * 500f;
            }
        }
        Assert.True(flung);
        Assert.Equal(typeTile.Empty, Host.TileAt(3, 2).myType);
        Assert.Equal("2", Host.Game.uiGame.t_Weapon.text);
        // Tapping the now-empty cell picks up the iron and moves the hero onto (3,2).
        Host.Tap(3, 2);
        Assert.Equal(1, Host.Game.player.d_Iron);
        Assert.Equal(3, Host.Game.player.playerPosX);
        Assert.Equal(2, Host.Game.player.playerPosY);

        // These two taps use up the remaining weapon and end the run.
        Host.Tap(4, 2);
        Host.Tap(2, 2);
        Assert.True(Main.GameOver);
        // Three seconds later the score screen shows the iron, and the single cash point is banked
        // and saved.
        UnityEngine.EngineLoop.Run(3f);
        Assert.Equal(gameState.Score, Host.Game.myState);
        Assert.Equal("x1", Host.Game.uiScore.t_Iron.text);
        Assert.Equal(1, Main.TotalCash);
        Assert.Equal(1, ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=TotalCash"));

        Host.Press<DCManager>("ReturnMain");
        Assert.Equal(gameState.MainMenu, Host.Game.myState);
        // Back on the menu, the player's parent object is inactive.
        Assert.False(Host.Game.player.transform.parent.gameObject.activeSelf);
        Assert.Equal("1", Host.Text("t_Gold"));
        Host.NoErrors();
    }

    [Fact]
    public void CoveredTileIgnoresTaps()
    {
        NormalRun();
        // A tap on a covered mineral changes nothing: the type stays, the weapon stays at 20 and
        // no move order is queued.
        Host.Tap(2, 3);
        Assert.True(Host.TileAt(2, 3).covered);
        Assert.Equal(typeTile.Mineral, Host.TileAt(2, 3).myType);
        Assert.Equal(20, Main.TempWeapon);
        Assert.Empty(Host.Game.player.moveOrderX);
    }

    [Fact]
    public void MonsterHitsTheShieldBeforeTheWeaponAndLeavesItsIngredient()
    {
        // Tutorial layout: a monster at (7,3) below the copper at (7,2); a shield of 1 charge.
        Host.Boot(() =>
        {
            // Equipment slot 1 gets type 3 with one charge and is equipped, which gives TempShield
            // 1.
            Main.myEquipType[1] = 3;
            Main.durability[1] = 1;
            Main.equiped[1] = true;
        });
        Host.Press<DCManager>("Play");
        Assert.Equal(1, Main.TempShield);
        Host.Tap(7, 2);
        Host.Tap(7, 2);
        Host.Tap(7, 2);
        Assert.Equal(typeTile.Mob, Host.TileAt(7, 3).myType);
        Assert.Equal(18, Main.TempWeapon);

        // The monster's first hit is taken by the shield: the charge drops to 0, the shield is
        // hidden and the weapon stays at 18.
        Host.Tap(7, 3);
        Assert.Equal(0, Main.TempShield);
        Assert.False(Host.Game.player.myShield.activeSelf);
        // Its copy is flung at a random turn, its velocity turned with it.
        Vector2 flung = Host.Game.shieldEject.GetComponent<Rigidbody2D>().velocity;
        // Within a 1 degree tolerance, the ejected copy is not at 180 degrees. Its speed lies
        // between 500 and 510, and it is not flung straight down at -500.
        Assert.NotEqual(180f, Host.Game.shieldEject.transform.localEulerAngles.z, 1);
        Assert.InRange(flung.x * flung.x + flung.y * flung.y, 500f * 500f, 510f * 510f);
        Assert.NotEqual(-500f, flung.y);
        Assert.Equal(18, Main.TempWeapon);

        // The next tap costs two weapon points and empties (7,3), and the tap after that collects
        // one blood.
        Host.Tap(7, 3);
        Assert.Equal(16, Main.TempWeapon);
        Assert.Equal(typeTile.Empty, Host.TileAt(7, 3).myType);
        Host.Tap(7, 3);
        Assert.Equal(1, Host.Game.player.d_Blood);
        Host.NoErrors();
    }

    [Fact]
    public void MaceBreaksOreTwiceAsFastAsTheSword()
    {
        // Copper at (7,2) in the tutorial layout: 4 life, 2 per sword hit, 4 per mace hit.
        Host.Boot();
        Host.Press<DCManager>("Play");
        Host.Tap(7, 2);
        Assert.Equal(typeTile.Mineral, Host.TileAt(7, 2).myType);

        // Booting again resets state; equipment type 2 in slot 0 sets maceEquiped, and a single
        // tap breaks the same copper.
        Host.Boot(() => Main.myEquipType[0] = 2);
        Host.Press<DCManager>("Play");
        Assert.True(Main.maceEquiped);
        Host.Tap(7, 2);
        Assert.Equal(typeTile.Empty, Host.TileAt(7, 2).myType);
    }

    [Fact]
    public void LivesAtTheCapStampTheTimeAndBelowItKeepTheStamp()
    {
        // At the life cap, Play sets newTimer to 900 and restamps lastLostLife with the current
        // time, within 5 seconds.
        Host.Boot(() => Main.lastLostLife = "01:00:00");
        Host.Press<DCManager>("Play");
        Assert.Equal(4, Main.Life);
        Assert.Equal(900, Main.newTimer);
        Assert.True(Math.Abs((DateTime.Now - DateTime.Parse(Main.lastLostLife)).TotalSeconds) < 5);

        // Below the cap, the life still drops (3 to 2), but the older stamp is kept as it was.
        string stamp = DateTime.Now.AddMinutes(-5).ToLongTimeString();
        Host.Boot(() => { Main.Life = 3; Main.lastLostLife = stamp; });
        Host.Press<DCManager>("Play");
        Assert.Equal(2, Main.Life);
        Assert.Equal(stamp, Main.lastLostLife);
    }

    [Fact]
    public void NoLivesNoRun()
    {
        // With no lives, Play stays on the main menu and shows the time splash.
        Host.Boot(() => Main.Life = 0);
        Host.Press<DCManager>("Play");
        Assert.Equal(gameState.MainMenu, Host.Game.myState);
        Assert.Equal(0, Main.Life);
        Assert.True(Host.Game.uiMain.TimeSplash.activeSelf);
    }
}
