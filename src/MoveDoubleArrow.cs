/*
 * Loops a sequence forever. Each loop waits two seconds, then moves the object 50 units right and
 * 50 back, half a second each. The relative moves bring it back to its start.
 */
using DG.Tweening;
using UnityEngine;

public class MoveDoubleArrow : MonoBehaviour
{
    private Transform[] myPath = new Transform[3];

    public void Start()
    {
        this.StartMove();
    }

    public void StartMove()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.SetLoops<Sequence>(-1).Append(base.gameObject.GetComponent<RectTransform>().DOLocalMoveX(50f, 0.5f, true).SetRelative<Tweener>(true)).Append(base.gameObject.GetComponent<RectTransform>().DOLocalMoveX(-50f, 0.5f, true).SetRelative<Tweener>(true)).PrependInterval(2f);
    }
}
