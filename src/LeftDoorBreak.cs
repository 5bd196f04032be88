/*
 * Swaps a solid door for its broken pieces and back. Start hides every object tagged
 * "LeftDoorBreakable", and Destruction hides the door insert and scatters the tagged pieces.
 * Rebuild pulls the pieces home and shows the door again after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeftDoorBreak : MonoBehaviour
{
    public float ForceAmount = 1f;
    public float RebuildSpeed = 2f;
    public GameObject DoorInsert;
    public Button testButton1;
    public Button testButton2;

    // Start is called before the first frame update
    void Start()
    {
        if(testButton1 != null)
        {
            testButton1.onClick.AddListener(()=>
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

        // The tag search covers the whole scene, not just this object's children.
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("LeftDoorBreakable"))
        {
            go.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    public void Destruction()
    {
        DoorInsert.GetComponentInChildren<MeshRenderer>().enabled = false;
        DoorInsert.GetComponent<BoxCollider>().enabled = false;

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("LeftDoorBreakable"))
        {
            go.GetComponent<MeshRenderer>().enabled = true;
            go.GetComponent<ObjectBreakerChild>().Destruct(ForceAmount);
        }
    }

    public void Rebuild()
    {
        bool rebuilt = true;

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("LeftDoorBreakable"))
        {
            // The &= operator is not short-circuiting, so every piece is asked to rebuild even
            // after one has refused.
            rebuilt &= go.GetComponent<ObjectBreakerChild>().Rebuild(RebuildSpeed);
        }

        // A single refusal, from a piece broken under 3 s ago, skips showing the door. Pieces that
        // accepted still move home.
        if (rebuilt)
            StartCoroutine(ShowDoor(3f));
    }

    IEnumerator ShowDoor(float delay)
    {
        yield return new WaitForSeconds(delay);

        DoorInsert.GetComponentInChildren<MeshRenderer>().enabled = true;
        DoorInsert.GetComponent<BoxCollider>().enabled = true;
    }
}
