/*
 * Draws an arc from three points clicked in order by passing them to DrawerLobachevskiy.DrawArc.
 * The second constructor lets a subclass supply other slot types, with ordered slots and no
 * repeats.
 */
using UnityEngine;

class StandardArcMode : DrawMode
{
    public StandardArcMode() : base(new GetObjectType[] { GetObjectType.point, GetObjectType.point, GetObjectType.point }, GetObjectType.arc, true)
    {
    }

    public StandardArcMode(GetObjectType[] getObjectTypes, GetObjectType name) : base(getObjectTypes, name)
    {

    }
    public override void Draw(ref EvklidFunctions.Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        DrawerLobachevskiy.DrawArc(parameters[0][0], parameters[1][0], parameters[2][0], lineRenderer);
    }

    protected override EvklidFunctions.Vector[] GetStandardPoints(ref EvklidFunctions.Vector[][] parameters, GetObjectType[] types)
    {
        // The standard points are the three clicked points in click order.
        return new EvklidFunctions.Vector[] { parameters[0][0], parameters[1][0], parameters[2][0] };
    }
}
