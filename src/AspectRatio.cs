using System;
using UnityEngine;

public static class AspectRatio
{
    /// <summary>
    /// Finds the smallest integer n for which width/height times n is whole to two decimals, and
    /// returns (ratio*n, n). For 1920x1080 the ratio 1.7778 first becomes whole at n = 9, giving
    /// 16:9.
    /// </summary>
    public static Vector2 GetAspectRatio(int x, int y)
    {
        float single = (float)x / (float)y;
        int num = 0;
        do
        {
            num++;
        }
        while (Math.Round((double)(single * (float)num), 2) != (double)Mathf.RoundToInt(single * (float)num));
        return new Vector2((float)Math.Round((double)(single * (float)num), 2), (float)num);
    }

    /// <summary>
    /// Same search, with width and height given as a vector.
    /// </summary>
    public static Vector2 GetAspectRatio(Vector2 xy)
    {
        float single = xy.x / xy.y;
        int num = 0;
        do
        {
            num++;
        }
        while (Math.Round((double)(single * (float)num), 2) != (double)Mathf.RoundToInt(single * (float)num));
        return new Vector2((float)Math.Round((double)(single * (float)num), 2), (float)num);
    }

    public static Vector2 GetAspectRatio(int x, int y, bool debug)
    {
        float single = (float)x / (float)y;
        int num = 0;
        do
        {
            num++;
        }
        while (Math.Round((double)(single * (float)num), 2) != (double)Mathf.RoundToInt(single * (float)num));
        // The logged ratio is unrounded, while the returned ratio is rounded to two decimals.
        if (debug)
        {
            Debug.Log(string.Concat(new object[] { "Aspect ratio is ", single * (float)num, ":", num, " (Resolution: ", x, "x", y, ")" }));
        }
        return new Vector2((float)Math.Round((double)(single * (float)num), 2), (float)num);
    }

    public static Vector2 GetAspectRatio(Vector2 xy, bool debug)
    {
        float single = xy.x / xy.y;
        int num = 0;
        do
        {
            num++;
        }
        while (Math.Round((double)(single * (float)num), 2) != (double)Mathf.RoundToInt(single * (float)num));
        if (debug)
        {
            Debug.Log(string.Concat(new object[] { "Aspect ratio is ", single * (float)num, ":", num, " (Resolution: ", xy.x, "x", xy.y, ")" }));
        }
        return new Vector2((float)Math.Round((double)(single * (float)num), 2), (float)num);
    }
}
