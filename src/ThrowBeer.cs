/*
 * Each time ThrowButton is clicked, spawns a copy of CanObj 1 unit above this object. The can is
 * launched with forward and upward impulses plus a random spin.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThrowBeer : MonoBehaviour
{
    public float ForwardForce = 100f;
    public float UpwardForce = 75f;


    public GameObject CanObj;
    public Button ThrowButton;

    public void Start()
    {
       
        ThrowButton.onClick.AddListener(() =>
        {
            ThrowBeerCan();
        });
    }

    public void ThrowBeerCan()
    {
        GameObject Can = Instantiate(CanObj);

        Can.transform.position = new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z);
        Rigidbody canRb = Can.GetComponent<Rigidbody>();
        canRb.constraints = RigidbodyConstraints.None;
        // Impulse mode applies the whole force at once. With the defaults the can gets 100 forward
        // and 75 upward along this object's axes.
        canRb.AddForce(transform.forward * ForwardForce, ForceMode.Impulse);

        canRb.AddForce(transform.up * UpwardForce, ForceMode.Impulse);

        Vector3 torque;
        torque.x = Random.Range(-200, 200);
        torque.y = Random.Range(-200, 200);
        torque.z = Random.Range(-200, 200);

        canRb.AddTorque(torque);
    }
}
