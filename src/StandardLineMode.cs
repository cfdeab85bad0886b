/*
 * Draws the whole geodesic through two chosen points, which are also its standard points. DrawLine
 * chooses a vertical line or a semicircle depending on whether their x values nearly match.
 */
using UnityEngine;
using EvklidFunctions;

internal class StandardLineMode : DrawMode
{
    public StandardLineMode() : base(new GetObjectType[] { GetObjectType.point, GetObjectType.point }, GetObjectType.line, true) { }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        DrawerLobachevskiy.DrawLine(parameters[0][0], parameters[1][0], lineRenderer);
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new[] { parameters[0][0], parameters[1][0] };
    }
}
