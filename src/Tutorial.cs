/*
 * Shows the text for tutorial step numi in up to three labels, taken from Main.tutorialTXT. Steps
 * 3, 5 and 8 fill several labels, and any other number changes nothing.
 */
using UnityEngine;
using TMPro;

public class Tutorial : MonoBehaviour 
{
	[SerializeField] private TextMeshProUGUI[] myExplain;

	public void UpdateText(int numi)
	{
		switch(numi)
		{
			case 1:
				myExplain[0].text = Main.tutorialTXT[0];
			break;
			
			case 2:
				myExplain[0].text = Main.tutorialTXT[1];
			break;
			
			case 3:
				myExplain[0].text = Main.tutorialTXT[2];
				myExplain[1].text = Main.tutorialTXT[3];
			break;
			
			case 4:
				myExplain[0].text = Main.tutorialTXT[4];
			break;
			
			case 5:
				myExplain[0].text = Main.tutorialTXT[5];
				myExplain[1].text = Main.tutorialTXT[6];
			break;
			
			case 6:
				// Step 6 takes entry 12, out of order with its neighbours.
				myExplain[0].text = Main.tutorialTXT[12];
			break;
			
			case 7:
				myExplain[0].text = Main.tutorialTXT[7];
			break;
			
			case 8:
				myExplain[0].text = Main.tutorialTXT[8];
				myExplain[1].text = Main.tutorialTXT[9];
				myExplain[2].text = Main.tutorialTXT[10];
			break;
			
			case 9:
				myExplain[0].text = Main.tutorialTXT[11];
			break;
		}
	}
}
