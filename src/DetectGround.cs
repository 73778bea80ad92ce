/*
 * Relays tile coordinates received through SendMessage to the assigned Player as ApplyLocX and
 * ApplyLocY messages.
 */
using UnityEngine;

public class DetectGround : MonoBehaviour
{
    public Player myPlayer;

    public void SendLocX(int X)
    {
        this.myPlayer.SendMessage("ApplyLocX", X);
    }

    public void SendLocY(int Y)
    {
        this.myPlayer.SendMessage("ApplyLocY", Y);
    }
}
