/*
 * Drives one breakable piece. Destruct detaches the piece from its parent and lets physics fling
 * it, after which a 3 s window blocks rebuilding. Rebuild freezes the body so Update can lerp the
 * piece back to the pose captured in Start and then reattach it.
 */
using UnityEngine;

public class ObjectBreakerChild : MonoBehaviour
{
    private Vector3 StartPos;
    private Quaternion StartRot;
    private Transform parentObj;
    private bool IsRebuilding;
    private bool IsDestroying;

    private float RebuildSpeed = 1f;
    private float cooldownTimer;
    private float cooldownTimerMax = 3f;



    // Start is called before the first frame update
    void Start()
    {
        StartPos = transform.position;
        StartRot = transform.rotation;
        // The piece must have a parent at Start, and this transform is restored as its parent once
        // rebuilding finishes.
        parentObj = transform.parent.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (!IsDestroying && !IsRebuilding)
            return;

        if(IsDestroying)
        {
            cooldownTimer += Time.deltaTime;

            if(cooldownTimer >= cooldownTimerMax)
            {
                IsDestroying = false;
            }
        }

        if (IsRebuilding)
        {
            float dist = Vector3.Distance(transform.position, StartPos);
            // Each frame the piece moves a fraction RebuildSpeed × deltaTime of the remaining
            // distance. For example, speed 1 at 0.02 s per frame closes 2% per frame, so the
            // approach slows as the piece nears home.
            transform.position = Vector3.Lerp(transform.position, StartPos, RebuildSpeed * Time.deltaTime);
            transform.rotation = StartRot;
        }

        // Unity's == on Vector3 and Quaternion tolerates tiny differences, which lets the
        // shrinking lerp steps count as arrival.
        if (IsRebuilding && transform.position == StartPos && transform.rotation == StartRot)
        {
            IsRebuilding = false;
            transform.parent = parentObj;
        }

    }

    public void Destruct(float force)
    {
        // Cancelling the rebuild stops Update from pulling the piece back while it flies.
        if (IsRebuilding)
            IsRebuilding = false;

        Rigidbody rb = GetComponent<Rigidbody>();
        rb.constraints = RigidbodyConstraints.None;

        transform.parent = null;

        IsDestroying = true;
        cooldownTimer = 0f;

        Vector3 torque;
        // Integer Random.Range excludes the upper bound, so each component is a whole number from
        // -200 to 199.
        torque.x = Random.Range(-200, 200);
        torque.y = Random.Range(-200, 200);
        torque.z = Random.Range(-200, 200);

        rb.AddTorque(torque);
        rb.AddForce(Random.onUnitSphere * force);
    }

    /// <summary>
    /// Freezing stops the physics from fighting the position being set in Update. Returns false
    /// when the piece ignores the call because it broke less than 3 s ago.
    /// </summary>
    public bool Rebuild(float speed)
    {
        if (IsDestroying)
            return false;

        Rigidbody rb = GetComponent<Rigidbody>();
        rb.constraints = RigidbodyConstraints.FreezeAll;
        rb.velocity = Vector3.zero;
        RebuildSpeed = speed;
        IsRebuilding = true;
        return true;
    }

    
}
