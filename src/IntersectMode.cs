/*
 * Places a point where two chosen curves meet: circles, arcs, segments, lines or rays.
 * ToEvklidObjects turns each curve's stored points into a Euclidean shape plus a name. Curves
 * whose two points have nearly equal x stay straight shapes; the others become arcs about a centre
 * from DrawerLobachevskiy. Intersect dispatches on the pair of names to the matching Intersector
 * overload. Draw keeps the first usable intersection in parameters[2][0]. Init also registers a
 * companion point whose DrawOtherPoint keeps the second one, and both throw when there are too few
 * usable points.
 */
using System.Collections.Generic;
using System.Linq;
using EvklidFunctions;
using UnityEngine;
using Ray = EvklidFunctions.Ray;

public class IntersectMode : DrawMode
{
    /// <summary>
    /// Both inputs accept any of the five curve kinds through a flag union, and the result is a
    /// point.
    /// </summary>
    public IntersectMode() : base(new GetObjectType[]{GetObjectType.circle | GetObjectType.arc | GetObjectType.section | GetObjectType.line | GetObjectType.ray,
        GetObjectType.circle | GetObjectType.arc | GetObjectType.section | GetObjectType.line | GetObjectType.ray}, GetObjectType.point, true)
    {
    }

    /// <summary>
    /// Recomputes the first intersection on every redraw: converts both curves, intersects them,
    /// filters the results, then stores the first kept point and moves the object there.
    /// </summary>
    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        var (objects, typeInText) = ToEvklidObjects(parameters, types);
        var intersections = Intersect(objects, typeInText);

        // Only points that DrawerEvklid.IsNormal accepts are kept, and the order Intersector
        // returns them in decides which one counts as first.
        List<Vector> usable = new List<Vector>();
        
        foreach (var point in intersections)
        {
            if (DrawerEvklid.IsNormal(point))
            {
                usable.Add(point);
            }
        }

        // The throw happens before anything is written, so parameters[2][0] and the object's
        // position keep their previous values.
        if (usable.Count == 0)
        {
            throw new System.NotFiniteNumberException("no intersection");
        }

        // Row 2 is the row Init sets up after the two input curves' rows.
        parameters[2][0] = usable[0];

        gameObject.transform.localPosition = usable[0].ToVector3();
    }

    /// <summary>
    /// Resizes parameters to exactly three rows and gives row 2 one entry for the result, then
    /// registers the companion point that tracks the other intersection.
    /// </summary>
    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, 
        GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        
        System.Array.Resize(ref parameters, 3);
        System.Array.Resize(ref parameters[2], 1);

        // The companion starts at (0,-100,0) and is created with CanMove.not. It gets
        // DrawOtherPoint and InitOtherPoint as callbacks and shares this mode's types, source
        // objects and GetStandardPoints.
        var item = new UpdateScriptSupport(pointGetter.Create(new Vector3(0,-100,0), CanMove.not), DrawOtherPoint, 
            types, GetStandardPoints, GetObjectType.point, gameObjects, InitOtherPoint);
        
        // script comes from DrawMode; the updater calls Work on each added item every frame and
        // drops an item once Work returns false.
        script.Add(item);
    }
    
    /// <summary>
    /// Gives the companion the same three-row layout, so DrawOtherPoint and GetStandardPoints can
    /// use parameters[2][0].
    /// </summary>
    private void InitOtherPoint(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, 
        GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        System.Array.Resize(ref parameters, 3);
        System.Array.Resize(ref parameters[2], 1);
        
    }
    
    /// <summary>
    /// Mirrors Draw, but needs at least two usable intersections and keeps the second. With a
    /// single crossing this throws while Draw still succeeds.
    /// </summary>
    public void DrawOtherPoint(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        var (objects, typeInText) = ToEvklidObjects(parameters, types);
        var intersections = Intersect(objects, typeInText);
        
        List<Vector> usable = new List<Vector>();
        
        foreach (var point in intersections)
        {
            if (DrawerEvklid.IsNormal(point))
            {
                usable.Add(point);
            }
        }

        if (usable.Count < 2)
        {
            throw new System.NotFiniteNumberException("no intersection");
        }

        // With usable points [A, B], the main point takes A and the companion takes B.
        parameters[2][0] = usable[1];

        gameObject.transform.localPosition = usable[1].ToVector3();
    }
    
    /// <summary>
    /// Builds a Euclidean shape and a name string for each of the first two parameter rows; the
    /// name tells Intersect which cast and overload to use.
    /// </summary>
    private (EvklidFunctions.EvklidObject[], string[])  ToEvklidObjects(Vector[][] parameters, GetObjectType[] types)
    {
        EvklidFunctions.EvklidObject[] EvklidObjects = new EvklidFunctions.EvklidObject[2];

        string[] typeInText = new string[2];

        
        for (int i = 0; i < 2; i++)
        {
            // types[i] must be exactly one kind here; a value that combines several flags matches
            // no case and falls to default.
            switch (types[i])
            {
                case GetObjectType.circle:

                    // The first stored point is not used as the Euclidean centre. The centre is
                    // derived from both stored points before the circle is built with the second
                    // point.
                    Vector center = DrawerLobachevskiy.GetEvklidCenterOfCircle(parameters[i][0], parameters[i][1]);
                    
                    
                    EvklidObjects[i] = new EvklidFunctions.Circle(center, parameters[i][1]);
                    
                    typeInText[i] = "circle";
                    break;
                case GetObjectType.arc:
                    // An arc uses the same centre derivation and passes its second and third
                    // stored points to Arc.
                    Vector center1 = DrawerLobachevskiy.GetEvklidCenterOfCircle(parameters[i][0], parameters[i][1]);

                    EvklidObjects[i] = new EvklidFunctions.Arc(center1, parameters[i][1], parameters[i][2]);
                    
                    typeInText[i] = "arc";
                    
                    break;
                case GetObjectType.line:
                    
                    // When both points have nearly the same x, a Euclidean Line is used. Otherwise
                    // the line is modelled as an Arc about the centre from GetLineCenter.
                    if (DrawerEvklid.IsSmall(parameters[i][0].x - parameters[i][1].x)) 
                    {
                        EvklidObjects[i] = new EvklidFunctions.Line(parameters[i][0], parameters[i][1]);
                    
                        typeInText[i] = "line";
                        break;
                    }
                    else
                    {
                        Vector center2 = DrawerLobachevskiy.GetLineCenter(parameters[i][0], parameters[i][1]);

                        // The full line becomes an arc between the points GetRightPointOfLine and
                        // GetLeftPointOfLine return, passed right one first.
                        EvklidObjects[i] = new EvklidFunctions.Arc(center2, DrawerLobachevskiy.GetRightPointOfLine(parameters[i][0], parameters[i][1]),
                            DrawerLobachevskiy.GetLeftPointOfLine(parameters[i][0], parameters[i][1]));
                        
                        
                        typeInText[i] = "arc";
                    }
                    
                    break;
                case GetObjectType.section:
                    
                    if (DrawerEvklid.IsSmall(parameters[i][0].x - parameters[i][1].x))
                    {
                        EvklidObjects[i] = new EvklidFunctions.Section(parameters[i][0], parameters[i][1]);
                    
                        typeInText[i] = "section";
                        break;
                    }
                    else
                    {
                        Vector center4 = DrawerLobachevskiy.GetLineCenter(parameters[i][0], parameters[i][1]);

                        // Endpoints go to Arc with the larger-x point first, matching the
                        // right-then-left order used for lines. For example, points at x=0.2 and
                        // x=0.5 give Arc(centre, the 0.5 point, the 0.2 point).
                        if (parameters[i][0].x < parameters[i][1].x)
                        {
                            EvklidObjects[i] = new EvklidFunctions.Arc(center4, parameters[i][1],parameters[i][0]);
                        }
                        else
                        {
                            EvklidObjects[i] = new EvklidFunctions.Arc(center4, parameters[i][0],parameters[i][1]);
                        }

                        typeInText[i] = "arc";
                    }
                    
                    break;
                case GetObjectType.ray:
                    
                    if (DrawerEvklid.IsSmall(parameters[i][0].x - parameters[i][1].x))
                    {
                        EvklidObjects[i] = new EvklidFunctions.Ray(parameters[i][0], parameters[i][1]);
                    
                        typeInText[i] = "ray";
                        break;
                    }
                    else
                    {
                        Vector center3 = DrawerLobachevskiy.GetLineCenter(parameters[i][0], parameters[i][1]);

                        // The ray keeps its start point and runs toward the side of its second
                        // point, ending at the line's right or left point. As with segments, the
                        // larger-x end is passed first.
                        if (parameters[i][0].x < parameters[i][1].x)
                        {
                            EvklidObjects[i] = new EvklidFunctions.Arc(center3, DrawerLobachevskiy.GetRightPointOfLine(parameters[i][0], parameters[i][1]),parameters[i][0]);
                        }
                        else
                        {
                            EvklidObjects[i] = new EvklidFunctions.Arc(center3, parameters[i][0],
                                DrawerLobachevskiy.GetLeftPointOfLine(parameters[i][0], parameters[i][1]));
                        }

                        typeInText[i] = "arc";
                    }
                    
                    break;
                default:
                    // Any other value logs a message and returns (null, null) without converting
                    // the remaining row.
                    Debug.Log("Для пересечения выбран неизвестный тип");
                    return (null, null);
            }
        }

        return (EvklidObjects, typeInText);
    }

    /// <summary>
    /// Dispatches on the ordered pair of names to the Intersector overload for that pair, casting
    /// each shape to the type its name implies. ToEvklidObjects sets each name together with its
    /// object, so each name matches its object's runtime type.
    /// </summary>
    private Vector[] Intersect(EvklidFunctions.EvklidObject[] obj, string[] types)
    {
        if (types[0] == "circle")
        {
            // These are checked casts; if a name did not match its object, they would throw
            // InvalidCastException.
            Circle circle1 = (Circle) obj[0];
            
            if (types[1] == "circle")
            {
                Circle circle2 = (Circle) obj[1];
                
                return Intersector.Intersect(circle1, circle2);
            }
            else if (types[1] == "arc")
            {
                Arc arc2 = (Arc) obj[1];
                
                return Intersector.Intersect(circle1, arc2);
            }
            else if (types[1] == "section")
            {
                Section section2 = (Section) obj[1];

                return Intersector.Intersect(circle1, section2);
            }
            else if (types[1] == "line")
            {
                Line line2 = (Line) obj[1];

                return Intersector.Intersect(circle1, line2);
            }
            else if (types[1] == "ray")
            {
                Ray ray2 = (Ray) obj[1];
                
                return Intersector.Intersect(circle1, ray2);
            }
            
            // Reached only when the second name is none of the five known strings.
            throw new System.ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
        }

        // Arc-first pairs cover stored arcs and every line, segment or ray whose two points did
        // not have nearly equal x.
        if (types[0] == "arc")
        {
            Arc arc1 = (Arc)obj[0];
            
            if (types[1] == "circle")
            {
                Circle circle2 = (Circle) obj[1];
                
                return Intersector.Intersect(arc1, circle2);
            }
            else if (types[1] == "arc")
            {
                Arc arc2 = (Arc) obj[1];
                
                return Intersector.Intersect(arc1, arc2);
            }
            else if (types[1] == "section")
            {
                Section section2 = (Section) obj[1];
                
                return Intersector.Intersect(arc1, section2);
            }
            else if (types[1] == "line")
            {
                Line line2 = (Line) obj[1];
                
                return Intersector.Intersect(arc1, line2);
            }
            else if (types[1] == "ray")
            {
                Ray ray2 = (Ray) obj[1]; 
                
                return Intersector.Intersect(arc1, ray2);
            }
            
            throw new System.ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
        }

        // Segment-first pairs come only from segments whose ends have nearly equal x.
        if (types[0] == "section")
        {
            Section section1 = (Section) obj[0];
            
            if (types[1] == "circle")
            {
                Circle circle2 = (Circle) obj[1];
                
                return Intersector.Intersect(section1, circle2);
            }
            else if (types[1] == "arc")
            {
                Arc arc2 = (Arc) obj[1];
                
                return Intersector.Intersect(section1, arc2);
            }
            else if (types[1] == "section")
            {
                Section section2 = (Section) obj[1];
                
                return Intersector.Intersect(section1, section2);
            }
            else if (types[1] == "line")
            {
                Line line2 = (Line) obj[1];
                
                return Intersector.Intersect(section1, line2);
            }
            else if (types[1] == "ray")
            {
                Ray ray2 = (Ray) obj[1];
                
                return Intersector.Intersect(section1, ray2);
            }
            
            throw new System.ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
        }

        // Line-first pairs come only from lines whose two points have nearly equal x.
        if (types[0] == "line")
        {
            Line line1 = (Line) obj[0];
            
            if (types[1] == "circle")
            {
                Circle circle2 = (Circle) obj[1];
                
                return Intersector.Intersect(line1, circle2);
            }
            else if (types[1] == "arc")
            {
                Arc arc2 = (Arc) obj[1];
                
                return Intersector.Intersect(line1, arc2);
            }
            else if (types[1] == "section")
            {
                Section section2 = (Section) obj[1];
                
                return Intersector.Intersect(line1, section2);
            }
            else if (types[1] == "line")
            {
                Line line2 = (Line) obj[1];
                
                return Intersector.Intersect(line1, line2);
            }
            else if (types[1] == "ray")
            {
                Ray ray2 = (Ray) obj[1];
                
                return Intersector.Intersect(line1, ray2);
            }
            
            throw new System.ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
        }

        // Ray-first pairs come only from rays whose two points have nearly equal x.
        if (types[0] == "ray")
        {
            Ray ray1 = (Ray) obj[0];
            
            if (types[1] == "circle")
            {
                Circle circle2 = (Circle) obj[1];
                
                return Intersector.Intersect(ray1, circle2);
            }
            else if (types[1] == "arc")
            {
                Arc arc2 = (Arc) obj[1];
                
                return Intersector.Intersect(ray1, arc2);
            }
            else if (types[1] == "section")
            {
                Section section2 = (Section) obj[1];
                
                return Intersector.Intersect(ray1, section2);
            }
            else if (types[1] == "line")
            {
                Line line2 = (Line) obj[1];
                
                return Intersector.Intersect(ray1, line2);
            }
            else if (types[1] == "ray")
            {
                Ray ray2 = (Ray) obj[1];
                
                return Intersector.Intersect(ray1, ray2);
            }
            
            throw new System.ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
        }
        
        // Reached when the first name is none of the five known strings.
        throw new System.ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
    }

    /// <summary>
    /// Reports the computed intersection as the only standard point. The companion is given this
    /// same method, so it reports row 2 of whichever parameters it is called with.
    /// </summary>
    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[]{parameters[2][0]};
    }
}
