/*
 * Draws the geodesic through a given point at right angles to a given line, storing the second
 * point DrawPerpendicular returns in parameters[2][0].
 */
using UnityEngine;
using EvklidFunctions;

public class PerpendicularMode : DrawMode
{
    public PerpendicularMode() : base(new GetObjectType[] { GetObjectType.linelike, GetObjectType.point }, GetObjectType.line) { }


    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        parameters[2][0] = DrawerLobachevskiy.DrawPerpendicular(parameters[0][0], parameters[0][1], parameters[1][0], lineRenderer);
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        System.Array.Resize(ref parameters, 3);
        // This one-point slot is what GetStandardPoints pairs with the given point to describe the
        // perpendicular.
        System.Array.Resize(ref parameters[^1], 1);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new[] { parameters[1][0], parameters[^1][0] };
    }
}
