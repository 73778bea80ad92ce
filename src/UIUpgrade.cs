/*
 * Fills the upgrade screen's three texts from Main.upgrateTXT and starts the in-app purchase
 * through MyIAPManager.
 */
using TMPro;
using UnityEngine;

public class UIUpgrade : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI t_info1;

	[SerializeField]
	private TextMeshProUGUI t_info2;

	[SerializeField]
	private TextMeshProUGUI t_info3;

	[SerializeField]
	private MyIAPManager MyIAP;

	private static UIUpgrade _instance;

	public static UIUpgrade Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType<UIUpgrade>();
			}
			return _instance;
		}
	}

	public void InitUI()
	{
		t_info1.text = Main.upgrateTXT[2];
		t_info2.text = Main.upgrateTXT[3];
		t_info3.text = Main.upgrateTXT[4];
	}

	/// <summary>
	/// Switches to the main menu state and rebuilds that UI before starting the non-consumable
	/// purchase.
	/// </summary>
	public void GoBuy()
	{
		DCManager.Instance.myState = DC.gameState.MainMenu;
		DCManager.Instance.initUI();
		MyIAP.BuyNonConsumable();
	}
}
