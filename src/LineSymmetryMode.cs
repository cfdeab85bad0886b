/*
 * Reflects a chosen point across a chosen line-like object. If DrawerLobachevskiy.IsLineCircleLike
 * holds for the line's two points, the point is inverted in the circle built from the line's
 * centre and first point. Otherwise it is mirrored in a straight Euclidean line. The image is
 * stored in the extra row Init appends and reported as the only standard point.
 */
using EvklidFunctions;
using UnityEngine;
using Vector = EvklidFunctions.Vector;

public class LineSymmetryMode : DrawMode
{
    public LineSymmetryMode() : base(new GetObjectType[]{GetObjectType.point, GetObjectType.linelike }, GetObjectType.point, false)
    {
    }

    public override void Draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        if (DrawerLobachevskiy.IsLineCircleLike(parameters[1][0], parameters[1][1]))
        {
            Circle circle = new Circle(DrawerLobachevskiy.GetLineCenter(parameters[1][0], parameters[1][1]), parameters[1][0]);
            // Writing to the last row, which Init appended, leaves the input rows untouched.
            parameters[parameters.Length - 1][0] = circle.Inverse(parameters[0][0]);
        }
        else
        {
            Line line = new Line(parameters[1][0], parameters[1][1]);
            parameters[parameters.Length - 1][0] = line.Symmetry(parameters[0][0]);
        }

        gameObject.transform.localPosition = parameters[parameters.Length - 1][0].ToVector3();
    }

    public override void Init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, 
        GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        // Appends one single-entry row after the input rows to hold the image.
        System.Array.Resize(ref parameters, parameters.Length + 1);
        System.Array.Resize(ref parameters[parameters.Length - 1], 1);
    }
    
    protected override Vector[] GetStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[1]{parameters[parameters.Length - 1][0]};
    }
}
