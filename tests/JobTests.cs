/*
 * Drives the program through its host with the same commands a user gives, then checks the figures
 * left in the scene. The assertions show which tool each button picks: 1 free point, 3 section, 4
 * ray, 5 line, 6 and 7 circles, 8 midpoint, 2 delete, 0 move, 22 hide and -1 show hidden. Clicks
 * and drags give coordinates in the upper half-plane. Most expected values are recomputed from the
 * clicked points with SceneTest's Semicircle and HyperbolicDistance, not read back from the
 * program.
 */
using System;
using System.Linq;
using EvklidFunctions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of the program, run through the host as a user runs it.
/// </summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// Assert.Single fails unless exactly one figure of that kind is in the scene, so every caller
    /// also checks the count.
    /// </summary>
    private WhatIsThat Single(GetObjectType what) => Assert.Single(Figures(what));

    /// <summary>
    /// Wraps a renderer vertex in the program's own Vector type so that Near and HyperbolicDistance
    /// can take it.
    /// </summary>
    private static Vector Position(LineRenderer lineRenderer, int index) => new Vector(lineRenderer.GetPosition(index));

    /// <summary>
    /// Line 1 through (30, 10) and (40, 10), line 2 through (44, 12) and (56, 6); the commands that
    /// follow click line 1 at (35, 11.1803) and line 2 at (45.5, 12.0934).
    /// </summary>
    private void TwoCrossingLines(int button)
    {
        Run("button 5", "click 30 10", "click 40 10", "click 44 12", "click 56 6", "button " + button, "click 35 11.1803", "click 45.5 12.0934");
    }

    [Fact]
    public void StartLoadsTheSceneInMoveMode()
    {
        // Main reads its commands from the supplied standard input, here a single show.
        string output = Printed(Program.Main, "show\n");
        Assert.Contains("camera at 37.333, 21, size 21", output);
        Assert.Contains("mode MoveMode", output);
    }

    [Fact]
    public void ToolbarButtonShowsItsSpriteAndDropsTheOldPicks()
    {
        Run("button 3", "click 30 10");
        WhatIsThat picked = Single(GetObjectType.point);
        Assert.True(SceneHost.IsHighlighted(picked.gameObject));
        Run("button 5");
        Assert.False(SceneHost.IsHighlighted(picked.gameObject));
        // Only the sprite of the chosen button, 5, switches to its active picture; every other
        // button keeps its plain one.
        for (int i = 0; i < host.updater.buttons.Count; i++)
            Assert.Same(i == 5 ? host.updater.but_sprite_act[i] : host.updater.but_sprite[i], host.updater.buttons[i].sprite);
        // The line starts at (40, 10), so the point picked before the switch is no longer counted
        // as a pick.
        Run("click 40 10", "click 50 10");
        Assert.Empty(Figures(GetObjectType.section));
        Near(40, 10, Single(GetObjectType.line).standardPoints[0]);
    }

    [Fact]
    public void CameraPansAndZoomsAboveTheAxisAndRescalesWhatIsDrawn()
    {
        // A section and its first point deleted beforehand leave nothing behind that the zoom calls.
        Run("button 3", "click 50 10", "click 60 10", "button 2", "click 50 10", "wait 1");
        Run("button 3", "click 30 10", "click 40 10", "key W 10", "key D 10");
        Camera camera = Camera.main;
        // Ten W steps and ten D steps each move the camera 10.5 from (37.333, 21), that is 1.05
        // per step at size 21.
        Assert.Equal(31.5, camera.transform.position.y, 2);
        Assert.Equal(47.833, camera.transform.position.x, 2);
        Run("key S 100");
        // After many S steps the camera's lower edge rests on the x axis, within 0.001, and goes
        // no lower.
        Assert.InRange(camera.transform.position.y - camera.orthographicSize, 0, 1e-3);
        Run("key DownArrow 10");
        float scale = camera.orthographicSize / 21f;
        // Each DownArrow step multiplies the size by 0.99, so ten steps give 0.99^10 ≈ 0.9044.
        Assert.Equal(Math.Pow(0.99, 10), scale, 4);
        // Line widths and point sizes follow the same factor, so figures keep their size on
        // screen.
        Assert.Equal(scale, Single(GetObjectType.section).GetComponent<LineRenderer>().widthMultiplier);
        Assert.All(Figures(GetObjectType.point), point => Assert.Equal(scale, point.transform.localScale.x));
        Assert.Equal(510f * camera.orthographicSize / 540f, camera.GetComponent<BoxCollider>().size.x, 4);
    }

    [Fact]
    public void FreePointModePutsAMovablePointWhereClickedButNotOnTheToolbar()
    {
        Run("button 1", "click 30 10");
        // Only the point from the free-point tool can move, which sets it apart from any other
        // points.
        WhatIsThat point = Figures(GetObjectType.point).Single(figure => figure.canMove == CanMove.yes);
        Near(30, 10, point.standardPoints[0]);
        Near(30, 10, new Vector(point.transform.localPosition));
        int figures = host.Figures().Count;
        // A click at (10, 10) must leave the number of figures unchanged.
        Run("click 10 10");
        Assert.Equal(figures, host.Figures().Count);
    }

    [Fact]
    public void MovingAPointRedrawsTheFiguresBuiltOnIt()
    {
        // Button 0 drags the section's first end from (30, 10) to (35, 15).
        Run("button 3", "click 30 10", "click 40 10", "button 0", "drag 30 10 35 15");
        WhatIsThat section = Single(GetObjectType.section);
        Near(35, 15, section.standardPoints[0]);
        LineRenderer lineRenderer = section.GetComponent<LineRenderer>();
        // The renderer draws a section from its second standard point back to its first, so the
        // moved end is its last vertex.
        Near(35, 15, Position(lineRenderer, lineRenderer.positionCount - 1));
        Assert.All(Figures(GetObjectType.point), point => Assert.False(SceneHost.IsHighlighted(point.gameObject)));
    }

    [Fact]
    public void DeletingAPointRemovesTheFiguresBuiltOnIt()
    {
        // The click at x = 35 lies on the section's semicircle, which has centre 31.25 and radius
        // √101.5625, so y = √87.5 ≈ 9.3541. This gives the midpoint tool its section with a single
        // click.
        Run("button 3", "click 30 10", "click 40 5", "button 8", "click 35 9.3541", "button 2", "click 30 10", "wait 2");
        Near(40, 5, Single(GetObjectType.point).standardPoints[0]);
        // Deleting (30, 10) removes the section and the midpoint built on it, leaving only (40,
        // 5).
        Assert.Single(host.Figures());
    }

    [Fact]
    public void SectionRayAndLineJoinTwoDifferentPoints()
    {
        // Clicking the same point twice makes no section.
        Run("button 3", "click 30 10", "click 30 10");
        Assert.Empty(Figures(GetObjectType.section));
        Run("click 40 10", "button 4", "click 30 10", "click 40 5", "button 5", "click 40 10", "click 40 5");
        WhatIsThat section = Single(GetObjectType.section);
        Near(30, 10, section.standardPoints[0]);
        Near(40, 10, section.standardPoints[1]);
        LineRenderer lineRenderer = section.GetComponent<LineRenderer>();
        Near(40, 10, Position(lineRenderer, 0));
        Near(30, 10, Position(lineRenderer, lineRenderer.positionCount - 1));
        WhatIsThat ray = Single(GetObjectType.ray);
        Near(40, 5, ray.standardPoints[1]);
        lineRenderer = ray.GetComponent<LineRenderer>();
        (double centre, double radius) = Semicircle(ray.standardPoints[0], ray.standardPoints[1]);
        // The ray runs past (40, 5) down to the axis. Its semicircle has centre 31.25 and radius ≈
        // 10.078, so it ends at about (41.33, 0).
        Near(centre + radius, 0, Position(lineRenderer, 0));
        Near(30, 10, Position(lineRenderer, lineRenderer.positionCount - 1));
        lineRenderer = Single(GetObjectType.line).GetComponent<LineRenderer>();
        // Both ends share x = 40, so this line is drawn as a vertical ray and not as a semicircle.
        Assert.Equal(40, lineRenderer.GetPosition(0).x, 3);
        Assert.Equal(40, lineRenderer.GetPosition(1).x, 3);
    }

    [Fact]
    public void CircleRunsAtOneHyperbolicDistanceFromItsCentre()
    {
        Run("button 6", "click 40 10", "click 40 15");
        WhatIsThat circle = Single(GetObjectType.circle);
        Near(40, 10, circle.standardPoints[0]);
        // Centre (40, 10) through (40, 15) gives acosh(1 + 25 / 300) = ln 1.5 ≈ 0.405.
        double radius = HyperbolicDistance(circle.standardPoints[0], circle.standardPoints[1]);
        LineRenderer lineRenderer = circle.GetComponent<LineRenderer>();
        Assert.True(lineRenderer.positionCount > 600);
        for (int i = 0; i < lineRenderer.positionCount; i++)
            Assert.Equal(radius, HyperbolicDistance(circle.standardPoints[0], Position(lineRenderer, i)), 3);
    }

    [Fact]
    public void CircleThroughThreePointsHasItsHyperbolicCentreFirst()
    {
        Run("button 7", "click 30 10", "click 40 10", "click 35 15");
        WhatIsThat circle = Single(GetObjectType.circle);
        Vector centre = circle.standardPoints[0];
        // (35, √75) is equally far from (30, 10) and (40, 10) by symmetry. Its distance to (35,
        // 15) is ln(15 / √75) = ln √3, which equals its distance to (30, 10).
        Near(35, Math.Sqrt(75), centre);
        Near(30, 10, circle.standardPoints[1]);
        Assert.Equal(HyperbolicDistance(centre, new Vector(30, 10)), HyperbolicDistance(centre, new Vector(35, 15)), 3);
    }

    [Fact]
    public void MidpointOfTwoPointsHalvesTheirDistance()
    {
        Run("button 8", "click 30 10", "click 40 5");
        Vector a = new Vector(30, 10), b = new Vector(40, 5);
        Vector middle = Figures(GetObjectType.point).Single(point => point.canMove == CanMove.not).standardPoints[0];
        // The midpoint is the only point that cannot move, and it must be half the distance from
        // each end.
        Assert.Equal(HyperbolicDistance(a, b) / 2, HyperbolicDistance(a, middle), 3);
        Assert.Equal(HyperbolicDistance(a, b) / 2, HyperbolicDistance(middle, b), 3);
    }

    [Fact]
    public void ArcRunsFromItsFirstPointOnItsCircle()
    {
        Run("button 9", "click 40 10", "click 40 15", "click 45 10");
        WhatIsThat arc = Single(GetObjectType.arc);
        Assert.Equal(3, arc.standardPoints.Length);
        LineRenderer lineRenderer = arc.GetComponent<LineRenderer>();
        // The arc's drawing starts at its second click, (40, 15), and every vertex keeps the
        // radius set by the first two clicks.
        Near(40, 15, Position(lineRenderer, 0));
        double radius = HyperbolicDistance(arc.standardPoints[0], arc.standardPoints[1]);
        for (int i = 0; i < lineRenderer.positionCount; i++)
            Assert.Equal(radius, HyperbolicDistance(arc.standardPoints[0], Position(lineRenderer, i)), 3);
    }

    [Fact]
    public void PerpendicularPassesThroughThePointAboveOrBelowTheLine()
    {
        // The line is the semicircle of radius 5 about the origin; the camera moves left to show it.
        Run("key A 30", "button 5", "click 0 5", "click 3 4", "button 10", "click -4 3", "click 1 8", "click -4 3", "click 1 1", "click -4 3", "click 0.5 2");
        var perpendiculars = Figures(GetObjectType.line).Skip(1).Select(line => line.standardPoints).ToList();
        Assert.Equal(3, perpendiculars.Count);
        // Each expected second point is the clicked point's inverse in the radius-5 circle. For
        // example, (1, 8) gives 25 / 65 · (1, 8) ≈ (0.3846, 3.0769), and (1, 1) gives (12.5,
        // 12.5).
        Near(0.384615, 3.076923, perpendiculars[0][1]);
        Near(12.5, 12.5, perpendiculars[1][1]);
        Near(2.941176, 11.764706, perpendiculars[2][1]);
        // The first standard point must lie above the axis whether the clicked point was outside
        // the circle or inside it.
        Assert.All(perpendiculars, points => Assert.True(points[0].y > 0));
    }

    [Fact]
    public void PerpendicularBisectorCrossesTheSectionAtItsMidpointAtRightAngles()
    {
        Run("button 3", "click 30 10", "click 40 5", "button 11", "click 35 9.3541");
        Vector a = new Vector(30, 10), b = new Vector(40, 5);
        WhatIsThat line = Single(GetObjectType.line);
        Assert.Equal(HyperbolicDistance(a, line.standardPoints[0]), HyperbolicDistance(line.standardPoints[0], b), 3);
        (double centre1, double radius1) = Semicircle(a, b);
        (double centre2, double radius2) = Semicircle(line.standardPoints[0], line.standardPoints[1]);
        // Two semicircles centred on the axis cross at right angles exactly when the squared
        // distance between their centres equals r1² + r2², so the ratio is 1.
        Assert.Equal(1, (centre1 - centre2) * (centre1 - centre2) / (radius1 * radius1 + radius2 * radius2), 4);
    }

    [Fact]
    public void IntersectionPutsAPointWhereTwoLinesMeet()
    {
        TwoCrossingLines(12);
        (double centre1, double radius1) = Semicircle(new Vector(30, 10), new Vector(40, 10));
        (double centre2, double radius2) = Semicircle(new Vector(44, 12), new Vector(56, 6));
        // Subtracting the two circle equations leaves a linear equation in x. Here x = (125 -
        // 146.25 + 2070.25 - 1225) / 21 ≈ 39.238 and y ≈ 10.346.
        double x = (radius1 * radius1 - radius2 * radius2 + centre2 * centre2 - centre1 * centre1) / (2 * (centre2 - centre1));
        // The tool adds points that cannot move; only the meet with y > 0 is checked.
        WhatIsThat meet = Figures(GetObjectType.point).Single(point => point.canMove == CanMove.not && point.transform.localPosition.y > 0);
        Near(x, Math.Sqrt(radius1 * radius1 - (x - centre1) * (x - centre1)), meet.standardPoints[0]);
    }

    [Fact]
    public void LimitingParallelsShareAnEndWithTheLine()
    {
        Run("button 5", "click 30 10", "click 40 10", "button 13", "click 35 11.1803", "click 35 20");
        var ends = Figures(GetObjectType.line).Skip(1).Select(line => Semicircle(line.standardPoints[0], line.standardPoints[1])).ToList();
        Assert.Equal(2, ends.Count);
        // The line's ends are 35 ± √125, about 23.82 and 46.18. The first parallel must share the
        // left end and the second the right.
        Assert.Equal(35 - Math.Sqrt(125), ends[0].centre - ends[0].radius, 3);
        Assert.Equal(35 + Math.Sqrt(125), ends[1].centre + ends[1].radius, 3);
    }

    [Fact]
    public void ReflectionMirrorsThePointPickedInEitherOrder()
    {
        // The point is picked before the line once and after it once, and (32, 10.7703) also lies
        // on the line, since 9 + 116 = 125.
        Run("button 5", "click 30 10", "click 40 10", "button 14", "click 35 20", "click 35 11.1803", "click 32 10.7703", "click 35 20");
        var images = Figures(GetObjectType.point).Where(point => point.canMove == CanMove.not).ToList();
        Assert.Equal(2, images.Count);
        // Inverting (35, 20) in the circle of centre (35, 0) and radius √125 gives y = 125 / 20 =
        // 6.25.
        Assert.All(images, image => Near(35, 6.25, image.standardPoints[0]));
    }

    [Fact]
    public void AngleBisectorsHalveTheAnglesAtTheMeet()
    {
        TwoCrossingLines(21);
        var lines = Figures(GetObjectType.line);
        Assert.Equal(4, lines.Count);
        Vector meet = lines[2].standardPoints[0];
        Assert.Equal(Math.Sqrt(125), Math.Sqrt((meet.x - 35) * (meet.x - 35) + meet.y * meet.y), 3);
        // Each line's radius at the meet is at right angles to the line there, so radii meet at the lines' angles.
        Vector[] radii = lines.Select(line => Normal(line.standardPoints, meet)).ToArray();
        for (int i = 2; i < 4; i++)
        {
            Near(meet.x, meet.y, lines[i].standardPoints[0]);
            Assert.Equal(Math.Abs(Cos(radii[i], radii[0])), Math.Abs(Cos(radii[i], radii[1])), 3);
        }
        // The two bisectors themselves cross at right angles.
        Assert.Equal(0, Cos(radii[2], radii[3]), 3);
    }

    private static Vector Normal(Vector[] line, Vector at)
    {
        // A line with one x is a vertical ray, and its normal is horizontal.
        if (Math.Abs(line[0].x - line[1].x) < 1e-6)
            return new Vector(1, 0);
        return at - new Vector(Semicircle(line[0], line[1]).centre, 0);
    }

    /// <summary>
    /// Gives the cosine of the angle between two plane vectors from their dot product and lengths.
    /// </summary>
    private static double Cos(Vector u, Vector v) => (u.x * v.x + u.y * v.y) / Math.Sqrt((u.x * u.x + u.y * u.y) * (v.x * v.x + v.y * v.y));

    [Fact]
    public void HiddenFigureCannotBeClicked()
    {
        Run("button 3", "click 30 10", "click 40 10", "button 22", "click 32 10.7703");
        GameObject section = Single(GetObjectType.section).gameObject;
        // Hiding deactivates the object and records it in the updater's hiddenObjects.
        Assert.False(section.activeSelf);
        Assert.Contains(section, host.updater.hiddenObjects);
        // A hidden figure cannot be clicked, so clicking its place again does not bring it back.
        Run("click 32 10.7703");
        Assert.False(section.activeSelf);
    }

    [Fact]
    public void ShowHiddenTogglesHiddenFiguresAndAFigureClickedWhileShownStaysShown()
    {
        Run("button 3", "click 30 10", "click 40 10", "button 22", "click 32 10.7703", "button -1");
        GameObject section = Single(GetObjectType.section).gameObject;
        Assert.True(section.activeSelf);
        // While hidden figures are shown, the first extra button shows its active sprite.
        Assert.Same(host.updater.parallel_but_sprite_act[0], host.updater.parallel_buttons[0].sprite);
        Run("button -1");
        Assert.False(section.activeSelf);
        Assert.Same(host.updater.parallel_but_sprite[0], host.updater.parallel_buttons[0].sprite);
        // Clicking the hidden section while it is shown unhides it for good, so it stays active
        // after showing is turned off.
        Run("button -1", "click 32 10.7703", "button -1");
        Assert.True(section.activeSelf);
        // A hidden figure deleted with its parent is passed over; the ones after it still show.
        Run("button 1", "click 50 20", "button 22", "click 32 10.7703", "click 50 20", "button 2", "click 30 10", "wait 1", "button -1");
        Assert.True(Figures(GetObjectType.point).Single(point => point.transform.localPosition.y == 20).gameObject.activeSelf);
        Assert.Same(host.updater.parallel_but_sprite_act[0], host.updater.parallel_buttons[0].sprite);
    }

    [Fact]
    public void NumberPanelOpensWaitsForTheTextAndLogsTheNumber()
    {
        // The ask command opens the number panel and prints a value ending in 1.
        Assert.EndsWith("1", Output("ask").Trim());
        GameObject panel = host.textSetter.gameObject;
        Assert.True(panel.activeSelf);
        // Until text is typed, waiting prints -1 and the panel stays open.
        Assert.Contains("-1", Output("wait 30"));
        Assert.True(panel.activeSelf);
        string logged = Output("type 2.5", "wait 30");
        Assert.False(panel.activeSelf);
        // After 2.5 is typed, the panel closes and exactly two lines are printed, each reading
        // 2.5.
        Assert.Equal(new[] { "2.5", "2.5" }, logged.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void DropdownSampleShowsBothSelectionsOrAsksForOne()
    {
        Assert.Contains("Selected values:\n1 - 2", Output("dropdown 1 2"));
        // A selection of -1 counts as no selection.
        Assert.Contains("Error: Please make a selection", Output("dropdown 1 -1"));
    }

    [Fact]
    public void EscapeEndsTheProgram()
    {
        // Escape stops the command loop, so the show after it prints no camera line.
        string output = Printed(Program.Main, "key Escape 1\nshow\n");
        Assert.True(Application.quitRequested);
        Assert.DoesNotContain("camera at", output);
    }
}
