/*
 * Bobs the object along local Y, 20 units down and back, in an endless linear yoyo tween.
 * InitScroll sets a fixed base position. StartScroll kills any stored tween before making a new
 * one, and StopScroll kills it the same way.
 */
using DG.Tweening;
using UnityEngine;

public class ScrollTiles : MonoBehaviour
{
    public DCManager myManager;

    private Vector3 currentBase;

    public float ScrollSpeed = 1f;

    private Tween myTween;

    public void InitScroll()
    {
        this.currentBase = new Vector3(540f, 960f, -10f);
        base.transform.position = this.currentBase;
    }

    public void StartScroll()
    {
        TweenExtensions.Kill(this.myTween, true);
        // Each leg lasts 1/ScrollSpeed seconds, so a ScrollSpeed of 2 gives half a second per leg.
        this.myTween = base.transform.DOLocalMoveY(-20f, 1f / this.ScrollSpeed, true).SetRelative<Tweener>(true).SetLoops<Tweener>(-1, LoopType.Yoyo).SetEase<Tweener>(Ease.Linear);
    }

    public void StopScroll()
    {
        TweenExtensions.Kill(this.myTween, true);
    }

    private void Update()
    {
    }
}
