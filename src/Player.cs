/*
 * Moves the player around the tile grid. Other code queues orders with MoveTO. Update starts the
 * oldest order whenever none is running, and DigTO turns it into a route from PathFinder. The
 * player then tweens along that route with DOTween and, for a tile target, hits the tile at the
 * end. FinishOrder removes the finished order and clears isMoving, and that is what lets the next
 * order start. Grid coordinates here are 1-based and are shifted by one to index
 * myManager.o_GameTiles. The class also shows gear from Main's six equipment slots and counts the
 * drops collected in a run.
 */
#pragma warning disable 168
#pragma warning disable 219
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using DC;

public class Player : MonoBehaviour {

	[HideInInspector] public int Depth;
	
	public GameObject myShield;
	public GameObject myWeapon;

	public GameObject holder;

	/// <summary>
	/// Set while an order is running; Update starts no new order until FinishOrder clears it.
	/// </summary>
	bool isMoving = false;
	bool followingOrder = false;

	public DCManager myManager;
	
	public int playerPosX = 4;	
	public int playerPosY = 1;

	bool goRight = true;

	/// <summary>
	/// Number of path entries the current order uses, start included: the full path length, or one
	/// less when the target tile is hit rather than entered.
	/// </summary>
	int toMoveNumbers;

	/// <summary>
	/// Target cell of the current order, kept so TryBreak can hit it after the tween ends.
	/// </summary>
	int xTile;
	int yTile;

	/// <summary>
	/// Per-run drop counters, zeroed by Init and raised by GetDrop and GetDropMob.
	/// </summary>
	[HideInInspector] public int d_Iron;
	[HideInInspector] public int d_Copper;
	[HideInInspector] public int d_Silver;
	[HideInInspector] public int d_Gold;
	[HideInInspector] public int d_Mithril;

	[HideInInspector] public int d_Blood;
	[HideInInspector] public int d_Sulfur;
	[HideInInspector] public int d_Mercury;
	[HideInInspector] public int d_Ectoplasm;
	[HideInInspector] public int d_Tooth;

	DC.SearchNode pathFound;
	
	/// <summary>
	/// Route cells from TracePath in 1-based grid coordinates; index 0 is the player's starting
	/// cell.
	/// </summary>
	[HideInInspector] public List<int> aPathX = new List<int>();
	[HideInInspector] public List<int> aPathY = new List<int>();
	/// <summary>
	/// Direction code per route entry: 0 for the start, 1 for +X, 3 for -X, 4 for +Y, 2 for -Y.
	/// </summary>
	[HideInInspector] public List<int> aDir = new List<int>();
	
	/// <summary>
	/// Local positions of the tiles to walk through, handed to the DOTween path.
	/// </summary>
	[HideInInspector] public List<Vector3> inMovePos = new List<Vector3>();

	string oldPos;
	string actualPos;

	DC.typeTile typeOfTile;

	public Animator anim;

	/// <summary>
	/// Pending orders as four parallel lists; entries at the same index form one order and are
	/// added and removed together.
	/// </summary>
	[HideInInspector] public List<int> moveOrderX = new List<int>();
	[HideInInspector] public List<int> moveOrderY = new List<int>();
	[HideInInspector] public List<typeTile> moveOrderType = new List<typeTile>();
	[HideInInspector] public List<int> moveOnly = new List<int>();
	
	bool isTile = false;

	/// <summary>
	/// Seconds of tween per walked cell.
	/// </summary>
	float smoothMove = 0.1f;

	void Start ()
	{
		Init();
	}

    void Update()
    {
		// isMoving is set before DigTO, so a tween spanning many frames does not restart the same
		// order.
		if(moveOrderX.Count > 0 & !isMoving)
		{
			isMoving = true;
			DigTO(moveOrderX[0],moveOrderY[0],moveOrderType[0],moveOnly[0]);
		}
    }

	/// <summary>
	/// Puts the player back on cell (4,1) and empties the order queue, route and counters; Start
	/// calls it. The weapon and shield DOTween animations are rewound to their start and held
	/// paused.
	/// </summary>
	public void Init()
	{
		isTile = false;

		playerPosX = 4;	
		playerPosY = 1;
		Depth = 0;
		
		pathFound = null;
		
		aPathX.Clear();
		aPathY.Clear();
		
		moveOrderX.Clear();
		moveOrderY.Clear();
		moveOrderType.Clear();
		moveOnly.Clear();
		
		aDir.Clear();
		
		inMovePos.Clear();
		
		isMoving = false;
		goRight = true;
		
		toMoveNumbers = 0;
		
		xTile = 0;
		yTile = 0;
		
		d_Iron = 0;
		d_Copper = 0;
		d_Silver = 0;
		d_Gold = 0;
		d_Mithril = 0;
		
		d_Blood = 0;
		d_Sulfur = 0;
		d_Mercury = 0;
		d_Ectoplasm = 0;
		d_Tooth = 0;

		myWeapon.GetComponent<DOTweenAnimation>().DORestart(false);
		myWeapon.GetComponent<DOTweenAnimation>().DOPause();

		myShield.GetComponent<DOTweenAnimation>().DORestart(false);
		myShield.GetComponent<DOTweenAnimation>().DOPause();
	}

	/// <summary>
	/// Tints the weapon sprite with the color of an equipped sword or mace; if several slots
	/// qualify, the last of the six wins.
	/// </summary>
	public void recolorSword()
	{
		for(int g=0;g<6;g++)
		{
			if(Main.equiped[g] & Main.myEquipType[g] == (int)equipType.Sword)
			{
				myWeapon.GetComponent<SpriteRenderer>().color = Main.colorEquip[Main.myEquipcolor[g]];
			}
			else if(Main.equiped[g] & Main.myEquipType[g] == (int)equipType.Mace)
			{
				myWeapon.GetComponent<SpriteRenderer>().color = Main.colorEquip[Main.myEquipcolor[g]];
			}
		}
	}

	/// <summary>
	/// 0 and 1 pick a skin; any other value changes nothing.
	/// </summary>
	public void ShowSkin(int numi)
	{
		switch(numi)
		{
			case 0:
				holder.GetComponent<ReSkinAnimation>().ReSkin("Warrior");
			break;
			
			case 1:
				holder.GetComponent<ReSkinAnimation>().ReSkin("Rogue");
			break;
		}
	}

	/// <summary>
	/// Both objects are activated first and hidden again only if no equipped slot supplies them, in
	/// which case their durability in Main is zeroed. Later slots overwrite earlier ones of the
	/// same kind, and a weapon slot also sets Main's weapon type and level.
	/// </summary>
	public void showEquip()
	{
		myShield.SetActive(true);
		myWeapon.SetActive(true);

		bool shieldNOT = true;
		bool weaponNOT = true;

		for(int c=0;c<6;c++)
		{
			if(Main.equiped[c] & Main.myEquipType[c] == (int)equipType.Shield)
			{
				shieldNOT = false;

				myShield.GetComponent<SpriteRenderer>().sprite = GameData.shields[Main.myEquipSubType[c]];
				myShield.GetComponent<SpriteRenderer>().color = Main.colorEquip[Main.myEquipcolor[c]];
				Main.ShieldDurability = Main.durability[c];
			}
			else if(Main.equiped[c] & Main.myEquipType[c] == (int)equipType.Sword)
			{
				myWeapon.GetComponent<SpriteRenderer>().sprite = GameData.swords[Main.myEquipSubType[c]];
				myWeapon.GetComponent<SpriteRenderer>().color = Main.colorEquip[Main.myEquipcolor[c]];
				Main.WeaponDurability = Main.durability[c];
				Main.typeWeapon = (int)equipType.Sword;
				Main.levelWeapon = Main.level[c];
				
				weaponNOT = false;
			}
			else if(Main.equiped[c] & Main.myEquipType[c] == (int)equipType.Mace)
			{
				myWeapon.GetComponent<SpriteRenderer>().sprite = GameData.maces[Main.myEquipSubType[c]];
				myWeapon.GetComponent<SpriteRenderer>().color = Main.colorEquip[Main.myEquipcolor[c]];
				Main.WeaponDurability = Main.durability[c];
				Main.typeWeapon = (int)equipType.Mace;
				Main.levelWeapon = Main.level[c];
				
				weaponNOT = false;
			}
		}

		if(shieldNOT)
		{
			myShield.SetActive(false);
			Main.ShieldDurability = 0;
		}
		
		if(weaponNOT)
		{
			myWeapon.SetActive(false);
			Main.WeaponDurability = 0;
		}
	}

	public void UnShowEquip()
	{
		myShield.SetActive(false);
		myWeapon.SetActive(false);
	}

	public void ApplyLocX(int newX)
	{
		playerPosX = newX;
	}
	
	public void ApplyLocY(int newY)
	{
		// Depth counts from Main.BaseDepth: newY 5 with BaseDepth 10 gives 13, and points refresh
		// only when that beats the stored value.
		if(newY+Main.BaseDepth-2 > Main.Depth)
		{
			Main.Depth = (newY+Main.BaseDepth-2);
			UIGame.Instance.RefreshPoints();
		}

		// The stored row is one less than newY.
		playerPosY = newY - 1;
		anim.SetBool("isWalking",false);
		myManager.SendMessage("Deeper");
	}
	
	/// <summary>
	/// Only enqueues; Update starts the order later. move 1 means hit the target tile from the cell
	/// before it, and 0 means walk onto it.
	/// </summary>
	public void MoveTO(int x, int y,typeTile type,int move)
	{
		moveOrderX.Add(x);
		moveOrderY.Add(y);
		moveOrderType.Add(type);
		moveOnly.Add(move);
	}
	
	public void DigTO(int x, int y,typeTile type,int move)
	{
		// Facing is set by flipping scale.x: 1 when the target column is left of the player, -1
		// otherwise, including the same column.
		if(playerPosX > x)
		{
			Vector3 newS = transform.localScale;
			newS.x = 1;
			transform.localScale = newS;
			goRight = true;
		}
		else
		{
			Vector3 newS = transform.localScale;
			newS.x = -1;
			transform.localScale = newS;
			goRight = false;
		}
		
		typeOfTile = type;
		
		// TracePath fills aPathX/aPathY, then toMoveNumbers drops the last cell for a tile target.
		// A 4-entry route with move 1 gives 3: entries 1 and 2 are walked and the target at entry
		// 3 is hit from entry 2.
		TracePath(x,y);
		
		toMoveNumbers = aPathX.Count - move;
		
		if(move == 1)
		{
			isTile = true;
		}
		else
		{
			isTile = false;
		}
		
		xTile = x;
		yTile = y;
		
		checkPath();
	}
	
	void checkPath()
	{
		// An empty route (target is the current cell, or no route exists) ends the order without
		// moving.
		if(aPathX.Count!=0)
		{
			// Index 0 is the cell the player stands on, so collection starts at 1; o_GameTiles is
			// 0-based, hence the -1s.
			for(int b=1;b<toMoveNumbers;b++)
			{
				inMovePos.Add(myManager.o_GameTiles[aPathX[b]-1,aPathY[b]-1].transform.localPosition);
			}
			
			// The logical position jumps to the last walked cell before the tween starts, so the
			// next route search begins there.
			playerPosX = aPathX[toMoveNumbers-1];
			playerPosY = aPathY[toMoveNumbers-1];
			
			if(playerPosY-2 > Main.Depth)
			{
				Main.Depth = (playerPosY-2);
				UIGame.Instance.RefreshPoints();
			}
			
			MovePlayer(smoothMove);
		}
		else
		{
			FinishOrder();
		}
	}
	
	/// <summary>
	/// Tween time scales with the number of cells: 3 cells at 0.1 give 0.3 s. With nothing to walk,
	/// a tile target is struck at once, which is the case when the player already stands next to
	/// it.
	/// </summary>
	void MovePlayer(float time)
	{
		if(inMovePos.Count>0)
		{
			anim.SetBool("isWalking",true);
			
			Vector3[] newNpath = new Vector3[inMovePos.Count];
			
			for(int x=0;x<inMovePos.Count;x++)
			{
				newNpath[x] = inMovePos[x];
			}
			
			float newTime = time*inMovePos.Count;
			
			AudioController.Play("Walk");
			
			// FinishmoveEnd runs when the tween ends and closes the order.
			transform.DOLocalPath(newNpath,newTime,PathType.Linear,PathMode.Full3D,10,null).OnComplete(FinishmoveEnd);
		}
		else if(isTile)
		{
			// goIdle is set and cleared in the same call before the attack starts.
			anim.SetBool("goIdle",true);
			anim.SetBool("goIdle",false);
			anim.SetBool("isAttacking",true);

			if(!Main.GameOver)
			{
				TryBreak(xTile,yTile);
			}

			FinishOrder();
		}
	}

	/// <summary>
	/// Invoked by TryBreak half a second after a hit to end the attack animation.
	/// </summary>
	void EndAnim()
	{
		anim.SetBool("isAttacking",false);
	}
	
	/// <summary>
	/// Runs when the walk tween completes: a tile target is struck unless the game is over,
	/// otherwise the walk stops. The order ends either way.
	/// </summary>
	void FinishmoveEnd()
	{
		if(isTile & !Main.GameOver)
		{
			anim.SetBool("isAttacking",true);
			TryBreak(xTile,yTile);
		}
		else
		{
			AudioController.Play("Walk");
			anim.SetBool("isWalking",false);
		}
		
		FinishOrder();
	}

	/// <summary>
	/// Removes the head order from all four lists; clearing isMoving lets a following Update start
	/// the next one.
	/// </summary>
	void FinishOrder()
	{
		moveOrderType.RemoveAt(0);
		moveOrderX.RemoveAt(0);
		moveOrderY.RemoveAt(0);
		moveOnly.RemoveAt(0);
		
		isMoving = false;
	}
	
	/// <summary>
	/// Asks PathFinder for a route over Main.myWorld and copies it into aPathX, aPathY and aDir. A
	/// diagonal first step is split into two straight steps through a free corner cell, trying the
	/// horizontal corner first. If neither corner is free, the lists stay empty. Example: (4,1) to
	/// (5,2) with (5,1) free gives (4,1),(5,1),(5,2).
	/// </summary>
	void TracePath(int tileX,int tileY)
	{
		pathFound = null;
		
		aPathX.Clear();
		aPathY.Clear();
		aDir.Clear();
		
		inMovePos.Clear();
		
		// Asking for the current cell leaves the lists empty.
		if(playerPosX != tileX || playerPosY != tileY)
		{
			pathFound = PathFinder.FindPath (Main.myWorld, new Point3D(playerPosX,playerPosY,0), new Point3D(tileX,tileY,0));
			
			if(pathFound != null)
			{
				aPathX.Clear();
				aPathY.Clear();
				aDir.Clear();
				
				int nSteps = 0;
				
				// goDiagonal records that a corner cell was inserted at index 1; skip abandons the
				// route.
				bool goDiagonal = false;
				bool skip = false;
				
				int GoX = pathFound.next.position.X - pathFound.position.X;
				int GoY = pathFound.next.position.Y - pathFound.position.Y;
				
				int GoXa = Mathf.Abs(GoX);
				int GoYa = Mathf.Abs(GoY);
				
				if(GoXa == 1 && GoYa == 1)
				{
					if(Main.myWorld.PositionIsFree(new Point3D(playerPosX+GoX,playerPosY,0)))
					{
						aPathX.Add(playerPosX);
						aPathY.Add(playerPosY);
						aDir.Add(0);
						
						aPathX.Add(playerPosX+GoX);
						aPathY.Add(playerPosY);
						
						if(GoX==1)
						{
							aDir.Add(1);
						}
						else
						{
							aDir.Add(3);
						}
						
						goDiagonal = true;
						nSteps ++;
					}
					else if(Main.myWorld.PositionIsFree(new Point3D(playerPosX,playerPosY+GoY,0)))
					{
						aPathX.Add(playerPosX);
						aPathY.Add(playerPosY);
						aDir.Add(0);
						
						aPathX.Add(playerPosX);
						aPathY.Add(playerPosY+GoY);
						
						if(GoY==1)
						{
							aDir.Add(4);
						}
						else
						{
							aDir.Add(2);
						}
						
						goDiagonal = true;
						nSteps ++;
					}
					else
					{
						skip = true;
						pathFound = null;
					}
				}
				
				if(!skip)
				{
					if(goDiagonal)
					{
						pathFound = pathFound.next;
						
						// Direction of the second half of the diagonal, measured from the corner
						// cell.
						GoX = pathFound.position.X - aPathX[1];
						GoY = pathFound.position.Y - aPathY[1];
						
						aPathX.Add(pathFound.position.X);
						aPathY.Add(pathFound.position.Y);
		
						if(GoX==1)
						{
							aDir.Add(1);
						}
						else if(GoX==-1)
						{
							aDir.Add(3);
						}
						else if(GoY==1)
						{
							aDir.Add(4);
						}
						else
						{
							aDir.Add(2);
						}

						nSteps ++;
					}
					else
					{
						aPathX.Add(playerPosX);
						aPathY.Add(playerPosY);
						aDir.Add(0);

						pathFound = pathFound.next;

						GoX = pathFound.position.X - playerPosX;
						GoY = pathFound.position.Y - playerPosY;
						
						aPathX.Add(pathFound.position.X);
						aPathY.Add(pathFound.position.Y);
						
						if(GoX==1)
						{
							aDir.Add(1);
						}
						else if(GoX==-1)
						{
							aDir.Add(3);
						}
						else if(GoY==1)
						{
							aDir.Add(4);
						}
						else
						{
							aDir.Add(2);
						}
						
						nSteps ++;
					}

					// Each later step is compared with the previous entry at index nSteps.
					// Direction codes test X before Y, and only the first step is split.
					while (pathFound.next != null)
					{
						pathFound = pathFound.next;
						
						GoX = pathFound.position.X - aPathX[nSteps];
						GoY = pathFound.position.Y - aPathY[nSteps];
						
						aPathX.Add(pathFound.position.X);
						aPathY.Add(pathFound.position.Y);
						
						nSteps++;
						
						if(GoX==1)
						{
							aDir.Add(1);
						}
						else if(GoX==-1)
						{
							aDir.Add(3);
						}
						else if(GoY==1)
						{
							aDir.Add(4);
						}
						else
						{
							aDir.Add(2);
						}
					} 
				}
			}
		}
	}

	/// <summary>
	/// x and y arrive 1-based and are shifted for o_GameTiles. The action follows the type stored
	/// by DigTO and runs only if the tile carries the matching component; Empty and Hard do
	/// nothing. EndAnim is scheduled in every case.
	/// </summary>
	void TryBreak(int x, int y) 
	{
		x--;
		y--;
		
		switch(typeOfTile) 
		{
			case typeTile.Empty:
			break;
			
			case typeTile.Wood:
				if(myManager.o_GameTiles[x,y].GetComponent<Wood> ()) 
				{
					myManager.o_GameTiles[x,y].GetComponent<Wood> ().GotHit();
				}
			break;

			case typeTile.Mineral:
				if(myManager.o_GameTiles[x,y].GetComponent<Mineral> ()) 
				{
					myManager.o_GameTiles[x,y].GetComponent<Mineral> ().GotHit();
				}
			break;
			
			case typeTile.Hard:
			break;
			
			case typeTile.Mob:
				if(myManager.o_GameTiles[x,y].GetComponent<Mob> ()) 
				{
					myManager.o_GameTiles[x,y].GetComponent<Mob> ().GotHit();
				}
			break;
			
			case typeTile.Item:
				if(myManager.o_GameTiles[x,y].GetComponent<Pickup> ()) 
				{
					myManager.o_GameTiles[x,y].GetComponent<Pickup> ().GetItem();
				}
			break;
		}
		
		Invoke("EndAnim",0.5f);
	}

	/// <summary>
	/// Counts one ore drop; values not listed change nothing.
	/// </summary>
	public void GetDrop(typeDrop myDrop)
	{
		switch(myDrop)
		{
			case typeDrop.Iron:
				d_Iron++;
			break;
			
			case typeDrop.Copper:
				d_Copper++;
			break;
			
			case typeDrop.Silver:
				d_Silver++;
			break;
			
			case typeDrop.Gold:
				d_Gold++;
			break;
			
			case typeDrop.Mithril:
				d_Mithril++;
			break;
		}
	}
	
	/// <summary>
	/// Counts one mob drop the same way.
	/// </summary>
	public void GetDropMob(typeDropMob myDrop)
	{
		switch(myDrop)
		{
			case typeDropMob.Blood:
				d_Blood++;
			break;
			
			case typeDropMob.Mercury:
				d_Mercury++;
			break;
			
			case typeDropMob.Ectoplasm:
				d_Ectoplasm++;
			break;
			
			case typeDropMob.Sulfur:
				d_Sulfur++;
			break;
			
			case typeDropMob.Tooth:
				d_Tooth++;
			break;
		}
	}
}
