/*
 * Checks the geometry helpers directly on small Euclidean cases, and replays a few tool runs with
 * awkward inputs: clicking a circle, lines that fail to meet, vertical lines. The direct cases
 * show that an intersection keeps only the meets lying on bounded figures. A section orders its
 * ends, and a circle inverts points inside it. Scene cases show that a figure whose construction
 * fails holds NaN and is parked at y = -100. Such a figure gets a real position again once a drag
 * lets its parents meet.
 */
using System.Linq;
using EvklidFunctions;
using UnityEngine;
using Xunit;
using Vector = EvklidFunctions.Vector;

/// <summary>
/// The rules that the jobs rest on: the Euclidean meets and bounds, and how figures fail and come back.
/// </summary>
public class RuleTests : SceneTest
{
    private static Vector V(double x, double y) => new Vector(x, y);

    [Fact]
    public void IntersectorKeepsOnlyMeetsInsideBoundedFigures()
    {
        // The two diagonals of the square (0, 0)–(2, 2) cross at its centre. Cutting the first
        // diagonal short at (0.5, 0.5) leaves no meet.
        Assert.Equal(new[] { V(1, 1) }, Intersector.Intersect(new Section(V(0, 0), V(2, 2)), new Section(V(0, 2), V(2, 0))));
        Assert.Empty(Intersector.Intersect(new Section(V(0, 0), V(0.5, 0.5)), new Section(V(0, 2), V(2, 0))));
        // The line through the ray meets the circle at (5, 0) and (-5, 0), but only (5, 0) lies
        // ahead of the ray.
        Assert.Equal(new[] { V(5, 0) }, Intersector.Intersect(new EvklidFunctions.Ray(Vector.Zeros, V(1, 0)), new Circle(Vector.Zeros, 5)));
        Arc upper = new Arc(Vector.Zeros, V(5, 0), V(-5, 0));
        // The expected meets (±4, 3) put Line(0, 1, -3) at y = 3. The line at y = -3 misses the
        // upper arc entirely.
        Assert.Equal(new[] { V(-4, 3), V(4, 3) }, Intersector.Intersect(upper, new Line(0, 1, -3)));
        Assert.Empty(Intersector.Intersect(upper, new Line(0, 1, 3)));
        // An arc from the bottom round the right to the top passes angle 0.
        Arc right = new Arc(Vector.Zeros, V(0, -5), V(0, 5));
        // The results place Line(1, 0, -4) at x = 4, crossing the right arc twice. The line at x =
        // -4 meets only the left half, which is not on the arc.
        Assert.Equal(new[] { V(4, 3), V(4, -3) }, Intersector.Intersect(right, new Line(1, 0, -4)));
        Assert.Empty(Intersector.Intersect(right, new Line(1, 0, 4)));
    }

    [Fact]
    public void ContainerTestsVerticalSectionsByYAndRaysByDirection()
    {
        Section vertical = new Section(V(1, 3), V(1, 0));
        Assert.True(Container.Contain(vertical, V(1, 2)));
        // On a vertical section only y decides whether a point is inside, so (1, 4) lies past the
        // top end.
        Assert.False(Container.Contain(vertical, V(1, 4)));
        Assert.False(Container.Contain(vertical, V(1.1, 2)));
        EvklidFunctions.Ray down = new EvklidFunctions.Ray(Vector.Zeros, V(0, -1));
        Assert.True(Container.Contain(down, V(0, -3)));
        // A point on the ray's line behind its start is not contained.
        Assert.False(Container.Contain(down, V(0, 3)));
    }

    [Fact]
    public void SectionPutsTheSmallerEndFirst()
    {
        Section section = new Section(V(2, 1), V(0, 5));
        Assert.Equal(V(0, 5), section.start);
        // The end with the smaller x comes first.
        Assert.Equal(V(2, 1), section.finish);
        // When both ends have the same x, the smaller y comes first.
        Assert.Equal(V(1, 0), new Section(V(1, 3), V(1, 0)).start);
    }

    [Fact]
    public void InverseOfAPointInsideTheCircleLiesOutside()
    {
        Circle circle = new Circle(Vector.Zeros, 5);
        Vector inverse = circle.Inverse(V(3, 0));
        // Inversion maps distance 3 to 25 / 3 along the same direction.
        Assert.Equal(25.0 / 3, inverse.x, 6);
        Assert.Equal(0, inverse.y, 6);
        // A point on the circle maps to itself.
        Assert.Equal(V(3, 4), circle.Inverse(V(3, 4)));
    }

    [Fact]
    public void MidpointOfACircleTakesOneClickAndIsItsCentre()
    {
        // The circle's hyperbolic radius is ln 1.5, so it spans y from 10 / 1.5 ≈ 6.667 up to 15.
        // Its Euclidean centre is therefore (40, 10.8333) with radius 4.1667, and the click hits
        // its rightmost point.
        Run("button 6", "click 40 10", "click 40 15", "button 8", "click 44.1667 10.8333");
        WhatIsThat centre = Figures(GetObjectType.point).Single(point => point.canMove == CanMove.not);
        Near(40, 10, centre.standardPoints[0]);
        Near(40, 10, new Vector(centre.transform.localPosition));
    }

    [Fact]
    public void FailedFigureIsMarkedNaNAndComesBackWhenItsParentsAllowIt()
    {
        // Line 1 spans 23.8…46.2 on the axis and line 2 53.8…76.2: they do not meet.
        Run("button 5", "click 30 10", "click 40 10", "click 60 10", "click 70 10", "button 12", "click 35 11.1803", "click 65 11.1803");
        WhatIsThat[] meets = Figures(GetObjectType.point).Where(point => point.canMove == CanMove.not).ToArray();
        Assert.Equal(2, meets.Length);
        Assert.All(meets, meet => Assert.True(double.IsNaN(meet.standardPoints[0].x)));
        // A failed figure is parked at y = -100, below the axis.
        Assert.All(meets, meet => Assert.Equal(-100, meet.transform.localPosition.y));
        Run("button 0", "drag 60 10 45 10");
        Assert.True(meets[0].standardPoints[0].y > 0);
        Near(meets[0].standardPoints[0].x, meets[0].standardPoints[0].y, new Vector(meets[0].transform.localPosition));
        // Only the first meet returns after the drag; the second stays NaN.
        Assert.True(double.IsNaN(meets[1].standardPoints[0].x));
    }

    [Fact]
    public void PerpendicularBisectorOfALevelSectionIsVertical()
    {
        // The section's semicircle has centre 50 and radius √200 ≈ 14.1421, so the click hits its
        // top.
        Run("button 3", "click 40 10", "click 60 10", "button 11", "click 50 14.1421");
        WhatIsThat line = Figures(GetObjectType.line).Single();
        Near(50, 14.142136, line.standardPoints[0]);
        LineRenderer lineRenderer = line.GetComponent<LineRenderer>();
        Assert.Equal(50, lineRenderer.GetPosition(0).x, 3);
        Assert.Equal(50, lineRenderer.GetPosition(lineRenderer.positionCount - 1).x, 3);
    }

    [Fact]
    public void AngleBisectorsOfAVerticalLineAndASemicircleMeetOnTheVerticalLine()
    {
        Run("button 5", "click 45 5", "click 45 30", "click 40 10", "click 60 10", "button 21", "click 45 20", "click 50 14.1421");
        WhatIsThat[] bisectors = Figures(GetObjectType.line).Skip(2).ToArray();
        Assert.Equal(2, bisectors.Length);
        // The lines meet where x = 45 crosses the semicircle, at y = √(200 - 25) = √175 ≈ 13.2288.
        Assert.All(bisectors, bisector => Near(45, 13.228757, bisector.standardPoints[0]));
        (double centre1, double radius1) = Semicircle(bisectors[0].standardPoints[0], bisectors[0].standardPoints[1]);
        (double centre2, double radius2) = Semicircle(bisectors[1].standardPoints[0], bisectors[1].standardPoints[1]);
        // The bisectors' centres fall on the semicircle's ends, 50 ± √200. Their radii reach the
        // meet, for example √(19.142² + 175) ≈ 23.268.
        Assert.Equal(64.142136, centre1, 3);
        Assert.Equal(23.268463, radius1, 3);
        Assert.Equal(35.857864, centre2, 3);
        Assert.Equal(16.080381, radius2, 3);
    }
}
