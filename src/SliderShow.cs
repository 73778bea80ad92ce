/*
 * Plays one relative punch on Start, tagged "giggle", so a Giggle.Bounce call can complete it
 * early.
 */
using DG.Tweening;
using UnityEngine;

public class SliderShow : MonoBehaviour
{
    private void Start()
    {
        base.gameObject.transform.DOPunchPosition(new Vector3(-20f, 20f, 0f), 0.5f, 10, 1f, true).SetRelative<Tweener>(true).SetId<Tweener>("giggle");
    }
}
