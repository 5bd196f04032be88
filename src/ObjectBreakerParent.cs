/*
 * Treats every direct child of this object as a breakable piece and forwards break and rebuild
 * requests to each child's ObjectBreakerChild. ParentBreaker uses this component for names not
 * matched by a dedicated breaker.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectBreakerParent : MonoBehaviour
{
    public float ForceAmount = 1f;
    public float RebuildSpeed = 1f;

    private List<GameObject> ObjList = new List<GameObject>();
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

        // Captures the children present at Start, and pieces that Destruct detaches later stay in
        // the list.
        foreach(Transform t in transform)
        {
            ObjList.Add(t.gameObject);
        }
    }

    public void Destruction()
    {
        foreach (GameObject g in ObjList)
        {
            g.GetComponent<ObjectBreakerChild>().Destruct(ForceAmount);
        }
    }

    public void Rebuild()
    {
        foreach (GameObject g in ObjList)
        {
            g.GetComponent<ObjectBreakerChild>().Rebuild(RebuildSpeed);
        }
    }
}
