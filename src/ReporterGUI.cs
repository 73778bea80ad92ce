/*
 * Forwards each OnGUI call to the Reporter component on the same GameObject, found once in Awake.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
    private Reporter reporter;

    private void Awake()
    {
        this.reporter = base.gameObject.GetComponent<Reporter>();
    }

    private void OnGUI()
    {
        this.reporter.OnGUIDraw();
    }
}
