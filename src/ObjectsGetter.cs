/*
 * Finds the tagged objects under the mouse by casting a ray through every collider on the cursor.
 * A hit without WhatIsThat makes the whole query fail with res false and an empty list; otherwise
 * objects whose type is included in the requested flags are kept.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ObjectsGetter
{
    public static List<GameObject> GetAll(Vector3 MouseCoords, GetObjectType type, out bool res)
    {
        Ray r = Camera.main.ScreenPointToRay(MouseCoords);
        List<GameObject> arr = new();
        res = true;
        RaycastHit[] hits = Physics.RaycastAll(r);
        foreach (RaycastHit hit in hits)
        {
            GameObject obj = hit.collider.gameObject;
            WhatIsThat script = obj.GetComponent<WhatIsThat>();
            if (script == null)
            {
                res = false;
                return new List<GameObject>();
            }
            if (type.HasFlag(script.what))
            {
                arr.Add(obj);
            }
        }
        return arr;
    }

    /// <summary>
    /// Returns the first match in the order RaycastAll gives, which is not sorted by distance, or
    /// null when none match.
    /// </summary>
    public static GameObject GetOne(Vector3 MouseCoords, GetObjectType type, out bool res)
    {
        List<GameObject> arr = GetAll(MouseCoords, type, out res);
        foreach (GameObject obj in arr)
        {
            return obj;
        }
        return null;
    }
}
