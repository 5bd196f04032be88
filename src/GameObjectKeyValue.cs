/*
 * A serializable pair of a string key and a GameObject, so such pairs can be edited as entries in
 * the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class GameObjectKeyValue
{
    public string key;
    public GameObject value;
}
