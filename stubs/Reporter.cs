// Stand-in for the Unity log viewer (Reporter, an asset-store component): it draws nothing.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public void OnGUIDraw()
    {
    }
}
