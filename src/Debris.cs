using UnityEngine;

public class Debris : MonoBehaviour
{
    private void Start()
    {
        Vector3 pushAngles = new Vector3(0f, 0f, Random.Range(0, 360));
        float impulse = Random.Range(500, 1000);
        base.transform.localRotation = Quaternion.Euler(0f, 0f, Random.Range(0, 360));
        base.transform.localPosition = new Vector3(base.transform.position.x + Random.Range(-100, 100), base.transform.position.y + Random.Range(-100, 100), -1f);
        // Integer Random.Range excludes the max, so the impulse is 500 to 999 along up, turned by
        // a random Z angle.
        base.GetComponent<Rigidbody2D>().AddForce(Quaternion.Euler(pushAngles) * Vector3.up * impulse, ForceMode2D.Impulse);
        base.GetComponent<Rigidbody2D>().AddTorque(500f);
    }

    private void Update()
    {
    }
}
