/*
 * A diggable ore tile in the mine grid. A click shakes it and calls the player's MoveTO for its
 * cell. GotHit picks one of three area powers or a plain dig from a 0..99 roll against the
 * manager's thresholds. Any path that destroys the tile goes through Explode, which puts a fresh
 * empty tile in the same slot of myManager.o_GameTiles, spawns debris and an ore pickup, and
 * refreshes the visible tiles. Neighbours are destroyed by sending GoExplode to whatever object
 * holds their grid slot.
 */
using UnityEngine;
using DC;
using DG.Tweening;

public class Mineral : Tile {

	public bool included;
	public GameObject inclusion;
	public GameObject fracture;
  public GameObject myPlayer;
  public DCManager myManager;

    bool damaged = false;
    /// <summary>
    /// Once this is set, DamageWeapon no longer lowers Main.TempWeapon for this tile.
    /// </summary>
    bool waitingToDie = false;
    public typeMineral myMineral;
	/// <summary>
	/// Hit points, starting at 4 unless PutInclude changes them. A plain dig removes 2, or 4 with a
	/// mace; PutInclude gives Iron 2, Copper, Silver and Gold 4, and Mithril 8.
	/// </summary>
	int mineralLife = 4;
	
	void Start()
	{
        // Integer Random.Range excludes the top value, so the crack sprite id is 4, 5 or 6.
        fracture.GetComponent<tk2dSprite>().spriteId = Random.Range(4, 7);
       
        }
	/// <summary>
	/// Shows the ore sprite and sets the hit points for the given type; Empty changes neither.
	/// Explode picks the pickup from myMineral, not from this argument.
	/// </summary>
	public void PutInclude(typeMineral type)
	{
		switch(type)
		{
		case (typeMineral.Empty): break;
		case (typeMineral.Iron): inclusion.SetActive(true); inclusion.GetComponent<tk2dSprite>().spriteId = 23; mineralLife = 2; break;
		case (typeMineral.Copper): inclusion.SetActive(true); inclusion.GetComponent<tk2dSprite>().spriteId = 20;  mineralLife = 4; break;
		case (typeMineral.Silver): inclusion.SetActive(true); inclusion.GetComponent<tk2dSprite>().spriteId = 25; mineralLife = 4; break;
		case (typeMineral.Gold): inclusion.SetActive(true); inclusion.GetComponent<tk2dSprite>().spriteId = 22;  mineralLife = 4; break;
		case (typeMineral.Mithril): inclusion.SetActive(true); inclusion.GetComponent<tk2dSprite>().spriteId = 24;  mineralLife = 8; break;
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
       
		if (coll.gameObject.tag == "Player") {
	       	// Reports this tile's column and the row index before it (locY - 1) to the touching
	       	// player.
	       	int findlocY = locY - 1;
			coll.gameObject.SendMessage("ApplyLocX",locX);
			coll.gameObject.SendMessage("ApplyLocY",findlocY);
		}
	}
	
	 void OnMouseDown()
    {

        if ((!covered & !Main.cantClick)) 
        {

            // Tagged "tile" so that a click on an empty cell can complete this shake before the
            // player moves.
            transform.DOPunchPosition(new Vector3(-0.1f, 0.1f, 0), 0.5f, 10, 1, false).SetRelative(true).SetId("tile");
   
        
		    myPlayer.GetComponent<Player>().MoveTO(locX,locY,myType,1);
	    }
    }
    
    public void GotHit() {

   
        
       // The thresholds are cumulative. With powerBlast 10, powerIce 25 and powerLight 40, rolls
       // 0..9 blast, 10..24 freeze, 25..39 strike with lightning and 40..99 dig normally, so each
       // power's chance is its threshold minus the previous one.
       int ChooseGas = Random.Range(0, 100);

        if (ChooseGas < myManager.powerBlast)
        { //Blast Fire

            GameObject findExplo = Instantiate(GameData.particuleFX[1], transform.position, transform.rotation) as GameObject;
            AudioController.Play("Boom");
 			
 		
            // locX and locY are 1-based while o_GameTiles is 0-based, hence the minus one; the
            // guards below assume columns 1..7 and rows 1..24.
            int col = locX - 1;
			int row = locY - 1;
            this.Explode();
            // Main.Explode and ExplodeForce are set before GoExplode is sent so that the
            // neighbours' handlers can read them; the blast uses force 3, ice uses 2 and lightning
            // uses 1.
            Main.Explode = true;
            Main.ExplodeForce = 3;

 			// Blast pattern: two cells each way along the row and the column plus the four
 			// diagonal neighbours, twelve cells in all when no edge cuts any of them off.
 			if (locX > 2) {myManager.o_GameTiles[col-2,row].SendMessage("GoExplode");}
			if (locX > 1) {myManager.o_GameTiles[col-1,row].SendMessage("GoExplode");}
			if (locX < 6) {myManager.o_GameTiles[col+2,row].SendMessage("GoExplode");}
			if (locX < 7) {myManager.o_GameTiles[col+1,row].SendMessage("GoExplode");}

			if (locY > 2) {myManager.o_GameTiles[col,row-2].SendMessage("GoExplode");}
			if (locY > 1) {myManager.o_GameTiles[col,row-1].SendMessage("GoExplode");}
			if (locY < 23) {myManager.o_GameTiles[col,row+2].SendMessage("GoExplode");}
			if (locY < 24) {myManager.o_GameTiles[col,row+1].SendMessage("GoExplode");}

			if (locY < 24 & locX > 1) {myManager.o_GameTiles[col-1,row+1].SendMessage("GoExplode");}
			if (locY < 24 & locX < 7) {myManager.o_GameTiles[col+1,row+1].SendMessage("GoExplode");}
			if (locY >1 & locX > 1) {myManager.o_GameTiles[col-1,row-1].SendMessage("GoExplode");}
			if (locY >1 & locX < 7) {myManager.o_GameTiles[col+1,row-1].SendMessage("GoExplode");}
 			
 			// Each power use spends one point of Main.TempWeapon; at 2 or below, the manager makes
 			// the weapon glow.
 			Main.TempWeapon--;
 			if(Main.TempWeapon <= 2)
 			{
 				myManager.GlowMyWeapon();
 			}
 			
        }
        else if (ChooseGas < myManager.powerIce)
        { // Explo Ice

            GameObject findExploIce = Instantiate(GameData.particuleFX[19], transform.position, transform.rotation) as GameObject;
            AudioController.Play("Ice");

            int col = locX - 1;
            int row = locY - 1;
            this.Explode();
            // IceExplode is true only while the GoExplode sends below run, since SendMessage calls
            // the handlers at once, and it is cleared right after them.
            Main.IceExplode = true;
             Main.Explode = true;
            Main.ExplodeForce = 2;


            // Ice pattern: the eight surrounding cells, each also given a powerAnim[0] instance.
            if (locX > 1) { GameObject particuleExploi1 = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[col - 1, row].transform.position, transform.rotation) as GameObject; myManager.o_GameTiles[col - 1, row].SendMessage("GoExplode"); }
            if (locX < 7) { GameObject particuleExploi2 = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[col + 1, row].transform.position, transform.rotation) as GameObject; myManager.o_GameTiles[col + 1, row].SendMessage("GoExplode"); }

            if (locY > 1) { GameObject particuleExploi3 = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[col, row - 1].transform.position, transform.rotation) as GameObject; myManager.o_GameTiles[col, row - 1].SendMessage("GoExplode"); }
            if (locY < 24) { GameObject particuleExploi4 = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[col, row + 1].transform.position, transform.rotation) as GameObject; myManager.o_GameTiles[col, row + 1].SendMessage("GoExplode"); }

            if (locY < 24 & locX > 1) { GameObject particuleExploi5 = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[col - 1, row + 1].transform.position, transform.rotation) as GameObject; myManager.o_GameTiles[col - 1, row + 1].SendMessage("GoExplode"); }
            if (locY < 24 & locX < 7) { GameObject particuleExploi6 = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[col + 1, row + 1].transform.position, transform.rotation) as GameObject; myManager.o_GameTiles[col + 1, row + 1].SendMessage("GoExplode"); }
            if (locY > 1 & locX > 1) { GameObject particuleExploi7 = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[col - 1, row - 1].transform.position, transform.rotation) as GameObject; myManager.o_GameTiles[col - 1, row - 1].SendMessage("GoExplode"); }
            if (locY > 1 & locX < 7) { GameObject particuleExploi8 = Instantiate(GameData.powerAnim[0], myManager.o_GameTiles[col + 1, row - 1].transform.position, transform.rotation) as GameObject; myManager.o_GameTiles[col + 1, row - 1].SendMessage("GoExplode"); }


            Main.IceExplode = false;
            Main.TempWeapon--;
            if (Main.TempWeapon <= 2)
            {
                myManager.GlowMyWeapon();
            }
        }
        else if (ChooseGas < myManager.powerLight)
        {
            // Light Volt

			AudioController.Play("Volt");

            int col = locX - 1;
            int row = locY - 1;

            // This first bolt stands on the row below, so a tile in the last row (locY 24) has none.
            if (locY < 24)
            {
                GameObject particuleExploi11 = Instantiate(GameData.powerAnim[1], myManager.o_GameTiles[col, row + 1].transform.position, transform.rotation) as GameObject;
                // Moves the extra bolt 154 units up from its spawn point.
                particuleExploi11.transform.localPosition = new Vector3(particuleExploi11.transform.position.x, particuleExploi11.transform.position.y+154, particuleExploi11.transform.position.z);
            }
           

            Main.Explode = true;
            Main.ExplodeForce = 1;
            this.Explode();

            // Lightning pattern: up to three cells in the same column (row + 1 to row + 3),
            // stopping at the last row; the third cell uses powerAnim[2].
            if(locY < 24) { GameObject particuleExploi1 = Instantiate(GameData.powerAnim[1], myManager.o_GameTiles[col, row+ 1].transform.position, transform.rotation) as GameObject; myManager.o_GameTiles[col,row+1].SendMessage("GoExplode");}
			if(locY < 23) { GameObject particuleExploi2 = Instantiate(GameData.powerAnim[1], myManager.o_GameTiles[col,row+ 2].transform.position, transform.rotation) as GameObject; myManager.o_GameTiles[col,row+2].SendMessage("GoExplode");}
			if(locY < 22) { GameObject particuleExploi3 = Instantiate(GameData.powerAnim[2], myManager.o_GameTiles[col,row+ 3].transform.position, transform.rotation) as GameObject; myManager.o_GameTiles[col,row+3].SendMessage("GoExplode");}
			
			Main.TempWeapon --;
			if(Main.TempWeapon <= 2)
			{
				myManager.GlowMyWeapon();
			}
			
        }
        else
        { // Normal Hit
          
            // Plain dig: a Mithril tile with 8 points takes four hits without a mace (8, 6, 4, 2,
            // 0) and two hits with one.
            int tempPower = 2;
            
            if(Main.maceEquiped == true)	
            {
            	tempPower = 4;
            }
              
                mineralLife = mineralLife - tempPower;
        if (mineralLife <= 0)
        {
            AudioController.Play("Dig");
            // DamageWeapon runs before waitingToDie is set, so the breaking hit still wears the
            // weapon.
            DamageWeapon();
            waitingToDie = true;
            this.Explode();
        }
        else
        {
            AudioController.Play("Dig");
        damaged = true;

	        int test = Random.Range(0,3);
	        fracture.SetActive(true);
        Instantiate(GameData.particuleFX[6], transform.position, Quaternion.identity);
            DamageWeapon();
        }
      }
    }
    
    
    /// <summary>
    /// Spends one weapon point, makes the weapon glow at 2 or fewer points, and refreshes the game
    /// UI points.
    /// </summary>
    public void DamageWeapon()
    {
    	if (!waitingToDie)
        	{
        		Main.TempWeapon --;
				if(Main.TempWeapon <= 2)
				{
					myManager.GlowMyWeapon();
				}
				UIGame.Instance.RefreshPoints();
			}
	}

    /// <summary>
    /// Target of the neighbours' SendMessage calls; an area power destroys the tile at once,
    /// whatever its hit points.
    /// </summary>
    public void GoExplode()
    {
        this.Explode();
    }
	
    public void Explode()
    {
        // The replacement empty tile takes this tile's grid slot and parent before anything else,
        // so later lookups by position find it.
        myManager.o_GameTiles[locX - 1, locY - 1] = Instantiate(GameData.emptyTile, transform.position, transform.rotation) as GameObject;
        myManager.o_GameTiles[locX - 1 , locY - 1].transform.parent = transform.parent;
        // Random.Range(4,8) is drawn again on every loop test, so between 4 and 7 debris pieces
        // appear.
        for (int i = 0; i < Random.Range(4,8); ++i)
        {
            Instantiate(GameData.debrisMineral[Random.Range(0, 3)], transform.position, Quaternion.identity);
        }
        switch(myMineral)
        {
        	// Each ore type spawns its pickup from dropTiles 0 to 4 and hands it the player, which
        	// the pickup needs in order to deliver itself; other values spawn no pickup.
        	case (typeMineral.Iron): GameObject newdrop = Instantiate(GameData.dropTiles[0], transform.position, Quaternion.identity) as GameObject;
        							newdrop.transform.localPosition = new Vector3(transform.position.x,transform.position.y , 0);
        							newdrop.GetComponent<Drop>().findPlayer = myPlayer;
                                    newdrop.transform.parent = transform.parent; break;
        	case (typeMineral.Copper): GameObject newdropc = Instantiate(GameData.dropTiles[1], transform.position, Quaternion.identity) as GameObject;
        							newdropc.transform.localPosition = new Vector3(transform.position.x,transform.position.y , 0);
        						   newdropc.GetComponent<Drop>().findPlayer = myPlayer;
                                   newdropc.transform.parent = transform.parent; break;
        	case (typeMineral.Silver): GameObject newdrops = Instantiate(GameData.dropTiles[2], transform.position, Quaternion.identity) as GameObject;
           newdrops.transform.localPosition = new Vector3(transform.position.x, transform.position.y, 0);
									    newdrops.GetComponent<Drop>().findPlayer = myPlayer;
                                        newdrops.transform.parent = transform.parent; break;
        	case (typeMineral.Gold): GameObject newdropg = Instantiate(GameData.dropTiles[3], transform.position, Quaternion.identity) as GameObject;
        							newdropg.transform.localPosition = new Vector3(transform.position.x,transform.position.y , 0);
        						    newdropg.GetComponent<Drop>().findPlayer = myPlayer;
                                    newdropg.transform.parent = transform.parent; break;
        	case (typeMineral.Mithril): GameObject newdropm = Instantiate(GameData.dropTiles[4], transform.position, Quaternion.identity) as GameObject;
        							newdropm.transform.localPosition = new Vector3(transform.position.x,transform.position.y , 0);
        						     newdropm.GetComponent<Drop>().findPlayer = myPlayer;
                                     newdropm.transform.parent = transform.parent; break;
        }
        // The new tile is named, given this tile's coordinates and the Empty type, and cleared, so
        // it acts as an ordinary empty cell.
        myManager.o_GameTiles[locX - 1, locY - 1].name = "Tile" + (locX - 1) + "_" + (locY - 1);
        myManager.o_GameTiles[locX - 1, locY - 1].GetComponent<Tile>().locX = locX;
        myManager.o_GameTiles[locX - 1, locY - 1].GetComponent<Tile>().locY = locY;
        myManager.o_GameTiles[locX - 1, locY - 1].GetComponent<Tile>().myType = typeTile.Empty;
        myManager.o_GameTiles[locX - 1, locY - 1].GetComponent<Tile>().ClearTile();
       
        // Without this reference, a later click on the empty tile could not reach the player.
        myManager.o_GameTiles[locX - 1, locY - 1].GetComponent<Empty>().myPlayer = myPlayer;
       
	  	// The world map is told this position is no longer filled, then the manager recomputes
	  	// which tiles are visible.
	  	Main.myWorld.MarkPosition( new Point3D(locX,locY,0),false );
        myManager.CheckVisibleTiles();
        Destroy(gameObject, 0f);
    }
}
