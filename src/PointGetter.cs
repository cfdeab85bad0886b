/*
 * Finds or creates point objects by cloning a template point under a container. Get first looks
 * for an existing point under the cursor whose movability fits the filter and creates one at the
 * cursor's world position only when none fits.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointGetter
{
    private readonly GameObject PointOriginal;
    private readonly Transform ContainerTransform;

    public PointGetter()
    {
        PointOriginal = GameObject.Find("Objects/Point");
        ContainerTransform = GameObject.Find("Containers/Point").transform;
    }

    public GameObject Create(Vector3 Coords, CanMove canMove = CanMove.yes)
    {
        GameObject obj = Object.Instantiate(PointOriginal, ContainerTransform);
        obj.transform.localPosition = Coords;
        WhatIsThat script = obj.GetComponent<WhatIsThat>();
        script.what = GetObjectType.point;
        // The standard point is the local position under the container, taken after placement.
        script.standardPoints = new EvklidFunctions.Vector[] { new EvklidFunctions.Vector(obj.transform.localPosition) };
        script.canMove = canMove;
        return obj;
    }

    /// <summary>
    /// Returns null without creating anything when the ray hits an untagged collider, or when no
    /// point fits and addIfNotExist is false.
    /// </summary>
    public GameObject Get(Vector3 MouseCoords, bool addIfNotExist = true, CanMove canMove = CanMove.any)
    {
        List<GameObject> arr = ObjectsGetter.GetAll(MouseCoords, GetObjectType.point, out bool ok);
        GameObject ans = null;
        if (!ok)
        {
            return null;
        }
        foreach (GameObject obj in arr)
        {
            CanMove curCanMove = obj.GetComponent<WhatIsThat>().canMove;
            // A point qualifies when its own movability flag is included in the requested filter;
            // the default any accepts every point.
            if (canMove.HasFlag(curCanMove))
            {
                ans = obj;
                break;
            }
        }
        if (ans != null || !addIfNotExist)
        {
            return ans;
        }
        // A created point cannot keep the filter value any, so it becomes movable.
        if (canMove == CanMove.any)
        {
            canMove = CanMove.yes;
        }

        return Create(CoordsTransformator.Transform(MouseCoords), canMove);
    }
}
