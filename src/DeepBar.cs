/*
 * Shows a depth in metres and a level derived from it, one level per 30 m.
 */
using TMPro;
using UnityEngine;

public class DeepBar : MonoBehaviour
{
    [SerializeField]
    private TextMeshPro deepnessTxt;

    [SerializeField]
    private TextMeshPro levelTxt;

    public void UpdateDeep(int deep)
    {
        this.deepnessTxt.text = deep + " m";
        // Integer division: depths 0 to 29 show level 1, and 30 to 59 show level 2.
        this.levelTxt.text = Main.mainTXT[15] + (deep / 30 + 1);
    }
}
