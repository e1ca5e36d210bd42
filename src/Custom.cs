/*
 * Helpers: a depth-first search of a transform tree by exact name, which PlayerControl uses for
 * its power-up children, and a formatter that shows seconds as mm:ss.
 */
using UnityEngine;

public static class Custom
{
    /// <summary>
    /// Depth first by name; null if none.
    /// </summary>
    public static Transform SearchHierarchyForBone(Transform current, string name)
    {
        if (current.name == name)
            return current;
        for (int i = 0; i < current.childCount; i++)
        {
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }

    public static int Float2Time(float time)
    {
        return (int)time;
    }

    public static string Time2String(float time)
    {
        int seconds = Float2Time(time);
        // Seconds are truncated: 125.9 gives 125, shown as 02:05.
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
