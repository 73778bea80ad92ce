/*
 * A progress bar that adds up fractions from 0 to 1, shows the total as a percentage and shakes on
 * each change.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class FillUp : MonoBehaviour {

	[SerializeField] private Image FillImg;
	[SerializeField] private GameObject CompleteEffect;
    [SerializeField] private GameObject LuckyEffect;
  [SerializeField] private TextMeshProUGUI txtPurcent;
  public float myTotalFill;

  public void InitMe()
  {

    txtPurcent.text = "0%";
    myTotalFill = 0;
    FillImg.fillAmount = myTotalFill;
  }
	public void FillMe(float purcent)
	{
		myTotalFill = myTotalFill + purcent;
		// Clamps at 1; every call made while the bar is full replays the complete effect and the
		// fanfare.
		if(myTotalFill >= 1) 
		{

			myTotalFill = 1;
			CompleteEffect.SetActive(true);
      AudioController.Play("Fanfare");
		}
    // For example, 0.25 followed by 0.1 gives 0.35, shown as 35%.
    txtPurcent.text = "" + myTotalFill * 100 + "%";
		FillImg.fillAmount = myTotalFill;

      // Finishing the previous punch first keeps relative shakes from stacking.
      DOTween.Complete("giggle", false);
      gameObject.GetComponent<RectTransform>().DOPunchAnchorPos(new Vector3(-20, 20, 0), 0.5f, 10, 1, true).SetRelative(true).SetId("giggle");
	}
    public void FixedFill(int purcent)
    {

     
        txtPurcent.text = "" + purcent + "%";
        // Takes a whole percent, so 40 becomes 0.4; it does not trigger the completion effect.
        myTotalFill = purcent / 100f;
        FillImg.fillAmount = myTotalFill;
       
    }
    public void Lucky()
    {
        LuckyEffect.SetActive(true);

        DOTween.Complete("giggle", false);
        gameObject.GetComponent<RectTransform>().DOPunchAnchorPos(new Vector3(-20, 20, 0), 0.5f, 10, 1, true).SetRelative(true).SetId("giggle");
         AudioController.Play("Lucky");
    }
}
