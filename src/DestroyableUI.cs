/*
 * Waits three seconds after start, then slides this UI object to local Y 800 over one second and
 * destroys it when the tween completes. The linked GameUI, if set, turns on as the slide begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyableUI : MonoBehaviour
{
    public GameObject GameUI;
    // Start is called before the first frame update
    void Start()
    {
        // Started by name, so this string must match the coroutine's method name.
        StartCoroutine("_DelayMoveUpUI");
    }

    IEnumerator _DelayMoveUpUI()
    {
        yield return new WaitForSeconds(3);
        LeanTween.moveLocalY(gameObject, 800, 1).setOnComplete(_DestroyUI);
        if (GameUI != null)
        {
            GameUI.SetActive(true);
        }
    }

    private void _DestroyUI()
    {
        Destroy(gameObject);
    }
}
