/*
 * Gathers up to three assigned pieces at Start and forwards break and rebuild requests to each
 * piece's ObjectBreakerChild. Two optional UI buttons can also trigger these requests.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ElectricBreaker : MonoBehaviour
{
    public float ForceAmount = 1f;
    public float RebuildSpeed = 1f;

    public GameObject Obj1;
    public GameObject Obj2;
    public GameObject Obj3;

    private List<GameObject> ObjList = new List<GameObject>();

    public Button testButton1;
    public Button testButton2;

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

        // Unassigned slots are skipped, so the list holds only the non-null pieces in slot order.
        // Each piece must carry an ObjectBreakerChild or the loops below throw.
        if (Obj1 != null)
        {
            ObjList.Add(Obj1);
        }
        if (Obj2 != null)
        {
            ObjList.Add(Obj2);
        }
        if(Obj3 != null)
        {
            ObjList.Add(Obj3);
        }
    }

    public void Destruction()
    {
        foreach(GameObject g in ObjList)
        {
            g.GetComponent<ObjectBreakerChild>().Destruct(ForceAmount);
        }
    }

    /// <summary>
    /// The value each piece's Rebuild returns is ignored here.
    /// </summary>
    public void Rebuild()
    {
        foreach(GameObject g in ObjList)
        {
            g.GetComponent<ObjectBreakerChild>().Rebuild(RebuildSpeed);
        }
    }
}
