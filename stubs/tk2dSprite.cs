// Stand-in for 2D Toolkit's sprite component (tk2dSprite): it keeps the sprite id; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;
}
