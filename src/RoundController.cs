/*
 * An empty class with only a parameterless constructor; it holds no state and does nothing.
 */
using UnityEngine;

public class RoundController
{
    public RoundController()
    {
    }
}
