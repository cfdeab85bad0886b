/*
 * Draws a circle from two points clicked in order by passing them, first then second, to
 * DrawerLobachevskiy.DrawCircle. Those same two points are kept as its standard points.
 */
using UnityEngine;

public class StandardCircleMode : DrawMode
{
    public StandardCircleMode() : base(new GetObjectType[] { GetObjectType.point, GetObjectType.point }, GetObjectType.circle, true)
    {
    }

    public override void Draw(ref EvklidFunctions.Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        DrawerLobachevskiy.DrawCircle(parameters[0][0], parameters[1][0], lineRenderer);
    }

    protected override EvklidFunctions.Vector[] GetStandardPoints(ref EvklidFunctions.Vector[][] parameters, GetObjectType[] types)
    {
        return new EvklidFunctions.Vector[] { parameters[0][0], parameters[1][0] };
    }
}
