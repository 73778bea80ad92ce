/*
 * A cleared grid cell: clicking it walks the player there, and explosions pass over it.
 */
using UnityEngine;
using DC;
using DG.Tweening;

public class Empty : Tile {

	public GameObject myPlayer;
	
	void OnMouseDown()
	{
		if ((!covered & !Main.cantClick)) 
		{
            DOTween.Complete("tile");
			myPlayer.GetComponent<Player>().MoveTO(locX,locY,myType,0);

		}
	}

	public void GoExplode()
	{
	}	


}
