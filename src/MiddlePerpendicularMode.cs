/*
 * Draws the perpendicular bisector of a section. MiddlePoint finds the midpoint, and
 * DrawPerpendicular draws the geodesic through it at right angles to the section's line; both
 * results are stored in parameters[1].
 */
using UnityEngine;
using EvklidFunctions;

public class MiddlePerpendicularMode : DrawMode
{
    public MiddlePerpendicularMode() : base(new GetObjectType[] { GetObjectType.section }, GetObjectType.line, true) { }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        // The midpoint is stored first because the next line passes it to DrawPerpendicular as the
        // point the perpendicular goes through.
        parameters[^1][0] = DrawerLobachevskiy.MiddlePoint(parameters[0][0], parameters[0][1]);
        parameters[^1][1] = DrawerLobachevskiy.DrawPerpendicular(parameters[0][0], parameters[0][1], parameters[^1][0], lineRenderer);
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        System.Array.Resize(ref parameters, 2);
        System.Array.Resize(ref parameters[^1], 2);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new[] { parameters[^1][0], parameters[^1][1] };
    }
}
