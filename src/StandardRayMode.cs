/*
 * Builds a ray from two picked points, drawn by DrawerLobachevskiy.DrawRay and reporting both
 * points as its standard points.
 */
using EvklidFunctions;
using UnityEngine;

internal class StandardRayMode : DrawMode
{
    public StandardRayMode() : base(new GetObjectType[]{GetObjectType.point, GetObjectType.point}, GetObjectType.ray, true)
    {
    }

    public override void Draw(ref EvklidFunctions.Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        // Redrawn each time from the current first entry of both input rows.
        DrawerLobachevskiy.DrawRay(parameters[0][0], parameters[1][0], lineRenderer);
    }
    
    protected override EvklidFunctions.Vector[] GetStandardPoints(ref EvklidFunctions.Vector[][] parameters, GetObjectType[] types)
    {
        // Order is kept: first pick, then second pick.
        return new EvklidFunctions.Vector[]{parameters[0][0], parameters[1][0]};
    }
}
