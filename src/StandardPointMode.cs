/*
 * Creates a free point from a single picked point; nothing is drawn, and the picked row serves as
 * its standard points.
 */
using EvklidFunctions;
using UnityEngine;

public class StandardPointMode : DrawMode
{
    public StandardPointMode() : base(new GetObjectType[]{GetObjectType.point}, GetObjectType.point, true)
    {
    }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, 
        GetObjectType[] types, ref object[] other)
    {
    }
    protected override EvklidFunctions.Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        // Returns the row array itself rather than a new array.
        return parameters[0];
    }
}
