/*
 * Runs a pickup cell on the same grid as the monsters. Clicking moves the player to it, and
 * GetItem, also reached through a neighbour's GoExplode message, applies the effect for its type.
 * Anvil, chest and panel apply a one-time effect and remove the cell. The three bomb types repeat
 * the monster's blast, ice and lightning patterns without the weapon-point cost. Explode swaps the
 * pickup for a new empty tile, frees the cell in Main.myWorld, and refreshes visibility and
 * points.
 */
using UnityEngine;
using DG.Tweening;

public class Pickup : Tile {
		
		public GameObject myPlayer;
		public DCManager myManager;
		bool damaged;
		public DC.typePickup myPickup;
		/// <summary>
		/// Passed to ShowTutorial when a Panel pickup is collected.
		/// </summary>
		public int myPanel;
		
		/// <summary>
		/// Same click rule as the monster, except the punch tween starts before the move request.
		/// </summary>
		void OnMouseDown () {
				if(!covered&!Main.cantClick){
						transform.DOPunchPosition(new Vector3(-0.1f,0.1f,0),0.5f,10,1).SetRelative().SetId("tile");
						myPlayer.GetComponent<Player>().MoveTO(locX,locY,myType,1);
				}
				
		}
		
		/// <summary>
		/// A pickup caught in a blast is collected as if the player took it.
		/// </summary>
		public void GoExplode(){
				GetItem();
		}
		
		public void GetItem(){
		
				switch(myPickup){
					
						// An anvil adds five weapon points and stops the low-weapon glow.
						case DC.typePickup.Anvil:
								AudioController.Play("Craft");
								Instantiate(GameData.particuleFX[2], transform.position, Quaternion.identity);
								Main.TempWeapon += 5;
								myManager.StopGlowMyWeapon();
								
								Explode();		
								break;
						case DC.typePickup.Chest:
								AudioController.Play("Coin");
								// Spawns three copies of dropTiles[3], each set to home in on the
								// player.
								for(int i = 0; i<3;i++){
										GameObject mobdrop = Instantiate(GameData.dropTiles[3],transform.position,Quaternion.identity)as GameObject;
										mobdrop.GetComponent<Drop>().findPlayer = myPlayer;
										mobdrop.transform.parent = transform.parent;
								}
								Explode();
								break;
						case DC.typePickup.Bomb: //explode
						
								GameObject blast = Instantiate(GameData.particuleFX[1],transform.position,transform.rotation) as GameObject;
								AudioController.Play("Boom");
						
								// newX and newY share the switch's scope, so the IceBomb and
								// LightBomb cases reassign these same variables.
								int newX = locX-1;
		 						int newY = locY-1;
						
								Main.Explode = true;
								Main.ExplodeForce = 3;
								// As with the monster, Explode runs first so this slot already
								// holds the empty tile. The twelve-cell pattern follows, and no
								// weapon point is spent.
								Explode();
						
								if(locX>2){
										myManager.o_GameTiles[newX-2,newY].SendMessage("GoExplode");
								}
								if(locX>1){
										myManager.o_GameTiles[newX-1,newY].SendMessage("GoExplode");
								}
								if(locX<6){
										myManager.o_GameTiles[newX+2,newY].SendMessage("GoExplode");
								}
								if(locX<7){
										myManager.o_GameTiles[newX+1,newY].SendMessage("GoExplode");
								}
								if(locY>2){
										myManager.o_GameTiles[newX,newY-2].SendMessage("GoExplode");
								}
								if(locY>1){
										myManager.o_GameTiles[newX,newY-1].SendMessage("GoExplode");
								}
								if(locY<23){
										myManager.o_GameTiles[newX,newY+2].SendMessage("GoExplode");
								}
								if(locY<24){
										myManager.o_GameTiles[newX,newY+1].SendMessage("GoExplode");
								}
								if(locY<24 && locX>1){
										myManager.o_GameTiles[newX-1,newY+1].SendMessage("GoExplode");
								}
								if(locY<24 && locX<7){
										myManager.o_GameTiles[newX+1,newY+1].SendMessage("GoExplode");
								}
								if(locY>1 && locX>1){
										myManager.o_GameTiles[newX-1,newY-1].SendMessage("GoExplode");
								}
								if(locY>1 && locX<7){
										myManager.o_GameTiles[newX+1,newY-1].SendMessage("GoExplode");
								}
								break;
						case DC.typePickup.IceBomb:
								
								GameObject blast2 = Instantiate(GameData.particuleFX[19],transform.position,transform.rotation) as GameObject;
								AudioController.Play("Ice");
						
								newX = locX-1;
		 						newY = locY-1;
						
								Explode();
								// IceExplode stays true only while the eight synchronous neighbour
								// messages below run.
								Main.IceExplode = true;
								Main.Explode = true;
								Main.ExplodeForce = 2;
						
								if(locX>1){
										GameObject ice = Instantiate(GameData.powerAnim[0],myManager.o_GameTiles[newX-1,newY].transform.position,transform.rotation) as GameObject;
										myManager.o_GameTiles[newX-1,newY].SendMessage("GoExplode");
								}
								if(locX<7){
										GameObject ice = Instantiate(GameData.powerAnim[0],myManager.o_GameTiles[newX+1,newY].transform.position,transform.rotation) as GameObject;
										myManager.o_GameTiles[newX+1,newY].SendMessage("GoExplode");
								}
								if(locY>1){
										GameObject ice = Instantiate(GameData.powerAnim[0],myManager.o_GameTiles[newX,newY-1].transform.position,transform.rotation) as GameObject;
										myManager.o_GameTiles[newX,newY-1].SendMessage("GoExplode");
								}
								if(locY<24){
										GameObject ice = Instantiate(GameData.powerAnim[0],myManager.o_GameTiles[newX,newY+1].transform.position,transform.rotation) as GameObject;
										myManager.o_GameTiles[newX,newY+1].SendMessage("GoExplode");
								}
								if(locY<24 && locX>1){
										GameObject ice = Instantiate(GameData.powerAnim[0],myManager.o_GameTiles[newX-1,newY+1].transform.position,transform.rotation) as GameObject;
										myManager.o_GameTiles[newX-1,newY+1].SendMessage("GoExplode");
								}
								if(locY<24 && locX<7){
										GameObject ice = Instantiate(GameData.powerAnim[0],myManager.o_GameTiles[newX+1,newY+1].transform.position,transform.rotation) as GameObject;
										myManager.o_GameTiles[newX+1,newY+1].SendMessage("GoExplode");
								}
								if(locY>1 && locX>1){
										GameObject ice = Instantiate(GameData.powerAnim[0],myManager.o_GameTiles[newX-1,newY-1].transform.position,transform.rotation) as GameObject;
										myManager.o_GameTiles[newX-1,newY-1].SendMessage("GoExplode");
								}
								if(locY>1 && locX<7){
										GameObject ice = Instantiate(GameData.powerAnim[0],myManager.o_GameTiles[newX+1,newY-1].transform.position,transform.rotation) as GameObject;
										myManager.o_GameTiles[newX+1,newY-1].SendMessage("GoExplode");
								}
						
			
								Main.IceExplode = false;
								break;
						case DC.typePickup.LightBomb:
						
								AudioController.Play("Volt");
						
								newX = locX-1;
		 						newY = locY-1;
						
								if(locY<24){
										GameObject col = Instantiate(GameData.powerAnim[1],myManager.o_GameTiles[newX,newY+1].transform.position,transform.rotation) as GameObject;
										col.transform.localPosition = new Vector3(col.transform.position.x, col.transform.position.y+(154),col.transform.position.z);
								}
						
								Main.Explode = true;
								Main.ExplodeForce = 1;
						
								Explode();
						
								// Lightning hits only the three cells below in this column.
								if(locY<24){
										GameObject bolt = Instantiate(GameData.powerAnim[1],myManager.o_GameTiles[newX,newY+1].transform.position,transform.rotation) as GameObject;
										myManager.o_GameTiles[newX,newY+1].SendMessage("GoExplode");
								}
								if(locY<23){
										GameObject bolt = Instantiate(GameData.powerAnim[1],myManager.o_GameTiles[newX,newY+2].transform.position,transform.rotation) as GameObject;
										myManager.o_GameTiles[newX,newY+2].SendMessage("GoExplode");
								}
								if(locY<22){
										GameObject bolt = Instantiate(GameData.powerAnim[2],myManager.o_GameTiles[newX,newY+3].transform.position,transform.rotation) as GameObject;
										myManager.o_GameTiles[newX,newY+3].SendMessage("GoExplode");
								}
								
			
								break;
						case DC.typePickup.Panel:
								DCManager.Instance.ShowTutorial(myPanel);
								Explode();
								break;
				}
				
				
		}
		
		/// <summary>
		/// Unlike the monster's Explode, this spawns no particle or drop but refreshes the points
		/// display. The slot gets a new empty tile, and the world cell is freed and visibility
		/// rechecked before this object is destroyed.
		/// </summary>
		public void Explode () {
		
				myManager.o_GameTiles[locX-1, locY-1] = Instantiate(GameData.emptyTile,transform.position,transform.rotation)as GameObject;
				myManager.o_GameTiles[locX-1, locY-1].transform.parent = transform.parent;
				
				// 0-based name with 1-based locX and locY; locX 1, locY 1 gives "Tile0_0".
				myManager.o_GameTiles[locX-1, locY-1].name = "Tile"+(locX-1)+"_"+(locY-1);
				myManager.o_GameTiles[locX-1, locY-1].GetComponent<Tile>().locX = locX;
				myManager.o_GameTiles[locX-1, locY-1].GetComponent<Tile>().locY = locY;
				myManager.o_GameTiles[locX-1, locY-1].GetComponent<Tile>().myType = DC.typeTile.Empty;
				myManager.o_GameTiles[locX-1, locY-1].GetComponent<Tile>().ClearTile();
				myManager.o_GameTiles[locX-1, locY-1].GetComponent<Empty>().myPlayer = myPlayer;
				
				
				Main.myWorld.MarkPosition(new DC.Point3D(locX,locY,0),false);
	
				myManager.CheckVisibleTiles();
				UIGame.Instance.RefreshPoints();
				
				Destroy(gameObject,0);
		}
		
		/// <summary>
		/// Removes the object but leaves o_GameTiles and Main.myWorld unchanged.
		/// </summary>
		public void DestroyMe () {
				Destroy(gameObject,0);
		}
		
		/// <summary>
		/// The same fall logic as the monster's TestFalling, stopping at the bottom row; only the
		/// sound differs.
		/// </summary>
		public void TestFalling () {	
				
				int newX = locX-1;
		 		int newY = locY-1;
				
				bool finish = true;
				int fallHeight = 0;

				do{	
						// The range test comes first, so the short-circuit never indexes row 24.
						if(newY+fallHeight+1 < 24
								&& !myManager.o_GameTiles[newX, newY+fallHeight+1].GetComponent<Tile>().covered 
								&& myManager.o_GameTiles[newX, newY+fallHeight+1].GetComponent<Tile>().myType == DC.typeTile.Empty
								&& !(myPlayer.GetComponent<Player>().playerPosX == locX && myPlayer.GetComponent<Player>().playerPosY == (locY+fallHeight+1))){
								fallHeight+=1;
								finish = false;
						}else{
								finish = true;

						}
				}while(finish == false);
				
			
				// The landing empty tile snaps to the old spot while the pickup tweens down 1.54
				// units per row. For example, locY 10 falling 3 ends at 13, and the empty tile
				// takes locY 10.
				if(fallHeight>0){ //FALL
						GameObject oldTile = myManager.o_GameTiles[newX, newY];
						GameObject newTile = myManager.o_GameTiles[newX, newY+fallHeight];
						newTile.transform.localPosition = oldTile.transform.localPosition;
						transform.DOLocalMoveY(transform.localPosition.y - (1.54f*fallHeight),0.2f);
						// Both marks use locY before it is reassigned below.
						Main.myWorld.MarkPosition(new DC.Point3D(locX,locY,0),false);
						Main.myWorld.MarkPosition(new DC.Point3D(locX,locY+fallHeight,0),true);
						newTile.GetComponent<Tile>().locY = locY;
						locY = locY+fallHeight;
						myManager.o_GameTiles[newX, newY+fallHeight] = gameObject;
						myManager.o_GameTiles[newX, newY] = newTile;
						
						AudioController.Play("ItemDrop");
				}
		
		
		}

}
