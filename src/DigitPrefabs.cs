using UnityEngine;

/// <summary>
/// The ten digit prefabs; the index is the digit.
/// </summary>
[System.Serializable]
public class DigitPrefabs
{
    public GameObject[] digits;
}
