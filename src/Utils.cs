/*
 * Makes an opaque color whose three channels are each drawn at random between min and max.
 */
using UnityEngine;

public static class Utils
{
    public static Color RandomColor(float min, float max)
    {
        return new Color(Random.Range(min, max), Random.Range(min, max), Random.Range(min, max), 1);
    }
}
