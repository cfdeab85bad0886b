/*
 * Draws the two geodesics through a point that share an ideal end with a given line, one on this
 * mode's renderer and one on a second renderer that Init registers. For a semicircle, these ends
 * are its left and right ideal endpoints. For a vertical line, Draw uses the common end at the
 * top, giving the vertical through the point, and DrawOtherLine uses the line's foot on the base
 * line. Each method stores its second point in parameters[2][0], and GetStandardPoints pairs it
 * with the given point.
 */
using UnityEngine;
using EvklidFunctions;


public class LimitLinesMode : DrawMode
{
    public LimitLinesMode() : base(new GetObjectType[] { GetObjectType.linelike, GetObjectType.point }, GetObjectType.line) { }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        if (DrawerEvklid.IsSmall(parameters[0][0].x - parameters[0][1].x))
        {
            Line line = new(parameters[0][0], parameters[0][1]);
            // The Euclidean parallel through the point is vertical, so it meets the base line
            // straight below. GetNewPointOnLine then takes its vertical branch and returns (x,
            // y/2).
            Vector a = DrawerLobachevskiy.GetNewPointOnLine(Intersector.Intersect(Line.Base, line.GetParalelLine(parameters[1][0]))[0], parameters[1][0]);
            parameters[2][0] = a;
            DrawerLobachevskiy.DrawLine(a, parameters[1][0], lineRenderer);
        }
        else
        {
            // Semicircle case: the geodesic from the left ideal endpoint through the point, found
            // as the semicircle point above their x midpoint.
            Vector a = DrawerLobachevskiy.GetNewPointOnLine(DrawerLobachevskiy.GetLeftPointOfLine(parameters[0][0], parameters[0][1]), parameters[1][0]);
            parameters[2][0] = a;
            DrawerLobachevskiy.DrawLine(a, parameters[1][0], lineRenderer);
        }

    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        // The last slot holds the single computed point that the draw method writes and
        // GetStandardPoints reads.
        System.Array.Resize(ref parameters, 3);
        System.Array.Resize(ref parameters[^1], 1);
        script.Add(new UpdateScriptSupport(GetNewLineRenderer(), DrawOtherLine, types, GetStandardPoints, GetObjectType.line, gameObjects, new InitFuncDelegat(InitOtherLine)));
    }
    public void InitOtherLine(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        System.Array.Resize(ref parameters, 3);
        System.Array.Resize(ref parameters[^1], 1);
    }
    public void DrawOtherLine(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        if (DrawerEvklid.IsSmall(parameters[0][0].x - parameters[0][1].x))
        {
            Line line = new(parameters[0][0], parameters[0][1]);
            // The vertical line itself meets the base line at its foot, so this geodesic runs from
            // that ideal point through the given point.
            Vector a = DrawerLobachevskiy.GetNewPointOnLine(Intersector.Intersect(Line.Base, line)[0], parameters[1][0]);
            parameters[2][0] = a;
            DrawerLobachevskiy.DrawLine(a, parameters[1][0], lineRenderer);
        }
        else
        {
            Vector a = DrawerLobachevskiy.GetNewPointOnLine(DrawerLobachevskiy.GetRightPointOfLine(parameters[0][0], parameters[0][1]), parameters[1][0]);
            parameters[2][0] = a;
            DrawerLobachevskiy.DrawLine(a, parameters[1][0], lineRenderer);
        }

    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new[] { parameters[1][0], parameters[2][0] };
    }
}
