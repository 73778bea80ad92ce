/*
 * When a collider tagged TileCollider enters this trigger, sends it this tile's locX and locY
 * through SendMessage, which reaches receivers such as DetectGround's SendLocX and SendLocY.
 */
using UnityEngine;

public class DetectPlayer : MonoBehaviour
{
    public Tile myTile;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "TileCollider")
        {
            coll.gameObject.SendMessage("SendLocX", this.myTile.locX);
            coll.gameObject.SendMessage("SendLocY", this.myTile.locY);
        }
    }
}
