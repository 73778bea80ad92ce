/*
 * Character choice button: clicking it passes myNum to UIHome.ChooseChar, while SelectMe and
 * UnSelectMe toggle its highlight. OnMouseDown needs a collider on this object.
 */
using UnityEngine;

public class SelectChar : MonoBehaviour
{
    [SerializeField]
    private UIHome myManager;

    [SerializeField]
    private int myNum;

    [SerializeField]
    private GameObject Selected;

    private void OnMouseDown()
    {
        this.myManager.ChooseChar(this.myNum);
    }

    public void SelectMe()
    {
        this.Selected.SetActive(true);
    }

    public void UnSelectMe()
    {
        this.Selected.SetActive(false);
    }
}
