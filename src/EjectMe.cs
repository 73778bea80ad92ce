/*
 * Activates the object, gives it a random offset and rotation, and launches it with a random
 * velocity. Three seconds later it puts the Rigidbody2D to sleep and deactivates the object.
 */
using UnityEngine;

public class EjectMe : MonoBehaviour
{
    public void EjectThis()
    {
        base.gameObject.SetActive(true);
        float zSpeed = Random.Range(50000, 100000);
        base.transform.localRotation = Quaternion.Euler(0f, 0f, Random.Range(0, 360));
        base.transform.localPosition = new Vector3(base.transform.position.x + Random.Range(-100, 100), base.transform.position.y + Random.Range(-100, 100), -1f);
        // The local vector is rotated into world space. Rigidbody2D velocity is a Vector2, so the
        // z component, including zSpeed, is dropped.
        base.GetComponent<Rigidbody2D>().velocity = base.transform.TransformDirection(new Vector3(Random.Range(-100, 100), -500f, zSpeed));
        base.Invoke("OffMe", 3f);
    }

    private void OffMe()
    {
        base.GetComponent<Rigidbody2D>().Sleep();
        base.gameObject.SetActive(false);
    }

    private void Start()
    {
    }
}
