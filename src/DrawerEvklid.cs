/*
 * Holds Euclidean drawing and geometry helpers that turn vectors into LineRenderer positions.
 * Lines and rays are cut at the left and right edges of the camera's current view, so they depend
 * on the camera's position when drawn. Arcs and circles are sampled every 0.01 radians,
 * counter-clockwise.
 */
using System;
using UnityEngine;
using EvklidFunctions;
using static System.Math;

public static class DrawerEvklid
{
    public static bool IsSmall(double x)
    {
        // Tolerance of 1e-4 is shared by all near-zero and near-equal checks.
        return Abs(x) < 1e-4f;
    }

    public static bool IsNormal(Vector a, bool checkY = true)
    {
        if (checkY)
        {
            // With checkY the point must also lie above the x-axis by at least the tolerance, so
            // y=0 and values within 1e-4 of it fail.
            return double.IsFinite(a.x) && double.IsFinite(a.y) && !IsSmall(a.y) && a.y >= 0;
        }
        else
        {
            return double.IsFinite(a.x) && double.IsFinite(a.y);
        }
    }
    public static bool IsSmall(Vector a)
    {
        return IsSmall(a.x) && IsSmall(a.y);
    }
    /// <summary>
    /// Returns the distance, or its square when useSqrt is false, which avoids the root for
    /// comparisons.
    /// </summary>
    public static double GetRadius(Vector center, Vector point, bool useSqrt = true)
    {
        point -= center;
        double a = point.x * point.x + point.y * point.y;
        if (useSqrt)
        {
            return Sqrt(a);
        }
        return a;
    }

    private static Vector3 GetDeltaVector()
    {
        return Camera.main.GetComponent<CameraMover>().GetDeltaVector();
    }
    public static void DrawLine(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        lineRenderer.positionCount = 2;
        var right = new Vector(GetDeltaVector() + Camera.main.transform.position);
        var left = new Vector(-GetDeltaVector() + Camera.main.transform.position);
        double dy = point1.y - point2.y;
        double dx = point1.x - point2.x;
        // A nearly vertical pair is drawn as a vertical segment from y=-100 to y=200000 instead of
        // dividing by a tiny dx.
        if (IsSmall(dx))
        {
            lineRenderer.SetPosition(0, new Vector(point1.x, -100).ToVector3());
            lineRenderer.SetPosition(1, new Vector(point2.x, 200000).ToVector3());
            return;
        }
        
        // Slope-intercept form evaluated at the view's right and left edges; for (0,0),(1,2) k=2,
        // b=0, and with camera x=5 and half-width 8 the ends are (13,26) and (-3,-6).
        double k = dy / dx;
        double b = point1.y - k * point1.x;
        lineRenderer.SetPosition(0, new Vector(right.x, right.x * k + b).ToVector3());
        lineRenderer.SetPosition(1, new Vector(left.x, left.x * k + b).ToVector3());
   }
    public static double GetRadian(Vector center, Vector point)
    {
        point -= center;
        // Atan2 gives (−π, π]; negatives are shifted so the result lies in [0, 2π).
        double ans = Atan2(point.y, point.x);
        if (ans < 0)
        {
            ans += 2 * PI;
        }
        return ans;
    }
    public static void DrawArc(Vector center, Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        double firstAngle = GetRadian(center, point1);
        double secondAngle = GetRadian(center, point2);
        point1 -= center;
        // Radius comes from point1 alone; point2 only sets the end angle.
        double radius = Sqrt(point1.x * point1.x + point1.y * point1.y);
        // Runs counter-clockwise from point1 to point2; an equal or smaller end angle gains a full
        // turn, so identical points give a full circle.
        if (secondAngle <= firstAngle)
        {
            secondAngle += 2 * PI;
        }
        // For a quarter turn, 1.5708/0.01 gives n=157, so 158 sampled positions plus the exact end
        // point make 159.
        int n = (int)((secondAngle - firstAngle) / 0.01f);
        lineRenderer.positionCount = n + 2;
        for (int i = 0; i <= n; i++)
        {
            Vector newpoint = new Vector(Cos(firstAngle), Sin(firstAngle)) * radius + center;
            lineRenderer.SetPosition(i, newpoint.ToVector3());
            firstAngle += 0.01f;
        }
        Vector pos = new Vector(Cos(secondAngle), Sin(secondAngle)) * radius + center;
        lineRenderer.SetPosition(n + 1, pos.ToVector3());
    }

    public static void DrawRay(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        lineRenderer.positionCount = 2;
        Vector right = new(Camera.main.transform.position);
        double dy = point1.y - point2.y;
        double dx = point1.x - point2.x;
        lineRenderer.SetPosition(0, point1.ToVector3());
        // The ray starts at point1 and runs to the view's right edge when point2 is to the right,
        // otherwise to the left edge; a nearly vertical ray goes to y=200000 or y=-100 by the sign
        // of dy.
        if (point1.x < point2.x)
        {
            right += GetDeltaVector();
        }
        else
        {
            if (IsSmall(dx))
            {
                if (point1.y < point2.y)
                {
                    lineRenderer.SetPosition(1, new Vector(point1.x, 200000).ToVector3());
                }
                else
                {
                    lineRenderer.SetPosition(1, new Vector(point1.x, -100).ToVector3());
                }
                return;
            }

            right -= GetDeltaVector();
        }

        double k = dy / dx;
        double b = point1.y - k * point1.x;
        lineRenderer.SetPosition(1, new Vector(right.x, right.x * k + b).ToVector3());
    }
    
    public static void DrawCircle(Vector center, Vector point, LineRenderer lineRenderer)
    {
        DrawArc(center, point, point, lineRenderer);
    }

    public static void DrawSection(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        lineRenderer.positionCount = 2;
        lineRenderer.SetPosition(0, point1.ToVector3());
        lineRenderer.SetPosition(1, point2.ToVector3());
    }
    
    /// <summary>
    /// Builds the line through point with slope tan(alpha); the coefficients (−tan α, 1, tan α·px −
    /// py) sum to zero at point. Only an exact π/2 takes the vertical branch.
    /// </summary>
    public static EvklidFunctions.Line GetLineWithAngleFromGorizont(double alpha, Vector point)
    {
        if (alpha == Math.PI / 2)
        {
            return new EvklidFunctions.Line(1, 0, -point.x);
        }
        return new EvklidFunctions.Line(-Math.Tan(alpha), 1, Math.Tan(alpha) * point.x - point.y);
    }
}
