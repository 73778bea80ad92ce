/*
 * Spawns the debris effect GameData.particuleFX[19] half a second after Start, and destroys itself
 * after destroyTime (0.6 s by default).
 */
using System;
using UnityEngine;

public class ExplodeIce : MonoBehaviour
{
    public float destroyTime = 0.6f;

    private void ShowDebris()
    {
        UnityEngine.Object.Instantiate(GameData.particuleFX[19], base.transform.position, Quaternion.identity);
    }

    private void Start()
    {
        // A destroyTime below 0.5 would destroy the object before the invoke runs, so no debris
        // would appear.
        base.Invoke("ShowDebris", 0.5f);
        UnityEngine.Object.Destroy(base.gameObject, this.destroyTime);
    }
}
