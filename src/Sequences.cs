/*
 * After a one-second wait, Start builds one DOTween sequence that moves, turns and recolours the
 * cube, and the whole sequence repeats forever in yoyo fashion.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Sequences : MonoBehaviour
{
    public Transform cube;
    public float duration = 4;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);

        Sequence s = DOTween.Sequence();
        // With duration 4, the move runs from 0 to 4s, the turn goes out and back over 0 to 4s,
        // and the yellow fade runs from 2 to 4s.
        s.Append(cube.DOMoveX(6, duration).SetRelative().SetEase(Ease.InOutQuad))
         .Insert(0, cube.DORotate(new Vector3(0, 45, 0), duration / 2)
             .SetEase(Ease.InQuad)
             .SetLoops(2, LoopType.Yoyo))
         .Insert(duration / 2, cube.GetComponent<Renderer>().material.DOColor(Color.yellow, duration / 2))
         .SetLoops(-1, LoopType.Yoyo);
    }
}
