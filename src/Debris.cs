using UnityEngine;

public class Debris : MonoBehaviour
{
    public Debris()
    {
    }

    private void Start()
    {
        Vector3 vector3 = new Vector3(0f, 0f, (float)Random.Range(0, 360));
        float single = (float)Random.Range(500, 1000);
        base.transform.localRotation = Quaternion.Euler(0f, 0f, (float)Random.Range(0, 360));
        base.transform.localPosition = new Vector3(base.transform.position.x + (float)Random.Range(-100, 100), base.transform.position.y + (float)Random.Range(-100, 100), -1f);
        // Integer Random.Range excludes the max, so the impulse is 500 to 999 along up, turned by
        // a random Z angle.
        base.GetComponent<Rigidbody2D>().AddForce(Quaternion.Euler(vector3) * Vector3.up * single, ForceMode2D.Impulse);
        base.GetComponent<Rigidbody2D>().AddTorque(500f);
    }

    private void Update()
    {
    }
}
