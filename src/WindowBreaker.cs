/*
 * Breaks a window into shards and restores it, optionally driven by two UI buttons. Start collects
 * the assigned shard objects into a list and hides their meshes. Destruction hides the pane, shows
 * the shards and asks each ObjectBreakerChild to scatter them. Rebuild asks each shard to return
 * and, if all report success, reveals the pane two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindowBreaker : MonoBehaviour
{
    public float ForceAmount = 1f;
    public float RebuildSpeed = 1f;
    public GameObject WindowInsert;
    public GameObject Obj1;
    public GameObject Obj2;
    public GameObject Obj3;
    public GameObject Obj4;
    public GameObject Obj5;
    public GameObject Obj6;
    public GameObject Obj7;
    public GameObject Obj8;
    public GameObject Obj9;
    public GameObject Obj10;
    public GameObject Obj11;
    public GameObject Obj12;
    /// <summary>
    /// Start fills this with only the non-null Obj fields, in order Obj1 to Obj12; every entry
    /// needs MeshRenderer and ObjectBreakerChild components.
    /// </summary>
    List<GameObject> ObjList = new List<GameObject>();
    public Button testButton1;
    public Button testButton2;

    // Start is called before the first frame update
    void Start()
    {
        // Buttons are optional; without them, Destruction and Rebuild must be called from
        // elsewhere.
        if (testButton1 != null)
        {
            testButton1.onClick.AddListener(delegate { Destruction(); });
        }

        if (testButton2 != null)
        {
            testButton2.onClick.AddListener(delegate { Rebuild(); });
        }

        if (Obj1 != null)
        {
            ObjList.Add(Obj1);
        }

        if (Obj2 != null)
        {
            ObjList.Add(Obj2);
        }

        if (Obj3 != null)
        {
            ObjList.Add(Obj3);
        }

        if (Obj4 != null)
        {
            ObjList.Add(Obj4);
        }

        if (Obj5 != null)
        {
            ObjList.Add(Obj5);
        }

        if (Obj6 != null)
        {
            ObjList.Add(Obj6);
        }

        if (Obj7 != null)
        {
            ObjList.Add(Obj7);
        }

        if (Obj8 != null)
        {
            ObjList.Add(Obj8);
        }

        if (Obj9 != null)
        {
            ObjList.Add(Obj9);
        }

        if (Obj10 != null)
        {
            ObjList.Add(Obj10);
        }

        if (Obj11 != null)
        {
            ObjList.Add(Obj11);
        }

        if (Obj12 != null)
        {
            ObjList.Add(Obj12);
        }


        // Shards stay hidden until Destruction, so only the intact pane shows.
        foreach (GameObject shard in ObjList)
        {
            shard.GetComponent <MeshRenderer> ().enabled = false;
        }
    }

    public void Destruction()
    {
        WindowInsert.GetComponentInChildren<MeshRenderer>().enabled = false;
        foreach (GameObject shard in ObjList)
        {
            shard.GetComponent<MeshRenderer> ().enabled = true;
            shard.GetComponent <ObjectBreakerChild> ().Destruct(ForceAmount);
        }
    }

    public void Rebuild()
    {
        bool rebuilt = true;
        foreach(GameObject shard in ObjList)
        {
            // The &= operator doesn't short-circuit, so Rebuild is still called on every shard,
            // and one false return keeps the pane hidden.
            rebuilt &= shard.GetComponent<ObjectBreakerChild> ().Rebuild(RebuildSpeed);
        }
        // With an empty list, rebuilt stays true, so the pane is shown anyway.
        if (rebuilt)
            StartCoroutine(ShowWindow(2));
    }

    /// <summary>
    /// Waits delay seconds (2 from Rebuild) before re-enabling the pane's renderer.
    /// </summary>
    private IEnumerator ShowWindow(float delay)
    {
        yield return new WaitForSeconds(delay);
        WindowInsert.GetComponentInChildren<MeshRenderer>().enabled = true;
    }
}
