/*
 * Shows each of five emblem objects only when the matching Main.statKillMob count is nonzero.
 */
using UnityEngine;

public class ShowMobICons : MonoBehaviour
{
    [SerializeField]
    private GameObject[] Blasons = new GameObject[5];

    public void Refresh()
    {
        // Reads indexes 0 to 4, so Blasons and statKillMob each need at least five entries.
        for (int i = 0; i < 5; i++)
        {
            if (Main.statKillMob[i] == 0)
            {
                this.Blasons[i].SetActive(false);
            }
            else
            {
                this.Blasons[i].SetActive(true);
            }
        }
    }
}
