/*
 * Runs a codex made of several panels that are shown one at a time. InitUI fills its 21 texts from
 * Main.codexTXT and shows the first panel; next and previous step through the panels, wrapping
 * around at both ends.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIInfos : MonoBehaviour
{
    [SerializeField] GameObject[] InfosPanel = new GameObject[5];
    [SerializeField] TextMeshProUGUI[] myInfos = new TextMeshProUGUI[21];
    
	/// <summary>
	/// Index of the only visible panel; next and previous keep exactly one panel active.
	/// </summary>
	private int activePanel = 0;

    public void InitUI () {
        // Starts at 1 because panel 0 is activated at the end.
        for (int i = 1; i < InfosPanel.Length; i++)
        {
            InfosPanel[i].SetActive(false);
        }
		
		for (int i = 0; i < 21; i++)
		{
			myInfos[i].text = Main.codexTXT[i];
		}
        
        InfosPanel[0].SetActive(true);
        activePanel = 0;
    }
    
    public void next ()
    {        
        InfosPanel[activePanel].SetActive(false);
        
        activePanel++;
        
        // Wraps forward: with five panels, next from 4 returns to 0, and previous from 0 goes to
        // 4.
        if (activePanel >= InfosPanel.Length)
        {
            activePanel = 0;
        }
        
        InfosPanel[activePanel].SetActive(true);
        
        // Panel 1 refreshes its mob icons each time it is shown, whichever direction it was
        // reached from.
        if (activePanel == 1)
        {
            InfosPanel[activePanel].GetComponent<ShowMobICons>().Refresh();
        }
        
        AudioController.Play("MenuSelect");
    }
    
    public void previous ()
    {
        InfosPanel[activePanel].SetActive(false);
        
        activePanel--;
        
        if (activePanel < 0)
        {
            activePanel = InfosPanel.Length - 1;
        }
        
        InfosPanel[activePanel].SetActive(true);
        
        
        if (activePanel == 1)
        {
            InfosPanel[activePanel].GetComponent<ShowMobICons>().Refresh();
        }
        
        AudioController.Play("MenuSelect");
    }
}
