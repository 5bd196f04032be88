/*
 * Drives one player character each frame from the gamepad input for its playerID: turning and
 * moving with the left stick, jumping with A, shoving or buying with X, throwing or buying with Y,
 * and breaking or rebuilding breakables with B. The trigger enter and exit callbacks keep the
 * shared flags current: the breakables in reach, whether the player is grounded, and whether it
 * stands at the truck. Standing at the truck turns X and Y into purchases and raises the store
 * open and close events. Bought boosts set flags that Update reads, and the speed boost runs out
 * on a timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerModel : MonoBehaviour
{
    /// <summary>
    /// Movement speeds in units per second, without and with the bought speed boost; MovePosition
    /// scales them by frame time.
    /// </summary>
    public const float DEFAULT_SPEED = 10f;
    public const float BUFF_SPEED = 14f;
    public const float DEFAULT_ROTATION = 5f;
    int countTest = 0;

    /// <summary>
    /// Seconds a bought speed boost lasts.
    /// </summary>
    public const float SPEED_TIME = 10f;
    public const float JUMP_TIME = 20f;

    private float speedTimer;
    private float jumpTimer;

    private bool speedEnabled = false;
    private bool jumpEnabled = true;
    /// <summary>
    /// True while inside a trigger tagged Van; it makes X and Y send purchase events instead of
    /// attacking.
    /// </summary>
    private bool byStore = false;

    public float moveSpeed;      // How fast the player moves
    public float rotationSpeed;

    public int playerID;
    //IS this the active player this one?
    int activeState = 0;

    //States
    bool isGrounded = true;

    // Hidden item data
    int heldItemID = 0;
    float attackValue;

    // Hidden reference & control objects
    Animator animator;

    /// <summary>
    /// Breakables whose triggers the player is inside, in entry order; B acts only on the first
    /// one.
    /// </summary>
    List<GameObject>breakablesInRange = new List<GameObject>();
    List<GameObject> pickupsInRange = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        moveSpeed = DEFAULT_SPEED;     
        rotationSpeed = DEFAULT_ROTATION;
        speedTimer = SPEED_TIME;
        jumpTimer = JUMP_TIME;

        // Looked up in the children; Update sets its Speed parameter every frame.
        animator = GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// The spawner calls this right after instantiating the player; before that, playerID is 0 and
    /// input is read for that id.
    /// </summary>
    public void initialize(int id)
    {
        playerID = id;
    }

    //used for store
    public void BuySpeedBoost()
    {
        // Buying again while boosted restarts the full ten seconds rather than adding to the time
        // left.
        speedEnabled = true;
        moveSpeed = BUFF_SPEED;
        speedTimer = SPEED_TIME;
    }
    //used for store
    public void BuyJumpAbility()
    {
        jumpEnabled = true;
        jumpTimer = JUMP_TIME;
    }

    // Update is called once per frame
    void Update()
    {
        // The speed boost wears off after SPEED_TIME seconds.
        if (speedEnabled)
        {
            // Counts real frame time: at 60 fps, the 10-second boost lasts about 600 frames.
            speedTimer -= Time.deltaTime;
            if (speedTimer <= 0)
            {
                speedEnabled = false;
                moveSpeed = DEFAULT_SPEED;
            }
        }

        if (Singleton<InputHandler>.Instance.getPlayerInput(playerID).lstick_vert != 0 || Singleton<InputHandler>.Instance.getPlayerInput(playerID).lstick_horiz != 0)
        {
            // Atan2(vertical, horizontal) gives the stick angle in radians, which is turned into
            // degrees and used as a turn about world up. Lerp by deltaTime times rotationSpeed
            // eases toward it, about 8% of the way per frame at 60 fps with speed 5.
            Quaternion look = Quaternion.AngleAxis(Mathf.Atan2(Singleton<InputHandler>.Instance.getPlayerInput(playerID).lstick_vert, Singleton<InputHandler>.Instance.getPlayerInput(playerID).lstick_horiz) * 180 / Mathf.PI, Vector3.up);
            transform.rotation = Quaternion.Lerp(transform.rotation, look, Time.deltaTime * rotationSpeed);
        }
        // Movement..
        Vector3 velocity;

        // Animator speed is the stick deflection clamped to 1, so a diagonal such as (1,1), with
        // magnitude 1.41, reads as full speed.
        animator.SetFloat("Speed",Mathf.Clamp01(new Vector2(Singleton<InputHandler>.Instance.getPlayerInput(playerID).lstick_vert, Singleton<InputHandler>.Instance.getPlayerInput(playerID).lstick_horiz).magnitude));
        // The vertical stick drives world X and the horizontal stick drives world Z. The clamp
        // keeps diagonal movement no faster than straight movement.
        velocity = Vector3.ClampMagnitude(new Vector3(Singleton<InputHandler>.Instance.getPlayerInput(playerID).lstick_vert, 0, Singleton<InputHandler>.Instance.getPlayerInput(playerID).lstick_horiz), 1f);


        // Moves through the Rigidbody so physics sees the motion; full stick at speed 10 and 60
        // fps moves about 0.17 units a frame.
        GetComponent<Rigidbody>().MovePosition(transform.position + velocity * moveSpeed * Time.deltaTime);

        // Jumping needs the grounded flag, which only the Ground trigger callbacks set.
        if (Singleton<InputHandler>.Instance.getPlayerInput(playerID).aPressed && jumpEnabled && isGrounded)
        {
            Rigidbody rb = GetComponent<Rigidbody>();
            // Impulse of 20 along the player's own forward axis and 65 along its up axis.
            ApplyForce(rb, 20, 65);
        }
        RaycastHit hit;
        // At the truck, X and Y buy the "Speed" and "Jump" items in place of the shove and the throw.
        if (byStore && Singleton<InputHandler>.Instance.getPlayerInput(playerID).xPressed)
        {
            Singleton<EventManager>.Instance.onPlayerBuyItemPress?.Invoke("Speed");
        }
        else if (Singleton<InputHandler>.Instance.getPlayerInput(playerID).xPressed && Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), transform.TransformDirection(Vector3.forward), out hit, 2))
        {
            // The ray starts half a unit above the pivot and reaches 2 units forward; only a hit
            // Rigidbody tagged Player is shoved.
            if (hit.collider.gameObject.GetComponent<Rigidbody>() != null && hit.rigidbody && hit.transform.gameObject.tag.Equals("Player"))
            {
                // The negative forward value pushes the hit body backward relative to its own
                // facing, plus 100 upward.
                ApplyForce(hit.rigidbody, -5, 100);
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
                Debug.Log("Did Hit");
            }
            else
            {
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
                Debug.Log("Did not Hit");
            }
        }

        if(Singleton<InputHandler>.Instance.getPlayerInput(playerID).yPressed)
        {
            if (byStore)
            {
                Singleton<EventManager>.Instance.onPlayerBuyItemPress?.Invoke("Jump");
            }
            else
            {
                RangedAttack();
            }
        }

        if (Singleton<InputHandler>.Instance.getPlayerInput(playerID).bPressed)
        {
            // Only the first breakable entered is acted on, even when several are in reach.
            if (breakablesInRange.Count > 0)
            {
                GameObject collideObj = breakablesInRange[0];
                InteractModel m = collideObj.GetComponent<InteractModel>();

                // check if the breakable team is the same as the player
                bool isTeammate = Singleton<GameManager>.Instance.WhatBreakableTeam(m.id) == Singleton<GameManager>.Instance.WhatPlayerTeam(playerID);
                Debug.Log(m.id + ", " + playerID);

                // A Good breakable of the other team is broken, and a Broken breakable of the
                // player's own team is rebuilt. Any other case changes nothing but still advances
                // countTest.
                switch (m.bs)
                {
                    case BreakableState.Good:
                        if (!isTeammate)
                        {
                            collideObj.GetComponent<ParentBreaker>().Destruction();
                            m.bs = BreakableState.Broken;
                            // The state is set before the event fires, so a handler that reads
                            // m.bs sees Broken.
                            Singleton<EventManager>.Instance.onBreakableBroken?.Invoke(m.id);
                            Debug.Log("BreakableState Good " + countTest);
                        }
                        break;

                    case BreakableState.Broken:
                        if (isTeammate)
                        {
                            collideObj.GetComponent<ParentBreaker>().Rebuild();
                            m.bs = BreakableState.Good;
                            Singleton<EventManager>.Instance.onBreakableFixed?.Invoke(m.id);
                            Debug.Log("BreakableState Bad " + countTest);
                        }
                        break;
                }
                countTest++;
            }
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Breakable"))
        {
            breakablesInRange.Add(other.gameObject);

        }

        if (other.gameObject.CompareTag("Ground"))
        {
            isGrounded = true;
        }

        if (other.gameObject.CompareTag("Van"))
        {
            byStore = true;
            // The id is sent as a string, and the truck store keeps it as the current buyer.
            Singleton<EventManager>.Instance.onPlayerTruckInteract?.Invoke(playerID.ToString());
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Breakable"))
        {
            breakablesInRange.Remove(other.gameObject);
        }

        if (other.gameObject.CompareTag("Ground"))
        {
            isGrounded = false;
        }

        if (other.gameObject.CompareTag("Van"))
        {
            byStore = false;
            // Leaving tells the store to drop its current buyer, whoever that is.
            Singleton<EventManager>.Instance.onTruckStoreClose?.Invoke();
        }
    }

    void RangedAttack()
    {
        // Needs a ThrowBeer component on the same object.
        GetComponent<ThrowBeer>().ThrowBeerCan();
    }

    /// <summary>
    /// forward and up are impulse sizes along rb's own axes, so their direction follows how that
    /// body is turned.
    /// </summary>
    public void ApplyForce(Rigidbody rb, int forward, int up)
    {
        rb.AddForce(rb.transform.forward * forward, ForceMode.Impulse);
        rb.AddForce(rb.transform.up * up, ForceMode.Impulse);
    }
}
