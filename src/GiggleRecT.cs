/*
 * Same punch as Giggle, but on the RectTransform's anchored position and under its own id
 * "giggle2".
 */
using DG.Tweening;
using UnityEngine;

public class GiggleRecT : MonoBehaviour
{
    public void Bounce()
    {
        DOTween.Complete("giggle2", false);
        base.gameObject.GetComponent<RectTransform>().DOPunchAnchorPos(new Vector3(-20f, 20f, 0f), 0.5f, 10, 1f, true).SetRelative<Tweener>(true).SetId<Tweener>("giggle2");
    }
}
