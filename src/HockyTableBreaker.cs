/*
 * Collects up to fifteen inspector-assigned pieces into a list at Start. Destruction and Rebuild
 * then pass the configured force or speed to every piece's ObjectBreakerChild. ParentBreaker calls
 * these methods when the object's name contains "HockeyTable", and two optional test buttons call
 * them too.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HockyTableBreaker : MonoBehaviour
{
    /// <summary>
    /// ForceAmount is the size of the random-direction push each piece gets when it breaks.
    /// RebuildSpeed sets how fast each piece lerps back home.
    /// </summary>
    public float ForceAmount = 1f;
    public float RebuildSpeed = 1f;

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
    public GameObject Obj13;
    public GameObject Obj14;
    public GameObject Obj15;

    /// <summary>
    /// Filled once in Start, so pieces assigned after Start are not picked up.
    /// </summary>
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

        // Null slots are skipped, so gaps in the assignment are allowed and the list keeps slot
        // order.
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
        if (Obj13 != null)
        {
            ObjList.Add(Obj13);
        }
        if (Obj14 != null)
        {
            ObjList.Add(Obj14);
        }
        if (Obj15 != null)
        {
            ObjList.Add(Obj15);
        }
    }

    /// <summary>
    /// Every piece gets the same force, but ObjectBreakerChild.Destruct gives each its own random
    /// direction and torque.
    /// </summary>
    public void Destruction()
    {
        foreach (GameObject g in ObjList)
        {
            g.GetComponent<ObjectBreakerChild>().Destruct(ForceAmount);
        }
    }

    /// <summary>
    /// Pieces that broke less than 3 s ago refuse the rebuild and are not retried. The returned
    /// flag is discarded.
    /// </summary>
    public void Rebuild()
    {
        foreach (GameObject g in ObjList)
        {
            g.GetComponent<ObjectBreakerChild>().Rebuild(RebuildSpeed);
        }
    }
}
