/*
 * Plays a relative position punch on Bounce. Completing tweens with id "giggle" first keeps
 * repeated bounces from stacking offsets, and this also completes SliderShow's tween, which shares
 * that id.
 */
using DG.Tweening;
using UnityEngine;

public class Giggle : MonoBehaviour
{
    public void Bounce(int kil)
    {
        DOTween.Complete("giggle", false);
        base.gameObject.transform.DOPunchPosition(new Vector3(-20f, 20f, 0f), 0.5f, 10, 1f, true).SetRelative<Tweener>(true).SetId<Tweener>("giggle");
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
