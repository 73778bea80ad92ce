/*
 * Punches the position upward by 32 units times force, over 0.2 s times force; force 2 gives 64
 * units over 0.4 s.
 */
using DG.Tweening;
using UnityEngine;

public class ShakeCam : MonoBehaviour
{
    public void ShakeMe(int force)
    {
        // Completing the previous "Shake" tween first keeps its offset from adding to the new one.
        DOTween.Complete("Shake", false);
        base.gameObject.transform.DOPunchPosition(new Vector3(0f, 32f * force, 0f), 0.2f * force, 10, 90f, true).SetId<Tweener>("Shake");
    }
}
