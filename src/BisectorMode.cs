/*
 * Draws the two angle bisectors of two crossing geodesics in the upper half-plane model: one on
 * this mode's renderer, the other on a second renderer that Init registers. Meet finds the
 * crossing point and the Euclidean tangents of both inputs there. A bisector of those tangents
 * gives the direction, and GetOtherPointOnLineWithTangent turns that point and direction into a
 * second point of the bisecting geodesic. Both draw methods store the pair in parameters[2], which
 * GetStandardPoints returns. They throw NotFiniteNumberException when the inputs do not meet or a
 * point is not finite.
 */
using UnityEngine;
using EvklidFunctions;

internal class BisectorMode : DrawMode
{
    public BisectorMode() : base(new GetObjectType[] { GetObjectType.linelike, GetObjectType.linelike }, GetObjectType.line, true, false) { }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        var (p, t1, t2) = Meet(parameters);
        // The model is conformal, so a Euclidean bisector of the two tangents at p is tangent to a
        // hyperbolic bisector there. Draw uses bisector 0 and DrawOtherLine uses bisector 1;
        // otherwise the two methods are the same.
        var p2 = DrawerLobachevskiy.GetOtherPointOnLineWithTangent(t1.GetBisectors(t2)[0], p);
        if (!DrawerEvklid.IsNormal(p2) || !DrawerEvklid.IsNormal(p)) throw new System.NotFiniteNumberException("Прямые не пересекаются");
        DrawerLobachevskiy.DrawLine(p, p2, lineRenderer);
        parameters[2][0] = p;
        parameters[2][1] = p2;
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        // Grows parameters to three slots, the last holding two points; Draw writes parameters[2]
        // and GetStandardPoints reads parameters[^1], which is that same array.
        System.Array.Resize(ref parameters, 3);
        System.Array.Resize(ref parameters[^1], 2);
        // Registers a second drawing script with its own line renderer so the other bisector is
        // redrawn alongside this one; its InitOtherLine repeats the same resize.
        script.Add(new UpdateScriptSupport(GetNewLineRenderer(), DrawOtherLine, types, GetStandardPoints, GetObjectType.line, gameObjects, new InitFuncDelegat(InitOtherLine)));
    }
    public void InitOtherLine(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        System.Array.Resize(ref parameters, 3);
        System.Array.Resize(ref parameters[^1], 2);
    }
    public void DrawOtherLine(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        var (p, t1, t2) = Meet(parameters);
        var p2 = DrawerLobachevskiy.GetOtherPointOnLineWithTangent(t1.GetBisectors(t2)[1], p);
        if (!DrawerEvklid.IsNormal(p2) || !DrawerEvklid.IsNormal(p)) throw new System.NotFiniteNumberException("Прямые не пересекаются");
        DrawerLobachevskiy.DrawLine(p, p2, lineRenderer);
        parameters[2][0] = p;
        parameters[2][1] = p2;
    }

    /// <summary>
    /// The first meet of the two lines and their tangents there. A circle-like line is its circle
    /// about GetLineCenter; a vertical one is a Line and its own tangent.
    /// </summary>
    private static (Vector, Line, Line) Meet(Vector[][] parameters)
    {
        // Example: the points (0,1) and (2,1) are not vertical, so that input becomes the circle
        // about (1,0) through (0,1).
        EvklidObject[] lines = new EvklidObject[2];
        for (int i = 0; i < 2; i++)
            lines[i] = DrawerLobachevskiy.IsLineCircleLike(parameters[i][0], parameters[i][1]) ? new Circle(DrawerLobachevskiy.GetLineCenter(parameters[i][0], parameters[i][1]), parameters[i][0]) : new Line(parameters[i][0], parameters[i][1]);
        // Only the first intersection point is used. No intersection means the lines are parallel
        // or ultraparallel; two vertical lines are parallel.
        var points = (lines[0], lines[1]) switch
        {
            (Circle circle, Circle circle2) => Intersector.Intersect(circle, circle2),
            (Line line, Circle circle) => Intersector.Intersect(line, circle),
            (Circle circle, Line line) => Intersector.Intersect(circle, line),
            _ => new Vector[0]
        };
        if (points.Length == 0) throw new System.NotFiniteNumberException("Прямые не пересекаются");
        Line Tangent(EvklidObject line) => line is Circle circle ? circle.GetTangentLines(points[0])[0] : (Line)line;
        return (points[0], Tangent(lines[0]), Tangent(lines[1]));
    }

    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        // The same pair the draw methods store: the crossing point and the second bisector point.
        return new[] { parameters[^1][0], parameters[^1][1] };
    }
}
