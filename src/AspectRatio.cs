/*
 * Reduces a width and height to an aspect ratio by finding the smallest whole multiplier that
 * turns width/height into a near-integer. All four overloads run the same loop; two take a
 * Vector2, and two can log the result. The returned Vector2 holds the ratio times the multiplier,
 * rounded to two decimals, as x, and the multiplier as y.
 */
using System;
using UnityEngine;

public static class AspectRatio
{
    public static Vector2 GetAspectRatio(int x, int y)
    {
        float ratio = (float)x / y;
        int multiplier = 0;
        // The loop stops at the first multiplier whose product, rounded to two decimals, equals
        // the nearest integer. For 1920x1080 the ratio is 1.7778: multipliers 1 to 8 give 1.78,
        // 3.56 … 14.22, and 9 gives 16.00, so the result is (16, 9).
        do
        {
            multiplier++;
        }
        while (Math.Round(ratio * multiplier, 2) != Mathf.RoundToInt(ratio * multiplier));
        return new Vector2((float)Math.Round(ratio * multiplier, 2), multiplier);
    }

    public static Vector2 GetAspectRatio(Vector2 xy)
    {
        float ratio = xy.x / xy.y;
        int multiplier = 0;
        do
        {
            multiplier++;
        }
        while (Math.Round(ratio * multiplier, 2) != Mathf.RoundToInt(ratio * multiplier));
        return new Vector2((float)Math.Round(ratio * multiplier, 2), multiplier);
    }

    public static Vector2 GetAspectRatio(int x, int y, bool debug)
    {
        float ratio = (float)x / y;
        int multiplier = 0;
        do
        {
            multiplier++;
        }
        while (Math.Round(ratio * multiplier, 2) != Mathf.RoundToInt(ratio * multiplier));
        if (debug)
        {
            // The logged product is not rounded, unlike the returned x.
            Debug.Log("Aspect ratio is " + ratio * multiplier + ":" + multiplier + " (Resolution: " + x + "x" + y + ")");
        }
        return new Vector2((float)Math.Round(ratio * multiplier, 2), multiplier);
    }

    public static Vector2 GetAspectRatio(Vector2 xy, bool debug)
    {
        float ratio = xy.x / xy.y;
        int multiplier = 0;
        do
        {
            multiplier++;
        }
        while (Math.Round(ratio * multiplier, 2) != Mathf.RoundToInt(ratio * multiplier));
        if (debug)
        {
            Debug.Log("Aspect ratio is " + ratio * multiplier + ":" + multiplier + " (Resolution: " + xy.x + "x" + xy.y + ")");
        }
        return new Vector2((float)Math.Round(ratio * multiplier, 2), multiplier);
    }
}
