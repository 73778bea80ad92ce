/*
 * Destroys its GameObject destroyTime seconds after Start (0.2 by default).
 */
using UnityEngine;

public class Explode : MonoBehaviour
{
    public float destroyTime = 0.2f;

    private void Start()
    {
        Object.Destroy(base.gameObject, this.destroyTime);
    }
}
