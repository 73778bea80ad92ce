/*
 * Wood is a breakable board tile. A click sends the player toward it, and GotHit rolls a random
 * power that may also clear nearby cells. Every removal goes through Explode, which puts a fresh
 * empty tile in this tile's slot of the manager's o_GameTiles grid, updates the world map and
 * visibility, and destroys this object. locX and locY are one-based, while array indices are one
 * less, and the bounds checks fit a board of 7 columns by 24 rows. Nearby cells are cleared with
 * SendMessage("GoExplode"), which runs synchronously, so shared Main flags set before those calls
 * are in place while they run.
 */
using DC;
using DG.Tweening;
using UnityEngine;
public class Wood : Tile
{
    /// <summary>
    /// Player whose MoveTO is called on a click; it is also handed to the empty tile that replaces
    /// this one.
    /// </summary>
    public GameObject myPlayer;
    /// <summary>
    /// Owns the o_GameTiles grid and the cumulative power thresholds that GotHit reads.
    /// </summary>
    public DCManager myManager;

    void OnMouseDown()
    {
        // Clicks are ignored while the tile is covered or while Main.cantClick is set.
        if (!covered & Main.cantClick == false)
        {
            // The shake is tagged with the id "tile", so DOTween calls by that id can reach it.
            transform.DOPunchPosition(new Vector3(-0.1f, 0.1f, 0f), 0.5f, 10, 1, false).SetRelative().SetId("tile");
            myPlayer.GetComponent<Player>().MoveTO(locX, locY, myType, 1);
        }
    }
    /// <summary>
    /// Neighbours call this through SendMessage. It runs Explode without rolling a power, so a Wood
    /// neighbour does not spread the chain further.
    /// </summary>
    public void GoExplode()
    {
        Explode();
    }
    public void GotHit()
    {
        // r is 0 to 99, and the thresholds are cumulative and tested in order. With powerBlast 10,
        // powerIce 25 and powerLight 40, r 5 blasts, r 20 freezes, r 30 strikes lightning and r 70
        // is a plain break. A threshold that is not above the previous one gives its power no
        // chance.
        int r = Random.Range(0, 100);
        if (r < myManager.powerBlast)
        {
            GameObject blast = Instantiate(GameData.particuleFX[1], transform.position, transform.rotation) as GameObject;
            AudioController.Play("Boom");
            // Converts the one-based grid position to zero-based array indices.
            int x, y;
            x = locX - 1;
            y = locY - 1;
            // Main.Explode and ExplodeForce are set before any cell is cleared, so they are
            // already in place while Explode and every neighbour call run.
            Main.Explode = true;
            Main.ExplodeForce = 1;
            Explode();
            // The blast reaches two cells each way along the row and the column, plus the four
            // diagonals. Each guard keeps the index on the board: with locX 6 (x 5), x+2 would be
            // 7, past the last index 6, so it is skipped, while x+1 still runs.
            if (locX > 2)
            {
                myManager.o_GameTiles[(x - 2), y].SendMessage("GoExplode");
            }
            if (locX > 1)
            {
                myManager.o_GameTiles[(x - 1), y].SendMessage("GoExplode");
            }
            if (locX < 6)
            {
                myManager.o_GameTiles[(x + 2), y].SendMessage("GoExplode");
            }
            if (locX < 7)
            {
                myManager.o_GameTiles[(x + 1), y].SendMessage("GoExplode");
            }
            if (locY > 2)
            {
                myManager.o_GameTiles[(x), y - 2].SendMessage("GoExplode");
            }
            if (locY > 1)
            {
                myManager.o_GameTiles[(x), y - 1].SendMessage("GoExplode");
            }
            if (locY < 23)
            {
                myManager.o_GameTiles[(x), y + 2].SendMessage("GoExplode");
            }
            if (locY < 24)
            {
                myManager.o_GameTiles[(x), y + 1].SendMessage("GoExplode");
            }
            if (locY < 24 & locX > 1)
            {
                myManager.o_GameTiles[(x - 1), (y + 1)].SendMessage("GoExplode");
            }
            if (locY < 24 & locX < 7)
            {
                myManager.o_GameTiles[(x + 1), (y + 1)].SendMessage("GoExplode");
            }
            if (locY > 1 & locX > 1)
            {
                myManager.o_GameTiles[(x - 1), (y - 1)].SendMessage("GoExplode");
            }
            if (locY > 1 & locX < 7)
            {
                myManager.o_GameTiles[(x + 1), (y - 1)].SendMessage("GoExplode");
            }
            // Every branch uses up one charge of the temporary weapon, and at two or fewer left
            // the weapon glows.
            Main.TempWeapon--;
            if (Main.TempWeapon <= 2)
            {
                myManager.GlowMyWeapon();
            }

        }
        else if (r < myManager.powerIce)
        {
            GameObject frost = Instantiate(GameData.particuleFX[19], transform.position, transform.rotation) as GameObject;
            AudioController.Play("Ice");

            int x, y;
            x = locX - 1;
            y = locY - 1;
            Explode();
            // IceExplode is true only while the surrounding cells are cleared below and is reset
            // right after.
            Main.IceExplode = true;
            Main.Explode = true;
            Main.ExplodeForce = 2;
            // Ice hits all eight surrounding cells and places its own ice animation on each of
            // them.
            if (locX > 1)
            {
                GameObject ice = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[(x - 1), y].transform.position, transform.rotation) as GameObject;
                myManager.o_GameTiles[(x - 1), y].SendMessage("GoExplode");
            }
            if (locX < 7)
            {
                GameObject ice = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[(x + 1), y].transform.position, transform.rotation) as GameObject;
                myManager.o_GameTiles[(x + 1), y].SendMessage("GoExplode");
            }
            if (locY > 1)
            {
                GameObject ice = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[(x), y - 1].transform.position, transform.rotation) as GameObject;
                myManager.o_GameTiles[(x), y - 1].SendMessage("GoExplode");
            }
            if (locY < 24)
            {
                GameObject ice = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[(x), y + 1].transform.position, transform.rotation) as GameObject;
                myManager.o_GameTiles[(x), y + 1].SendMessage("GoExplode");
            }
            if (locY < 24 & locX > 1)
            {
                GameObject ice = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[(x - 1), (y + 1)].transform.position, transform.rotation) as GameObject;
                myManager.o_GameTiles[(x - 1), (y + 1)].SendMessage("GoExplode");
            }
            if (locY < 24 & locX < 7)
            {
                GameObject ice = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[(x + 1), (y + 1)].transform.position, transform.rotation) as GameObject;
                myManager.o_GameTiles[(x + 1), (y + 1)].SendMessage("GoExplode");
            }
            if (locY > 1 & locX > 1)
            {
                GameObject ice = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[(x - 1), (y - 1)].transform.position, transform.rotation) as GameObject;
                myManager.o_GameTiles[(x - 1), (y - 1)].SendMessage("GoExplode");
            }
            if (locY > 1 & locX < 7)
            {
                GameObject ice = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[(x + 1), (y - 1)].transform.position, transform.rotation) as GameObject;
                myManager.o_GameTiles[(x + 1), (y - 1)].SendMessage("GoExplode");
            }
            Main.IceExplode = false;
            Main.TempWeapon--;
            if (Main.TempWeapon <= 2)
            {
                myManager.GlowMyWeapon();
            }

        }
        else if (r < myManager.powerLight)
        {
            // Lightning clears this cell and up to three cells with increasing y index; the third
            // cell uses powerAnim[2].
            AudioController.Play("Volt");
            int x, y;
            x = locX - 1;
            y = locY - 1;
            // The bolt effect is lifted 154 units above the cell below this one; the last row has
            // none.
            if (locY < 24)
            {
                GameObject bolt = Instantiate(GameData.powerAnim[1], myManager.o_GameTiles[(x), y + 1].transform.position, transform.rotation) as GameObject;
                bolt.transform.localPosition = new Vector3(bolt.transform.position.x, (bolt.transform.position.y + 154), bolt.transform.position.z);
            }
            Main.Explode = true;
            Main.ExplodeForce = 1;
            Explode();
            if (locY < 24)
            {
                GameObject bolt = Instantiate(GameData.powerAnim[1], myManager.o_GameTiles[(x), y + 1].transform.position, transform.rotation) as GameObject;
                myManager.o_GameTiles[(x), y + 1].SendMessage("GoExplode");
            }
            if (locY < 23)
            {
                GameObject bolt = Instantiate(GameData.powerAnim[1], myManager.o_GameTiles[(x), y + 2].transform.position, transform.rotation) as GameObject;
                myManager.o_GameTiles[(x), y + 2].SendMessage("GoExplode");
            }
            if (locY < 22)
            {
                GameObject bolt = Instantiate(GameData.powerAnim[2], myManager.o_GameTiles[(x), y + 3].transform.position, transform.rotation) as GameObject;
                myManager.o_GameTiles[(x), y + 3].SendMessage("GoExplode");
            }
            Main.TempWeapon--;
            if (Main.TempWeapon <= 2)
            {
                myManager.GlowMyWeapon();
            }
        }
        else
        {
            // With no power, only the weapon count and the score display change before the tile
            // breaks.
            Main.TempWeapon--;
            if (Main.TempWeapon <= 2)
            {
                myManager.GlowMyWeapon();
            }
            UIGame.Instance.RefreshPoints();

            Explode();
        }

    }
    /// <summary>
    /// Replaces this tile in the grid with an empty tile at the same position and parent, and
    /// destroys this object last. The grid slot is overwritten first, so any lookup made afterwards
    /// reaches the new empty tile.
    /// </summary>
    public void Explode()
    {
        AudioController.Play("DigWood");
        myManager.o_GameTiles[(locX - 1), (locY - 1)] = Instantiate(GameData.emptyTile, transform.position, transform.rotation) as GameObject;
        myManager.o_GameTiles[(locX - 1), (locY - 1)].transform.parent = transform.parent;
        // Random.Range(4, 8) is drawn again each time the loop condition is tested, so the debris
        // count is not fixed in advance.
        for (int i = 0; i < Random.Range(4, 8); i = i + 1)
        {
            GameObject part = Instantiate(GameData.debrisWood[Random.Range(0, 3)], transform.position, Quaternion.identity) as GameObject;
        }
        GameObject particle = Instantiate(GameData.explode, transform.position, Quaternion.identity) as GameObject;
        // The name uses zero-based indices while locX and locY stay one-based; for example, locX 3
        // and locY 5 give "Tile2_4".
        myManager.o_GameTiles[(locX - 1), (locY - 1)].name = "Tile" + (locX - 1) + "_" + (locY - 1);
        myManager.o_GameTiles[(locX - 1), (locY - 1)].GetComponent<Tile>().locX = locX;
        myManager.o_GameTiles[(locX - 1), (locY - 1)].GetComponent<Tile>().locY = locY;
        myManager.o_GameTiles[(locX - 1), (locY - 1)].GetComponent<Tile>().myType = DC.typeTile.Empty;
        myManager.o_GameTiles[(locX - 1), (locY - 1)].GetComponent<Tile>().ClearTile();
        myManager.o_GameTiles[(locX - 1), (locY - 1)].GetComponent<Empty>().myPlayer = myPlayer;
        // The world map is marked with one-based coordinates and z 0. Visibility and score are
        // refreshed only after the grid already holds the empty tile.
        Main.myWorld.MarkPosition(new DC.Point3D(locX, locY, 0), false);
        myManager.CheckVisibleTiles();
        UIGame.Instance.RefreshPoints();
        Destroy(gameObject, 0);
    }
}
