/*
 * A grid wall that reacts when uncovered and clicked, then sends the player to strike it. Normally
 * the explosion only shakes it with effects and sound. While Main.IceExplode is set, it replaces
 * itself with an empty tile in myManager's grid, updates the path world, refreshes visible tiles
 * and destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class Wall : Tile
{
    public GameObject myPlayer;
	public DCManager myManager;

	void OnMouseDown()
    {
		if(!covered & !Main.cantClick)
		{
			Explode();
			// move 1 sends the player next to the wall to hit it rather than onto it.
			myPlayer.GetComponent<Player>().MoveTO(locX,locY,myType,1);
		}
	}

	public void Explode()
	{
		if(!Main.IceExplode)
		{
			transform.gameObject.transform.DOPunchPosition(new Vector3(-0.01f, 0.01f, 0f), 0.5F, 10, 1F).SetRelative(true).SetId("tile");
			
			Instantiate(GameData.particuleFX[5],transform.position,Quaternion.identity);
			
			AudioController.Play("DigHard");
		}
		else
		{
			Instantiate(GameData.particuleFX[6],transform.position,Quaternion.identity);

			// The new tile keeps the 1-based loc values, while its name uses the 0-based grid
			// index.
			myManager.o_GameTiles[locX-1,locY-1] = Instantiate(GameData.emptyTile, transform.position, transform.rotation) as GameObject;
			myManager.o_GameTiles[locX-1,locY-1].transform.parent = transform.parent;
			myManager.o_GameTiles[locX-1,locY -1].name = "Tile"+(locX-1)+"_"+(locY-1);
			myManager.o_GameTiles[locX-1,locY-1].GetComponent<Tile>().locX = locX;
			myManager.o_GameTiles[locX-1,locY-1].GetComponent<Tile>().locY = locY;
			myManager.o_GameTiles[locX-1,locY-1].GetComponent<Tile>().myType = DC.typeTile.Empty;
			myManager.o_GameTiles[locX-1,locY-1].GetComponent<Tile>().ClearTile();
			myManager.o_GameTiles[locX-1,locY-1].GetComponent<Empty>().myPlayer = myPlayer;
			
			Main.myWorld.MarkPosition(new DC.Point3D(locX, locY, 0), false);
		
			myManager.CheckVisibleTiles();
			
			Destroy(gameObject,0);
		}
	}

	public void GoExplode()
	{
		Explode();
	}
}
