/*
 * Plays the anvil's hit feedback and then always asks UIForge to craft. When an item is on the
 * anvil and Main.contentGem is nonzero, the item jolts, tints orange and shows sparks, and
 * CoolDown restores its equipment colour a second later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BigAnvil : MonoBehaviour
{
	public GameObject Sparks;

	public static GameObject itemOnTheAnvil;

	private Color restoreColor;

	public void GiggleMe()
	{
		// Finishes a running jolt first, so rapid taps don't stack punches on a shifted position.
		DOTween.Complete("giggle", withCallbacks: false);
		if (itemOnTheAnvil && Main.contentGem != 0)
		{
			itemOnTheAnvil.GetComponent<RectTransform>().DOPunchAnchorPos(new Vector3(-20f, 20f, 0f), 0.5f, 10, 1f, snapping: true).SetId("giggle")
				.SetRelative(isRelative: true);
			itemOnTheAnvil.GetComponent<Image>().DOColor(new Color(1f, 0.5f, 0.3f), 0.5f);
			Sparks.SetActive(value: true);
			Invoke("CoolDown", 1f);
			UIForge.Instance.TryCraft();
		}
		else
		{
			UIForge.Instance.TryCraft();
		}
	}

	private void CoolDown()
	{
		if (itemOnTheAnvil != null)
		{
			restoreColor = Main.colorEquip[itemOnTheAnvil.GetComponent<Equipment>().equipColor];
			itemOnTheAnvil.GetComponent<Image>().DOColor(restoreColor, 0.5f);
		}
	}
}
