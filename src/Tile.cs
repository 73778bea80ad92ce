/*
 * Holds a grid cell's 1-based coordinates, hardness, type and cover; ClearTile hides the cover
 * once and marks the cell uncovered.
 */
using UnityEngine;

public class Tile : MonoBehaviour {

	public int locX;
	public int locY;

	public GameObject cover;

	public int hardness;

	public bool covered = true;

	public DC.typeTile myType;

	public Tile()
	{
		locX = 0;
		locY = 0;
		
		covered = true;
		
		hardness = 0;
		
		myType = DC.typeTile.Empty;
	}

	public void ClearTile()
	{
		if(covered)
		{
			cover.SetActive(false);
			covered = false;
		}
	}
}
