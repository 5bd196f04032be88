/*
 * Follows the same flow as LeftDoorBreak, but for objects tagged "RightDoorBreakable". Start hides
 * the tagged pieces, and Destruction hides and disables the solid door insert and scatters the
 * pieces. Rebuild brings the pieces home and restores the door 3 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RightDoorBreak : MonoBehaviour
{
    public float ForceAmount = 1f;
    public float RebuildSpeed = 2f;
    public GameObject DoorInsert;
    public Button testButton1;
    public Button testButton2;

    // Start is called before the first frame update
    void Start()
    {
        if (testButton1 != null)
        {
            testButton1.onClick.AddListener(() =>
            {
                Destruction();
            });
        }
        if (testButton2 != null)
        {
            testButton2.onClick.AddListener(() =>
            {
                Rebuild();
            });
        }

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("RightDoorBreakable"))
        {
            go.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    public void Destruction()
    {
        // DoorInsert needs a MeshRenderer on itself or a child, and a BoxCollider on itself.
        DoorInsert.GetComponentInChildren<MeshRenderer>().enabled = false;
        DoorInsert.GetComponent<BoxCollider>().enabled = false;
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("RightDoorBreakable"))
        {
            go.GetComponent<MeshRenderer>().enabled = true;
            go.GetComponent<ObjectBreakerChild>().Destruct(ForceAmount);
        }
    }

    public void Rebuild()
    {
        bool rebuilt = true;

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("RightDoorBreakable"))
        {
            // Every piece is asked regardless of earlier refusals, because &= evaluates both
            // sides.
            rebuilt &= go.GetComponent<ObjectBreakerChild>().Rebuild(RebuildSpeed);
        }

        if (rebuilt)
            StartCoroutine(ShowDoor(3f));
    }

    IEnumerator ShowDoor(float delay)
    {
        // The door reappears after a fixed 3 s whether or not the pieces have finished lerping
        // home. A second Rebuild call starts another coroutine.
        yield return new WaitForSeconds(delay);

        DoorInsert.GetComponentInChildren<MeshRenderer>().enabled = true;
        DoorInsert.GetComponent<BoxCollider>().enabled = true;
    }
}
