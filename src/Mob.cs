/*
 * Runs a monster cell on the game grid. A click sends the player toward it. GotHit either sets off
 * one of three area powers or applies weapon damage, and Explode swaps the monster for a new empty
 * tile plus a drop. The shared grid myManager.o_GameTiles is indexed with loc-1, while locX and
 * locY stay 1-based; the bounds checks keep x indices in 0..6 and y indices in 0..23. Area powers
 * reach neighbours through SendMessage("GoExplode"), which runs synchronously, so Main's explode
 * flags are set around those calls. A hit that doesn't trigger a power charges the player through
 * DamageShield.
 */
using UnityEngine;
using DG.Tweening;

public class Mob : Tile {
		
		public GameObject myPlayer;
		public DCManager myManager;
		public Animator anim;
		bool damaged;
		/// <summary>
		/// Set once a killing hit has been handled. After that DamageShield does nothing, so hits
		/// landing before the object is gone cost the player nothing more.
		/// </summary>
		bool waitingToDie;
		public DC.typeMob myMob;
		public GameObject lifeBar;
		/// <summary>
		/// life divided by maxlife gives the life bar's x scale after each weapon hit.
		/// </summary>
		public float life = 4;
		public float maxlife = 4;
		/// <summary>
		/// Compared with Main.levelWeapon in GotHit; a weapon below this level does half damage.
		/// </summary>
		public int level = 1;
		
		/// <summary>
		/// Reacts only when the cell is uncovered and Main.cantClick is off. The player is asked to
		/// move to this 1-based cell, and the tile gets a short punch tween tagged with the id
		/// "tile".
		/// </summary>
		void OnMouseDown () {
				if(!covered&!Main.cantClick){
						myPlayer.GetComponent<Player>().MoveTO(locX,locY,myType,1);
						transform.DOPunchPosition(new Vector3(-0.1f,0.1f,0),0.5f,10,1).SetRelative().SetId("tile");
				}
		}
		
		/// <summary>
		/// This is the message name used by neighbouring blasts. A monster caught in one is removed
		/// at once, with no damage roll and no shield cost.
		/// </summary>
		public void GoExplode(){
				Explode();
		}
		
		public void GotHit(){
			
				// rand is 0..99 and the three thresholds are tested in order, so each power's
				// chance is the gap above the previous threshold. With powerBlast 10, powerIce 20
				// and powerLight 30, rolls 0–9 blast, 10–19 freeze, 20–29 strike lightning and
				// 30–99 deal normal damage.
				int rand = Random.Range(0,100);
		
				if(rand< myManager.powerBlast){ //explode
						
						GameObject blast = Instantiate(GameData.particuleFX[1],transform.position,transform.rotation) as GameObject;
						AudioController.Play("Boom");
						
						int newX = locX-1;
		 				int newY = locY-1;
						
						Main.Explode = true;
						Main.ExplodeForce = 3;
						// Explode runs before the neighbours are messaged, so this cell's slot
						// already holds the new empty tile if a chain reaches it. Destroy is
						// deferred to the frame's end, so the rest of this method still runs.
						Explode();
						
						// Hits twelve cells: two steps each way along the row and column, plus the
						// four diagonals. Each test keeps the index inside the grid; for example,
						// locX 2 (newX 1) skips newX-2.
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
						
						// Each power use costs one weapon point, and the weapon glows once it is
						// at 2 or less.
						Main.TempWeapon--;
						if(Main.TempWeapon<=2){
								myManager.GlowMyWeapon();
						}
						
			
				}
				else if (rand< myManager.powerIce){ //ice
						
						GameObject blast = Instantiate(GameData.particuleFX[19],transform.position,transform.rotation) as GameObject;
						AudioController.Play("Ice");
						
						int newX = locX-1;
		 				int newY = locY-1;
						
						Explode();
						// IceExplode is true only while the eight synchronous neighbour messages
						// below run, and it is cleared right after them.
						Main.IceExplode = true;
						Main.Explode = true;
						Main.ExplodeForce = 2;
						
						// Each of the eight adjacent cells gets an ice animation and a GoExplode
						// message.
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
						Main.TempWeapon--;
						if(Main.TempWeapon<=2){
								myManager.GlowMyWeapon();
						}
			
				}
				else if (rand< myManager.powerLight){
						
						AudioController.Play("Volt");
						
						int newX = locX-1;
		 				int newY = locY-1;
						
						if(locY<24){
								GameObject col = Instantiate(GameData.powerAnim[1],myManager.o_GameTiles[newX,newY+1].transform.position,transform.rotation) as GameObject;
								col.transform.localPosition = new Vector3(col.transform.position.x, col.transform.position.y+(154),col.transform.position.z);
						}
						
						Main.Explode = true;
						Main.ExplodeForce = 1;
						
						Explode();
						
						// Lightning reaches only downward: the three cells below in the same
						// column, the third with a different animation.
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
						
						Main.TempWeapon--;
						if(Main.TempWeapon<=2){
								myManager.GlowMyWeapon();
						}
						
			
				}
				else{ //dmg
						
						// Base damage is 1, or 2 with a sword, halved when the weapon level is
						// below the monster's level. A sword at too low a level does 1; a mace in
						// that case does 0.5.
						float wdmg = 1;
						if(Main.typeWeapon == (int)DC.equipType.Sword){
								wdmg = 2;
						}
						if(Main.levelWeapon<level){
								wdmg /=2;
						}
						life -= wdmg;
						// prog is clamped at 0 so overkill can't give a negative bar. For example,
						// life 1 hit by a sword drops to -1, which gives prog 0.
						float prog = life / maxlife;
						if(prog<0){
								prog = 0;
						}
						lifeBar.SetActive(true);
						lifeBar.transform.localScale = new Vector3(prog,1,1);
						anim.SetBool("BOO",true);
						Instantiate(GameData.particuleFX[16], transform.position, Quaternion.identity);
						// The x scale is set to -1 or 1 so the monster faces the player's side.
						if(myPlayer.transform.localPosition.x>transform.localPosition.x){
								Vector3 scale = transform.localScale;
								scale.x = -1;
								transform.localScale = scale;
						}
						else{
								Vector3 scale = transform.localScale;
								scale.x = 1;
								transform.localScale = scale;
						}
						// A surviving monster charges the player through DamageShield and plays
						// its type's cry.
						if(life>0){
								damaged = true;
								DamageShield();
								switch(myMob){
					
								case DC.typeMob.Basic:
										AudioController.Play("MobBasic");
										break;
								case DC.typeMob.Magic:
										AudioController.Play("MobMagic");
										break;
								case DC.typeMob.Undead:
										AudioController.Play("MobUndead");
										break;
								case DC.typeMob.Elemental:
										AudioController.Play("MobElemental");
										break;
								case DC.typeMob.Dragon:
										AudioController.Play("MobDragon");
										break;
								}
						}
						else{
								// The killing hit is still charged, because waitingToDie is only
								// set after this call.
								DamageShield();
								switch(myMob){
					
								case DC.typeMob.Basic:
										AudioController.Play("MobBasic");
										break;
								case DC.typeMob.Magic:
										AudioController.Play("MobMagic");
										break;
								case DC.typeMob.Undead:
										AudioController.Play("MobUndead");
										break;
								case DC.typeMob.Elemental:
										AudioController.Play("MobElemental");
										break;
								case DC.typeMob.Dragon:
										AudioController.Play("MobDragon");
										break;
								}
								// With the mace, removal waits 0.9 s through Invoke. waitingToDie
								// makes DamageShield ignore further hits during that window.
								if(Main.maceEquiped){
										Invoke("Explode",0.9f);
								}
								else{
										Explode();
								}
								waitingToDie = true;
						}
						
			
				}
		
		}
		
		/// <summary>
		/// Charges the player for a hit on a live monster. It takes one shield point if any remain;
		/// otherwise it takes weapon points by monster type (Basic 2, Magic 3, Undead 4, Elemental
		/// 5, Dragon 10), clamped at 0.
		/// </summary>
		void DamageShield(){
				
				if(!waitingToDie){
						
				
						// Tested before the decrement, so the shield glows as it drops from 2 to
						// 1.
						if(Main.TempShield==2){
								myManager.GlowMyShield();
						}
						
						if(Main.TempShield>0){
								Main.TempShield--;
								if(Main.TempShield<0){
										Main.TempShield = 0;
								}
								// The shield is ejected when its last point goes.
								if(Main.TempShield==0){
										myManager.EjectMyShield();
								}
								
						}
						else{
								
								switch(myMob){
					
								case DC.typeMob.Basic:
										Main.TempWeapon -= 2;
										break;
								case DC.typeMob.Magic:
										Main.TempWeapon -= 3;
										break;
								case DC.typeMob.Undead:
										Main.TempWeapon -= 4;
										break;
								case DC.typeMob.Elemental:
										Main.TempWeapon -= 5;
										break;
								case DC.typeMob.Dragon:
										Main.TempWeapon -= 10;
										break;
								}
								
								Instantiate(GameData.particuleFX[0], myPlayer.transform.position, Quaternion.identity);
								AudioController.Play("Ouch");
								// For example, TempWeapon 3 hit by an Elemental goes to -2, is
								// clamped to 0, and the weapon glows.
								if(Main.TempWeapon<0){
										Main.TempWeapon = 0;
								}
								if(Main.TempWeapon<=2){
										myManager.GlowMyWeapon();
								}
							
						}
				
						// The block sound and the points refresh run whether shield or weapon
						// paid.
						AudioController.Play("ShieldBlock");
				
						UIGame.Instance.RefreshPoints();
				}
		}
		
		/// <summary>
		/// Puts a new empty tile in this grid slot under the same parent and spawns the type's
		/// drop, aimed at the player. It then marks the cell free in Main.myWorld, rechecks
		/// visibility and destroys this object.
		/// </summary>
		public void Explode () {
				
				Instantiate(GameData.particuleFX[0], transform.position, Quaternion.identity);
		
				// The slot is overwritten first, so every later o_GameTiles lookup here reaches
				// the new tile.
				myManager.o_GameTiles[locX-1, locY-1] = Instantiate(GameData.emptyTile,transform.position,transform.rotation)as GameObject;
				myManager.o_GameTiles[locX-1, locY-1].transform.parent = transform.parent;
				switch(myMob){
					
						case DC.typeMob.Basic:
								GameObject mobbdrop = Instantiate(GameData.dropMobs[0],transform.position,Quaternion.identity)as GameObject;
								mobbdrop.transform.localPosition = new Vector3(transform.position.x,transform.position.y,0);
								mobbdrop.GetComponent<DropMob>().findPlayer = myPlayer;
								mobbdrop.transform.parent = transform.parent;
								break;
						case DC.typeMob.Magic:
								mobbdrop = Instantiate(GameData.dropMobs[1],transform.position,Quaternion.identity)as GameObject;
								mobbdrop.transform.localPosition = new Vector3(transform.position.x,transform.position.y,0);
								mobbdrop.GetComponent<DropMob>().findPlayer = myPlayer;
								mobbdrop.transform.parent = transform.parent;
								break;
						case DC.typeMob.Undead:
								mobbdrop = Instantiate(GameData.dropMobs[2],transform.position,Quaternion.identity)as GameObject;
								mobbdrop.transform.localPosition = new Vector3(transform.position.x,transform.position.y,0);
								mobbdrop.GetComponent<DropMob>().findPlayer = myPlayer;
								mobbdrop.transform.parent = transform.parent;
								break;
						case DC.typeMob.Elemental:
								mobbdrop = Instantiate(GameData.dropMobs[3],transform.position,Quaternion.identity)as GameObject;
								mobbdrop.transform.localPosition = new Vector3(transform.position.x,transform.position.y,0);
								mobbdrop.GetComponent<DropMob>().findPlayer = myPlayer;
								mobbdrop.transform.parent = transform.parent;
								break;
						case DC.typeMob.Dragon:
								mobbdrop = Instantiate(GameData.dropMobs[4],transform.position,Quaternion.identity)as GameObject;
								mobbdrop.transform.localPosition = new Vector3(transform.position.x,transform.position.y,0);
								mobbdrop.GetComponent<DropMob>().findPlayer = myPlayer;
								mobbdrop.transform.parent = transform.parent;
								break;
				}
				
				GameObject fowGO = Instantiate(GameData.explode,transform.position,Quaternion.identity)as GameObject;
				
				// The name uses 0-based indices while locX and locY stay 1-based; locX 3, locY 5
				// gives "Tile2_4".
				myManager.o_GameTiles[locX-1, locY-1].name = "Tile"+(locX-1)+"_"+(locY-1);
				myManager.o_GameTiles[locX-1, locY-1].GetComponent<Tile>().locX = locX;
				myManager.o_GameTiles[locX-1, locY-1].GetComponent<Tile>().locY = locY;
				myManager.o_GameTiles[locX-1, locY-1].GetComponent<Tile>().myType = DC.typeTile.Empty;
				myManager.o_GameTiles[locX-1, locY-1].GetComponent<Tile>().ClearTile();
				myManager.o_GameTiles[locX-1, locY-1].GetComponent<Empty>().myPlayer = myPlayer;
				
				
				Main.myWorld.MarkPosition(new DC.Point3D(locX,locY,0),false);
	
				// Runs after the grid and world map are updated, so the check sees the freed cell.
				myManager.CheckVisibleTiles();
				
				Destroy(gameObject,0);
		}
		
		/// <summary>
		/// Drops the monster through free cells straight below it, swapping grid slots with the
		/// empty tile where it lands.
		/// </summary>
		public void TestFalling () {	
				
				int newX = locX-1;
		 		int newY = locY-1;
				
				bool finish = true;
				int fallHeight = 0;

				// Counts free cells below. Each must be uncovered, empty and not the player's
				// 1-based position. The range test comes first, so the && short-circuit never
				// indexes row 24.
				do{	
						// The fall stops at the bottom row.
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
				
			
				// For example, at locY 5 with locY 6 and 7 free and 8 blocked, fallHeight is 2.
				// The empty tile at locY 7 snaps to the old spot, the monster tweens down 2 × 1.54
				// units in 0.2 s, and the slots and locY values are swapped.
				if(fallHeight>0){ //FALL
						GameObject oldTile = myManager.o_GameTiles[newX, newY];
						GameObject newTile = myManager.o_GameTiles[newX, newY+fallHeight];
						newTile.transform.localPosition = oldTile.transform.localPosition;
						transform.DOLocalMoveY(transform.localPosition.y - (1.54f*fallHeight),0.2f);
						// Both marks use locY before it changes: the old cell is freed and the
						// landing cell taken.
						Main.myWorld.MarkPosition(new DC.Point3D(locX,locY,0),false);
						Main.myWorld.MarkPosition(new DC.Point3D(locX,locY+fallHeight,0),true);
						newTile.GetComponent<Tile>().locY = locY;
						locY = locY+fallHeight;
						myManager.o_GameTiles[newX, newY+fallHeight] = gameObject;
						myManager.o_GameTiles[newX, newY] = newTile;
						
						AudioController.Play("MobDrop");
				}
		
		
		}

}
