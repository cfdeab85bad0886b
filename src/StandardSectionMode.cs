/*
 * Builds a segment between two picked points, drawn by DrawerLobachevskiy.DrawSection and
 * reporting both ends as standard points.
 */
using UnityEngine;

public class StandardSectionMode : DrawMode
{
    public StandardSectionMode() : base(new GetObjectType[]{GetObjectType.point, GetObjectType.point}, GetObjectType.section, true)
    {
    }

    public override void Draw(ref EvklidFunctions.Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        // Redrawn each time from the current first entry of both input rows.
        DrawerLobachevskiy.DrawSection(parameters[0][0], parameters[1][0], lineRenderer);
    }
    
    protected override EvklidFunctions.Vector[] GetStandardPoints(ref EvklidFunctions.Vector[][] parameters, GetObjectType[] types)
    {
        // Order is kept: first pick, then second pick.
        return new EvklidFunctions.Vector[]{parameters[0][0], parameters[1][0]};
    }
}
