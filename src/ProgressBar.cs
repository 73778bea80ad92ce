/*
 * Animates a level progress bar from zero to a target fill. FillMeUp resets the bar and labels,
 * then either runs FillImage or, when stopFill is set, jumps to FinishFill. FillImage eases
 * fillAmount toward the target, and setting stopFill mid-animation ends it through FinishFill.
 * Both endings show BackHome unless an unlock is being shown. A target of exactly 1 plays LevelUp
 * and shows StarDrop.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    [SerializeField]
    private Image ProgressImg;

    public TextMeshProUGUI LvlA;

    public TextMeshProUGUI LvlB;

    public GameObject BackHome;

    public GameObject StarDrop;

    public GameObject invisibleButton;

    public float duration;

    private bool isShowUnlock;

    public bool stopFill;

    private float MAX;

    private void FinishFill()
    {
        this.ProgressImg.fillAmount = this.MAX;
        if (this.MAX == 1f)
        {
            AudioController.Play("LevelUp");
            this.StarDrop.SetActive(true);
        }
        if (!this.isShowUnlock)
        {
            this.BackHome.SetActive(true);
        }
    }

    private IEnumerator FillImage(Image target, float maxFill)
    {
        // Overwrites duration, so the animation always lasts about one second, whatever the
        // inspector value.
        this.duration = 1f;
        if (target == null)
        {
            yield break;
        }
        float fillAmount = target.fillAmount;
        float nextMark = 1f;
        float nextLvl = Main.PlayerLvl + 1;
        float lvlProgress = 1f;
        // i grows by frame time divided by duration from 0 to 1, and SmoothStep eases the fill
        // from its starting value to maxFill.
        for (float i = 0f; i <= 1f; i += Time.deltaTime / this.duration)
        {
            if (target == null)
            {
                yield break;
            }
            float fill = Mathf.SmoothStep(fillAmount, maxFill, i);
            target.fillAmount = fill;
            lvlProgress = fill * nextLvl;
            if (lvlProgress >= nextMark)
            {
                nextMark = lvlProgress + 1f;
            }
            if (this.stopFill)
            {
                this.MAX = maxFill;
                // Records the target so FinishFill can snap the bar to it 0.1 s later.
                base.Invoke("FinishFill", 0.1f);
                yield break;
            }
            yield return null;
        }
        if (!this.isShowUnlock)
        {
            this.BackHome.SetActive(true);
        }
        AudioController.Stop("Progress");
        // Exact comparison: only a maxFill of exactly 1 counts as a level-up.
        if (maxFill == 1f)
        {
            AudioController.Play("LevelUp");
            this.StarDrop.SetActive(true);
        }
    }

    public void FillMeUp(float maxFill, bool showUnlock)
    {
        base.gameObject.SetActive(true);
        this.ProgressImg.fillAmount = 0f;
        this.isShowUnlock = showUnlock;
        this.BackHome.SetActive(false);
        this.LvlA.text = Main.mainTXT[17] + "1";
        this.LvlB.text = Main.mainTXT[17] + (Main.PlayerLvl + 1);
        if (!this.stopFill)
        {
            base.StartCoroutine(this.FillImage(this.ProgressImg, maxFill));
        }
        else
        {
            this.MAX = maxFill;
            base.Invoke("FinishFill", 0.1f);
        }
    }

    public void Reset()
    {
        this.BackHome.SetActive(false);
        base.gameObject.SetActive(false);
        // Re-reads the Image from this object, replacing the serialized reference. Unity also
        // calls a method named Reset in the editor when the component is added or reset.
        this.ProgressImg = base.gameObject.GetComponent<Image>();
        this.ProgressImg.fillAmount = 0f;
    }
}
