using UnityEngine;

public class DetectPlayer : MonoBehaviour
{
    public Tile myTile;

    public DetectPlayer()
    {
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Only objects tagged TileCollider receive this tile's coordinates, sent by name as
        // SendLocX, then SendLocY.
        if (((Component)coll).gameObject.tag == "TileCollider")
        {
            int num = this.myTile.locX;
            int num1 = this.myTile.locY;
            ((Component)coll).gameObject.SendMessage("SendLocX", num);
            ((Component)coll).gameObject.SendMessage("SendLocY", num1);
        }
    }
}
