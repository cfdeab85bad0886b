/*
 * Builds a circle through three clicked points: it finds the Euclidean circumcentre from two
 * perpendicular bisectors, derives a second centre point from it, and stores that point in an
 * extra fourth parameter slot that Init adds, so the stored standard points are that point and the
 * first clicked point.
 */
using System;
using UnityEngine;

public class CircleFrom3PointsMode : DrawMode
{
    public CircleFrom3PointsMode() : base(new GetObjectType[] { GetObjectType.point, GetObjectType.point, GetObjectType.point }, GetObjectType.circle, true)
    {
    }

    public override void Draw(ref EvklidFunctions.Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        EvklidFunctions.Vector A = parameters[0][0];
        EvklidFunctions.Vector B = parameters[1][0];
        EvklidFunctions.Vector C = parameters[2][0];
        EvklidFunctions.Section AB = new(A, B);
        EvklidFunctions.Section BC = new(B, C);
        EvklidFunctions.Line firstline = AB.GetMiddlePerpendicular();
        EvklidFunctions.Line secondline = BC.GetMiddlePerpendicular();
        EvklidFunctions.Vector point = EvklidFunctions.Intersector.Intersect(firstline, secondline)[0];
        // With circumcentre (cx, cy) and r the distance to A, the y here equals sqrt(cy² − r²);
        // for A=(0,1) and centre (0,2), r=1 and y=sqrt(3). If the circle reaches y≤0 the root is
        // NaN or near zero and IsNormal rejects it.
        EvklidFunctions.Vector newC = new(point.x, Math.Sqrt(2 * A.y * point.y - A.y * A.y - (A.x - point.x) * (A.x - point.x)));
        parameters[3][0] = newC;
        if (!DrawerEvklid.IsNormal(newC))
        {
            throw new System.NotFiniteNumberException(String.Format("trueCenter={0}", newC));
        }
        DrawerEvklid.DrawCircle(point, A, lineRenderer);
    }

    public override void Init(ref EvklidFunctions.Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        // Grows the parameter array to four entries so Draw can write its derived point into
        // parameters[3][0].
        Array.Resize(ref parameters, 4);
        Array.Resize(ref parameters[3], 1);
    }

    protected override EvklidFunctions.Vector[] GetStandardPoints(ref EvklidFunctions.Vector[][] parameters, GetObjectType[] types)
    {
        return new EvklidFunctions.Vector[] { parameters[3][0], parameters[0][0] };
    }
}
