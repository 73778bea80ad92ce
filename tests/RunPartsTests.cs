/*
 * Plays longer, seeded runs through Host and checks later behaviour: descending past 30 m, gem
 * powers firing, lightning on the bottom row, the tutorial panels and the extra-life ad. NormalRun
 * boots with the tutorial off and weapon durability set to 999, then presses Play. DigStep acts as
 * a simple player that uses PathFinder on Main.myWorld so it only taps targets the hero can reach.
 * Tests call DigStep in capped loops and then inspect depth, grid rows, sounds or counts of Empty
 * cells taken from Empties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DC;
using UnityEngine;
using Xunit;

public class RunPartsTests
{
    static void NormalRun(Action prepare, int seed)
    {
        // prepare runs inside Boot after the fixed settings, so it can override them, and the seed
        // fixes which tiles are drawn.
        Host.Boot(() => { Main.tutorial = false; Main.durability[0] = 999; prepare?.Invoke(); }, seed);
        Host.Press<DCManager>("Play");
    }

    static bool Reachable(Player p, int x, int y)
    {
        return PathFinder.FindPath(Main.myWorld, new Point3D(p.playerPosX, p.playerPosY, 0), new Point3D(x, y, 0)) != null;
    }

    // One player's move: walk to the deepest uncovered empty cell below the hero that can be
    // reached, else strike the deepest uncovered tile that can be broken and reached.
    static void DigStep()
    {
        Player p = Host.Game.player;
        // First pass: rows from 24 up to just below the hero, left to right, so the deepest
        // reachable uncovered empty cell is picked and tapped.
        for (int y = 24; y > p.playerPosY; y--)
            for (int x = 1; x <= 7; x++)
                if (!Host.TileAt(x, y).covered && Host.TileAt(x, y).myType == typeTile.Empty && Reachable(p, x, y))
                {
                    Host.Tap(x, y);
                    return;
                }
        // Reached only when no such empty cell exists. It scans every row, including rows above
        // the hero, and skips Empty and Hard tiles. If nothing qualifies, the step taps nothing.
        for (int y = 24; y >= 1; y--)
            for (int x = 1; x <= 7; x++)
            {
                Tile t = Host.TileAt(x, y);
                if (!t.covered && t.myType != typeTile.Empty && t.myType != typeTile.Hard && Reachable(p, x, y))
                {
                    Host.Tap(x, y);
                    return;
                }
            }
    }

    [Fact]
    public void DiggingPast30MetresMovesTheGridUpAndShowsLevel2()
    {
        NormalRun(null, 2);
        // Up to 600 moves, stopping as soon as depth reaches 31.
        for (int i = 0; i < 600 && Main.Depth < 31; i++)
            DigStep();

        Assert.True(Main.Depth >= 31);
        Assert.True(Main.BaseDepth > 0);
        Assert.Equal("2", Host.Game.uiGame.t_NumlittleLvl.text);
        // After the shift the hero is back within rows 1..8, and every tile's locY again equals
        // its row index.
        Assert.InRange(Host.Game.player.playerPosY, 1, 8);
        for (int x = 1; x <= 7; x++)
            for (int y = 1; y <= 24; y++)
                Assert.Equal(y, Host.TileAt(x, y).locY);
        // Some object in the scene carries a "30 m" text marker.
        Assert.Contains(EngineLoop.AllObjects, g => g.GetComponents<TMPro.TextMeshPro>().Any(t => t.text == "30 m"));

        int depth = Main.Depth;
        // Up to 40 more moves must raise depth again, so digging still works after the shift.
        for (int i = 0; i < 40 && Main.Depth == depth; i++)
            DigStep();
        Assert.True(Main.Depth > depth);
        Host.NoErrors();
    }

    [Fact]
    public void FinishedGemsFireAPowerAndShakeTheCamera()
    {
        NormalRun(() =>
        {
            // Equipment slot 0 gets three gems (14, 12, 13), each at 100 percent. The asserts
            // below expect these to give blast 10, ice 20 and light 30.
            Main.nbrslots[0] = 3;
            Main.slot[0, 0] = 14;
            Main.slot[0, 1] = 12;
            Main.slot[0, 2] = 13;
            Main.slotPurcent[0, 0] = Main.slotPurcent[0, 1] = Main.slotPurcent[0, 2] = 100;
        }, 4);
        Assert.Equal(10, Host.Game.powerBlast);
        Assert.Equal(20, Host.Game.powerIce);
        Assert.Equal(30, Host.Game.powerLight);

        for (int i = 0; i < 40; i++)
        {
            // Cleared on each move so that only sounds played during this step are counted.
            AudioController.Played.Clear();
            int empty = Empties();
            DigStep();
            if (AudioController.Played.Intersect(new[] { "Boom", "Ice", "Volt" }).Any())
            {
                // A fired power must leave at least two more Empty cells than there were before
                // this step.
                Assert.True(Empties() - empty >= 2);
                Assert.False(Main.Explode);
                Host.NoErrors();
                return;
            }
        }
        // Forty moves without a Boom, Ice or Volt sound fail the test.
        Assert.Fail("no power fired");
    }

    [Fact]
    public void BottomRowTilesTakeLightningAndFallNoFurther()
    {
        // Seed 61 draws a crate, ore, a monster and a light bomb in the bottom row.
        NormalRun(null, 61);
        // Only lightning is charged, so any power effect comes from it.
        Host.Game.powerBlast = Host.Game.powerIce = 0;
        Host.Game.powerLight = 100;
        // weapon holds TempWeapon before the strikes, and hits counts each tile that is sent
        // GotHit.
        int weapon = Main.TempWeapon, hits = 0;
        List<Tile> struck = new List<Tile>();
        for (int x = 1; x <= 7; x++)
        {
            Tile t = Host.TileAt(x, 24);
            if (t.myType == typeTile.Empty || t.myType == typeTile.Hard)
                continue;
            struck.Add(t);
            if (t.myType == typeTile.Mob)
                t.GetComponent<Mob>().TestFalling();
            // Items are set off with GoExplode instead of GotHit, so they are not counted in hits.
            if (t.myType == typeTile.Item)
            {
                t.GetComponent<Pickup>().TestFalling();
                t.SendMessage("GoExplode");
            }
            else
            {
                t.SendMessage("GotHit");
                hits++;
            }
        }
        EngineLoop.Run(1f);
        Host.NoErrors();
        // Each GotHit costs one weapon point, and the item explosions cost none.
        Assert.Equal(weapon - hits, Main.TempWeapon);
        // Unity's overloaded == treats destroyed objects as null, so this checks that every struck
        // tile has been destroyed within one second.
        Assert.All(struck, t => Assert.True(t == null));
    }

    static int Empties()
    {
        // Counts Empty tiles in the playable area, columns 1..7 and rows 1..24.
        int n = 0;
        for (int x = 1; x <= 7; x++)
            for (int y = 1; y <= 24; y++)
                if (Host.TileAt(x, y).myType == typeTile.Empty) n++;
        return n;
    }

    [Fact]
    public void TutorialShowsItsPanelsAndTheBrokenSword()
    {
        // Boot with no setup keeps the tutorial on, which is why the panels appear.
        Host.Boot();
        Host.Press<DCManager>("Play");
        Host.Tap(3, 1);
        Assert.Equal(Main.tutorialTXT[0], Host.Text("Explain1"));
        // While the first panel is open, tapping (2,1) leaves that tile an Item.
        Host.Tap(2, 1);
        Assert.Equal(typeTile.Item, Host.TileAt(2, 1).myType);

        Host.Press<DCManager>("CloseTutorial");
        Host.Tap(2, 1);
        Assert.Equal(Main.tutorialTXT[1], Host.Text("Explain1"));
        Host.Press<DCManager>("CloseTutorial");

        // Quitting shows tutorial text 11, and closing that panel returns to the main menu with
        // the tutorial flag saved as false.
        Host.Press<DCManager>("QuitRun");
        Assert.Equal(Main.tutorialTXT[11], Host.Text("Explain1"));
        Host.Press<DCManager>("CloseTutorial");
        Assert.Equal(gameState.MainMenu, Host.Game.myState);
        Assert.False(ES2.Load<bool>("savespot.txt?savelocation=playerprefs&tag=tutorial"));
        Host.NoErrors();
    }

    [Fact]
    public void WatchedAdGivesALife()
    {
        Host.Boot(() => Main.Life = 0);
        Host.Press<DCManager>("Play");
        // From the no-lives splash, accepting the ad sets Life to 1, saves it, hides the splash
        // and updates the life text.
        Host.Press<DCManager>("ExtraLifeYes");
        Assert.Equal(1, Main.Life);
        Assert.Equal(1, ES2.Load<int>("savespot.txt?savelocation=playerprefs&tag=Life"));
        Assert.False(Host.Game.uiMain.TimeSplash.activeSelf);
        Assert.Equal("1", Host.Text("t_Life"));
    }
}
