/*
 * Pairs a Unity object with an integer weight for Nyx.WeightedChoice.
 */
using UnityEngine;

[System.Serializable]
public class WeightedRandomObject
{
    public Object value;
    public int weight;
}
