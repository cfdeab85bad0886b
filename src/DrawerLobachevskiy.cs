/*
 * Geometry helpers for the upper half-plane model. A geodesic through two points is a vertical
 * line when their x coordinates are within IsSmall of each other; otherwise it is a semicircle
 * centred on y = 0, and GetLineCenter finds that centre. The utility methods derive centres, ideal
 * endpoints and further points on such geodesics. The drawing methods map each hyperbolic object
 * onto a Euclidean line, ray, section or arc and pass it to DrawerEvklid with the caller's
 * LineRenderer. MiddlePoint and DrawPerpendicular build the constructions the drawing modes use,
 * throwing NotFiniteNumberException when a step has no real solution.
 */
using System;
using System.Linq;
using UnityEngine;
using EvklidFunctions;

public static class DrawerLobachevskiy
{
    #region Utils
    /// <summary>
    /// The threshold is 1e-4; the Vector overload applies it to the Euclidean length.
    /// </summary>
    public static bool IsSmall(double x) => Math.Abs(x) < 0.0001f;
    public static bool IsSmall(Vector a) => IsSmall(Math.Sqrt(a.x * a.x + a.y * a.y));

    /// <summary>
    /// Left ideal endpoint: the centre minus the radius along x. Example: (0,1) and (2,1) give
    /// centre (1,0), radius √2 and endpoint (1-√2, 0). Needs a non-vertical pair, since
    /// GetLineCenter divides by the x difference.
    /// </summary>
    public static Vector GetLeftPointOfLine(Vector point1, Vector point2)
    {
        Vector center = GetLineCenter(point1, point2);
        point1 -= center;
        double r = Math.Sqrt(point1.x * point1.x + point1.y * point1.y);
        return center - new Vector(r, 0);
    }
    /// <summary>
    /// Returns a point of the geodesic through both points, above the midpoint of their x values.
    /// That is the plain midpoint for a vertical pair, otherwise the semicircle's height there.
    /// Example: (0,0) and (2,2) give centre (2,0), x offset -1 and r² 4, so the result is (1, √3).
    /// </summary>
    public static Vector GetNewPointOnLine(Vector point1, Vector point2)
    {
        if (IsSmall(point1.x - point2.x)) return (point1 + point2) / 2;
        Vector center = GetLineCenter(point1, point2);
        // The value returned with the false flag is used below as the squared radius, with x²
        // subtracted from it under the root.
        double radius = DrawerEvklid.GetRadius(center, point1, false);
        double xcoordinate = (point1.x + point2.x) / 2 - center.x;
        return new Vector(xcoordinate + center.x, Math.Sqrt(radius - xcoordinate * xcoordinate));
    }
    public static Vector GetRightPointOfLine(Vector point1, Vector point2)
    {
        Vector center = GetLineCenter(point1, point2);
        point1 -= center;
        double r = Math.Sqrt(point1.x * point1.x + point1.y * point1.y);
        return center + new Vector(r, 0);
    }
    /// <summary>
    /// Euclidean centre of a hyperbolic circle from its hyperbolic centre and one point on it: x is
    /// unchanged and y = ((px-cx)² + cy² + py²) / (2py), written here in expanded form. Example:
    /// centre (0,1) and point (0,2) give (0,1.25), the circle through (0,2) and (0,0.5). Needs
    /// point.y nonzero.
    /// </summary>
    public static Vector GetEvklidCenterOfCircle(Vector center, Vector point) => new Vector(center.x, (2 * point.x * (point.x - center.x) + center.y * center.y + point.y * point.y + center.x * center.x - point.x * point.x) / (2 * point.y));

    /// <summary>
    /// Solves |X-point1| = |X-point2| for X on y = 0, giving x = (x1²+y1²-x2²-y2²) / (2(x1-x2)).
    /// Example: (0,1) and (2,1) give (1,0).
    /// </summary>
    public static Vector GetLineCenter(Vector point1, Vector point2) => new Vector((point1.y * point1.y - point2.y * point2.y + point1.x * point1.x - point2.x * point2.x) / 2 / (point1.x - point2.x), 0);
    #endregion

    /// <summary>
    /// Whole geodesic: a vertical pair becomes a Euclidean line; otherwise the arc runs about the
    /// centre from the right ideal endpoint to the left one.
    /// </summary>
    public static void DrawLine(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        if (DrawerEvklid.IsSmall(point1.x - point2.x)) DrawerEvklid.DrawLine(point1, point2, lineRenderer);
        else DrawerEvklid.DrawArc(GetLineCenter(point1, point2), GetRightPointOfLine(point1, point2), GetLeftPointOfLine(point1, point2), lineRenderer);
    }
    /// <summary>
    /// The hyperbolic centre is moved to its Euclidean centre before the arc is drawn.
    /// </summary>
    public static void DrawArc(Vector center, Vector point1, Vector point2, LineRenderer lineRenderer) => DrawerEvklid.DrawArc(GetEvklidCenterOfCircle(center, point1), point1, point2, lineRenderer);
    /// <summary>
    /// Ray from point1 through point2. On a semicircle the arc runs from point1 to the ideal end on
    /// point2's side, which is the right end when point2 lies to the right.
    /// </summary>
    public static void DrawRay(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        if (DrawerEvklid.IsSmall(point1.x - point2.x)) DrawerEvklid.DrawRay(point1, point2, lineRenderer);
        else
        {
            Vector center = GetLineCenter(point1, point2);
            if (point1.x < point2.x) DrawerEvklid.DrawArc(center, GetRightPointOfLine(point1, point2), point1, lineRenderer);
            else DrawerEvklid.DrawArc(center, point1, GetLeftPointOfLine(point1, point2), lineRenderer);
        }
    }
    /// <summary>
    /// Passes the same point as both ends of the arc.
    /// </summary>
    public static void DrawCircle(Vector center, Vector point, LineRenderer lineRenderer) => DrawArc(center, point, point, lineRenderer);
    /// <summary>
    /// Arc between the two points, with the larger-x point always passed first, the same order
    /// DrawLine and DrawRay use.
    /// </summary>
    public static void DrawSection(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        if (DrawerEvklid.IsSmall(point1.x - point2.x)) DrawerEvklid.DrawSection(point1, point2, lineRenderer);
        else
        {
            Vector center = GetLineCenter(point1, point2);
            if (point1.x < point2.x) DrawerEvklid.DrawArc(center, point2, point1, lineRenderer);
            else DrawerEvklid.DrawArc(center, point1, point2, lineRenderer);
        }
    }

    public static Vector MiddlePoint(Vector a, Vector b)
    {
        // On a vertical geodesic the distance depends only on the ratio of heights, so the
        // midpoint height is their geometric mean: heights 1 and 4 give 2.
        if (DrawerEvklid.IsSmall(a.x - b.x)) return new(a.x, Math.Sqrt(a.y * b.y));
        var center = GetLineCenter(a, b);
        // t1 and t2 are the tangents at a and b, each perpendicular to its radius, and the result
        // is the semicircle point above where they cross. Example: (0,1) and (2,1) give y = x+1
        // and y = -x+3, crossing at (1,2), so the result is (1, √2).
        Line t1 = new Line(center, a).GetPerpendicular(a);
        Line t2 = new Line(center, b).GetPerpendicular(b);
        var intersection = Intersector.Intersect(t1, t2)[0];
        double x = intersection.x - center.x;
        // The value is negative when the crossing lies outside the semicircle's x span, where the
        // root would not be real.
        if (DrawerEvklid.GetRadius(center, a, false) - x * x < 0) throw new NotFiniteNumberException($"Середина отрезка между {a:0.0000} и {b:0.0000} дала сбой. Параметры: центр:{center:0.0000} касательные {t1} {t2} И их пересечение {intersection:0.0000}");
        return new(intersection.x, Math.Sqrt(DrawerEvklid.GetRadius(center, a, false) - x * x));
    }
    public static Vector GetOtherPointOnLineWithTangent(Line tangent, Vector point)
    {
        // When b is 0, the result is the point straight above at twice the height, a second point
        // of a vertical geodesic.
        if (tangent.b == 0) return new(point.x, point.y * 2);
        // Otherwise the geodesic is the semicircle centred where the normal to the tangent at
        // point meets the base line. Its right ideal end and point then go to GetNewPointOnLine to
        // give the second point.
        Vector center = Intersector.Intersect(Line.Base, tangent.GetPerpendicular(point))[0];
        Circle c = new(center, point);
        return GetNewPointOnLine(center + new Vector(c.r, 0), point);
    }
    public static bool IsLineCircleLike(Vector a, Vector b) => !IsSmall(a.x - b.x);

    /// <summary>
    /// Рисует перпендикуляр из 3-его вектора к линии между 1 и 2-ым.
    /// </summary>
    /// <returns>Новый вектор линии, относительно которой перпендикулна c.</returns>
    /// <exception cref="NotFiniteNumberException"></exception>
    public static Vector DrawPerpendicular(Vector a, Vector b, Vector c, LineRenderer lineRenderer)
    {
        // For a vertical line, the perpendicular through c is the semicircle centred at the line's
        // foot on the base line and passing through c. The returned point lies half a radius left
        // of that centre, at height r√3/2.
        if (DrawerEvklid.IsSmall(a.x - b.x))
        {
            Circle circle = new(Intersector.Intersect(new Line(a, b), Line.Base)[0], c);
            double xl = circle.x - circle.r;
            double xl1 = (xl - circle.x) / 2;
            Vector otherPoint = new((circle.x + xl) / 2, Math.Sqrt(circle.r * circle.r - xl1 * xl1));
            DrawLine(otherPoint, c, lineRenderer);
            return otherPoint;
        }
        // Otherwise the line from the centre through c is intersected with a concentric circle of
        // radius r² / t.Size(true), and the geodesic through the upper intersection and c is
        // drawn.
        var center = GetLineCenter(a, b);
        Circle circle2 = new(center, a);
        Section t = new Section(center, c);
        Circle newCircle = new(center, circle2.r * circle2.r / t.Size(true));
        var newPoints = Intersector.Intersect((Line)t, newCircle);
        // The swap leaves index 0 as the point with y ≥ 0.
        if (newPoints[0].y < 0) (newPoints[1], newPoints[0]) = (newPoints[0], newPoints[1]);
        // When the found point coincides with c, it cannot be the second point, so one is built
        // another way.
        if (DrawerEvklid.IsSmall(newPoints[0] - c))
        {
            // At the top of the semicircle the tangent is horizontal and never meets the axis, so
            // the perpendicular there is the vertical line through c.
            if (DrawerEvklid.IsSmall(c.x - center.x))
            {
                DrawLine(new(c.x, c.y * 2), c, lineRenderer);
                return new(c.x, c.y * 2);
            }
            Vector next;
            try
            {
                // The tangent to the given circle at c meets the base line at next. The circle
                // about next through c then crosses the given circle at right angles at c.
                next = Intersector.Intersect(circle2.GetTangentLines(newPoints[0])[0], Line.Base)[0];
            }
            catch { throw new NotFiniteNumberException(); }
            Circle circle = new(next, c);
            // This is the top of that semicircle; if it is c itself, the point half a radius left
            // of centre is used instead, as in the vertical branch.
            Vector otherPoint = new(circle.x, circle.r);
            if (DrawerEvklid.IsSmall(otherPoint - c))
            {
                double xl = circle.x - circle.r;
                double xl1 = (xl - circle.x) / 2;
                otherPoint = new((circle.x + xl) / 2, Math.Sqrt(circle.r * circle.r - xl1 * xl1));
            }
            DrawLine(otherPoint, c, lineRenderer);
            return otherPoint;
        }
        DrawLine(newPoints[0], c, lineRenderer);
        return newPoints[0];
    }
}
