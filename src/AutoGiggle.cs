/*
 * Starting two seconds after Start, punches the object's position every four seconds.
 */
using DG.Tweening;
using UnityEngine;

public class AutoGiggle : MonoBehaviour
{
    private void repeatGigle()
    {
        base.gameObject.transform.DOPunchPosition(new Vector3(-5f, 5f, 0f), 0.5f, 10, 1f, true).SetRelative<Tweener>(true);
    }

    private void Start()
    {
        // InvokeRepeating finds the method by its string name, so renaming repeatGigle stops the
        // shake.
        base.InvokeRepeating("repeatGigle", 2f, 4f);
    }
}
