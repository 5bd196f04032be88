/*
 * Gathers this object's direct children once at Start and forwards break or rebuild requests to
 * each child's ObjectBreakerChild component, passing ForceAmount or RebuildSpeed. Two optional
 * buttons call these methods, and because the list is filled in Start, calls made before Start
 * reach no pieces.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class StoveBreaker : MonoBehaviour {
    // Internal Variables
    public float ForceAmount = 1f;
    public float RebuildSpeed = 1f;
    
    // Editor Variables
    public GameObject Obj1;
    public GameObject Obj2;
    public GameObject Obj3;
    public GameObject Obj4;
    public GameObject Obj5;
    public GameObject Obj6;
    public GameObject Obj7;
    public GameObject Obj8;
    public GameObject Obj9;
    public Button testButton1;
    public Button testButton2;
    
    // OnStart
    void Start()
    {
        // Either button may be left unassigned; it then gets no listener.
        if (testButton1 != null)
        {
            testButton1.onClick.AddListener(() => {
                Destruction();
            });
        }
        if (testButton2 != null)
        {
            testButton2.onClick.AddListener(() => {
                Rebuild();
            });
        }
        
        // Walkthrough All Children of Object
        foreach (Transform child in transform)
        {
            // Only direct children are captured, and children added after Start are never
            // included.
            ObjList.Add(child.gameObject);
        }
    }
    
    public void Destruction() {
        foreach (var piece in ObjList)
        {
            // Every captured child must carry an ObjectBreakerChild component.
            piece.GetComponent<ObjectBreakerChild>().Destruct(ForceAmount);
        }
    }
    
    public void Rebuild() {
        foreach (var piece in ObjList)
        {
            piece.GetComponent<ObjectBreakerChild>().Rebuild(RebuildSpeed);
        }
    }
    
    // Tracks All meshes on Object
    System.Collections.Generic.List<GameObject> ObjList = new System.Collections.Generic.List<GameObject>();
}
