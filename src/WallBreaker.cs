/*
 * Swaps one solid wall for up to thirty-one loose pieces and back. Start hides every assigned
 * piece and turns off its collider. Destruction hides the wall's renderer, disables its
 * BoxColliders and scatters the pieces. Rebuild sends the pieces home, and if all of them accept,
 * ShowWall restores the solid wall after 3 s and hides the pieces again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WallBreaker : MonoBehaviour
{
    /// <summary>
    /// This is ten times the default force of the other breakers. It is applied as ForceAmount
    /// along a random unit direction for each piece.
    /// </summary>
    public float ForceAmount = 10f;
    public float RebuildSpeed = 1f;

    /// <summary>
    /// WallParent needs a MeshRenderer on itself or a child. GetComponents finds only BoxColliders
    /// on this object itself, not on its children.
    /// </summary>
    public GameObject WallParent;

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
    public GameObject Obj16;
    public GameObject Obj17;
    public GameObject Obj18;
    public GameObject Obj19;
    public GameObject Obj20;
    public GameObject Obj21;
    public GameObject Obj22;
    public GameObject Obj23;
    public GameObject Obj24;
    public GameObject Obj25;
    public GameObject Obj26;
    public GameObject Obj27;
    public GameObject Obj28;
    public GameObject Obj29;
    public GameObject Obj30;
    public GameObject Obj31;

    /// <summary>
    /// Built once in Start from the non-null slots, in slot order.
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
        if (Obj16 != null)
        {
            ObjList.Add(Obj16);
        }
        if (Obj17 != null)
        {
            ObjList.Add(Obj17);
        }
        if (Obj18 != null)
        {
            ObjList.Add(Obj18);
        }
        if (Obj19 != null)
        {
            ObjList.Add(Obj19);
        }
        if (Obj20 != null)
        {
            ObjList.Add(Obj20);
        }
        if (Obj21 != null)
        {
            ObjList.Add(Obj21);
        }
        if (Obj22 != null)
        {
            ObjList.Add(Obj22);
        }
        if (Obj23 != null)
        {
            ObjList.Add(Obj23);
        }
        if (Obj24 != null)
        {
            ObjList.Add(Obj24);
        }
        if (Obj25 != null)
        {
            ObjList.Add(Obj25);
        }
        if (Obj26 != null)
        {
            ObjList.Add(Obj26);
        }
        if (Obj27 != null)
        {
            ObjList.Add(Obj27);
        }
        if (Obj28 != null)
        {
            ObjList.Add(Obj28);
        }
        if (Obj29 != null)
        {
            ObjList.Add(Obj29);
        }
        if (Obj30 != null)
        {
            ObjList.Add(Obj30);
        }
        if (Obj31 != null)
        {
            ObjList.Add(Obj31);
        }

        // Pieces begin hidden and without collision, so only the solid wall shows. Each piece
        // needs a MeshRenderer and a BoxCollider.
        foreach(GameObject o in ObjList)
        {
            o.GetComponent<MeshRenderer>().enabled = false;
            o.GetComponent<BoxCollider>().enabled = false;
        }
    }

    public void Destruction()
    {
        // Only the first MeshRenderer found on WallParent or its children is hidden.
        WallParent.GetComponentInChildren<MeshRenderer>().enabled = false;
        foreach(BoxCollider bc in WallParent.GetComponents<BoxCollider>())
        {
            bc.enabled = false;
        }

        // The collider and renderer are turned on before Destruct, so the piece is visible and
        // collides as it flies.
        foreach (GameObject g in ObjList)
        {
            g.GetComponent<BoxCollider>().enabled = true;
            g.GetComponent<MeshRenderer>().enabled = true;
            g.GetComponent<ObjectBreakerChild>().Destruct(ForceAmount);
        }
    }

    public void Rebuild()
    {
        bool rebuilt = true;
        foreach (GameObject g in ObjList)
        {
            // The &= operator asks every piece even after a refusal. A piece broken under 3 s ago
            // returns false, which keeps ShowWall from running.
            rebuilt &= g.GetComponent<ObjectBreakerChild>().Rebuild(RebuildSpeed);
        }

        if (rebuilt)
            StartCoroutine(ShowWall(3f));
    }

    IEnumerator ShowWall(float delay)
    {
        // The delay is fixed at 3 s. With RebuildSpeed 1 at 0.02 s per frame, a piece has closed
        // about 95% of its distance by then (0.98^150 ≈ 0.048), and the swap hides any remaining
        // gap.
        yield return new WaitForSeconds(delay);

        WallParent.GetComponentInChildren<MeshRenderer>().enabled = true;

        foreach (GameObject g in ObjList)
        {
            // The pieces are hidden and lose their colliders again, returning to the Start state
            // ready for the next break.
            g.GetComponent<BoxCollider>().enabled = false;
            g.GetComponent<MeshRenderer>().enabled = false;
        }
        foreach (BoxCollider bc in WallParent.GetComponents<BoxCollider>())
        {
            bc.enabled = true;
        }
    }
}
