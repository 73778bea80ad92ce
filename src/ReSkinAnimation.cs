/*
 * Replaces each renderer's sprite with the sprite of the same name from the sheet loaded at
 * Resources/SpriteR/Characters/ plus the given name. Frames therefore match by name across sheets.
 */
using System;
using UnityEngine;

public class ReSkinAnimation : MonoBehaviour
{
    public SpriteRenderer[] mySprites;

    public void ReSkin(string spriteSheetName)
    {
        Sprite[] spriteArray = Resources.LoadAll<Sprite>("SpriteR/Characters/" + spriteSheetName);
        for (int i = 0; i < this.mySprites.Length; i++)
        {
            string name = this.mySprites[i].sprite.name;
            Sprite sprite = Array.Find<Sprite>(spriteArray, (Sprite item) => item.name == name);
            // A renderer with no same-named sprite in the sheet keeps its current one.
            if (sprite)
            {
                this.mySprites[i].sprite = sprite;
            }
        }
    }
}
