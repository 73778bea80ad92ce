/*
 * Fills an unlock popup with a title, name, detail text and icon chosen by type: 1 for a location,
 * 2 for a reward, anything else for a gem. Reward popups also add the reward to Main's totals, so
 * each call with type 2 grants it again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UnlockInfo : MonoBehaviour 
{
	[SerializeField] private TextMeshProUGUI UnlockTitleTXT;
	[SerializeField] private TextMeshProUGUI UnlockNameTXT;
	[SerializeField] private TextMeshProUGUI UnlockDetailTXT;
	
	[SerializeField] private GameObject T_Item;

	public void UpdateInfo(int type,int numi)
	{
		if(type == 1)
		{
			UnlockTitleTXT.text = Main.UnlockTXT[0];
			
			// Location n takes name UnlockTXT[n+1], detail UnlockTXT[n+4] and icon location[n-1];
			// a numi outside 1 to 3 sets only the title.
			switch(numi)
			{
				case 1:
					UnlockNameTXT.text = Main.UnlockTXT[2];
					UnlockDetailTXT.text = Main.UnlockTXT[5];
					
					T_Item.GetComponent<Image>().sprite = GameData.location[numi-1];
				break;
				
				case 2:
					UnlockNameTXT.text = Main.UnlockTXT[3];
					UnlockDetailTXT.text = Main.UnlockTXT[6];
					
					T_Item.GetComponent<Image>().sprite = GameData.location[numi-1];
				break;
				
				case 3:
					UnlockNameTXT.text = Main.UnlockTXT[4];
					UnlockDetailTXT.text = Main.UnlockTXT[7];
					
					T_Item.GetComponent<Image>().sprite = GameData.location[numi-1];
				break;
			}
		}
		else if(type == 2)
		{
			UnlockTitleTXT.text = Main.UnlockTXT[8];
			
			switch(numi)
			{
				case 1:
					UnlockNameTXT.text = Main.UnlockTXT[9];
					UnlockDetailTXT.text = Main.UnlockTXT[10];
					
					T_Item.GetComponent<Image>().sprite = GameData.rewards[0];
					
					// Reward 1 adds 100 cash with no cap.
					Main.TotalCash += 100;
				break;
				
				case 2:
					UnlockNameTXT.text = Main.UnlockTXT[11];
					UnlockDetailTXT.text = "10 "+Main.UnlockTXT[12];
					
					T_Item.GetComponent<Image>().sprite = GameData.rewards[1];
					
					// Each of the five mob materials rises by 10 and is clamped at 99: 95 becomes
					// 99, not 105.
					Main.TotalBlood += 10;
					if(Main.TotalBlood > 99){Main.TotalBlood = 99;}
					Main.TotalMercury += 10;
					if(Main.TotalMercury > 99){Main.TotalMercury = 99;}
					Main.TotalEctoplasm += 10;
					if(Main.TotalEctoplasm > 99){Main.TotalEctoplasm = 99;}
					Main.TotalSulfur += 10;
					if(Main.TotalSulfur > 99){Main.TotalSulfur = 99;}
					Main.TotalTooth += 10;
					if(Main.TotalTooth > 99){Main.TotalTooth = 99;}
				break;
				
				case 3:
					UnlockNameTXT.text = Main.UnlockTXT[11];
					UnlockDetailTXT.text = "20 "+Main.UnlockTXT[12];
					
					T_Item.GetComponent<Image>().sprite = GameData.rewards[1];
					
					Main.TotalBlood += 20;
					if(Main.TotalBlood > 99){Main.TotalBlood = 99;}
					Main.TotalMercury += 20;
					if(Main.TotalMercury > 99){Main.TotalMercury = 99;}
					Main.TotalEctoplasm += 20;
					if(Main.TotalEctoplasm > 99){Main.TotalEctoplasm = 99;}
					Main.TotalSulfur += 20;
					if(Main.TotalSulfur > 99){Main.TotalSulfur = 99;}
					Main.TotalTooth += 20;
					if(Main.TotalTooth > 99){Main.TotalTooth = 99;}
				break;
			}
		}
		else
		{
			UnlockTitleTXT.text = Main.UnlockTXT[1];
			
			// Gem texts sit at numi+1, and the icon is at numi+2 in runes.
			UnlockNameTXT.text = Main.gemName[numi+1];
			UnlockDetailTXT.text = Main.gemExplain[numi+1];
			
			T_Item.GetComponent<Image>().sprite = GameData.runes[numi+2];	
		}
	}
}
