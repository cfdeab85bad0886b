/*
 * Places a midpoint. With two points it uses their middle; for a kind inside circlelike it uses
 * the first stored point; otherwise it uses the middle of the first object's two stored points.
 * When the first pick is a circle, arc or segment, Update submits the object right after that
 * click instead of waiting for a second pick. It does this by shrinking the pick arrays to one
 * entry for the submission. The result lives in the extra row Init appends.
 */
using System;
using UnityEngine;

public class MiddleMode : DrawMode
{
    public MiddleMode() : base(new GetObjectType[]{GetObjectType.point | GetObjectType.circle | GetObjectType.arc | GetObjectType.section,
        GetObjectType.point}, GetObjectType.point, true)
    {
    }

    public override void Update()
    {
        base.Update();
        // HasFlag on the union holds when types[0] contains only circle, arc or section bits.
        if ((GetObjectType.circle | GetObjectType.arc | GetObjectType.section).HasFlag(types[0]))
        {
            if (Input.GetMouseButtonDown(0))
            {

                // Once the first object is picked, both arrays are cut to one slot so
                // AddToUpdateScript submits a one-input object. They are then regrown to two, with
                // the new second slot set to its default value, before Finish is called.
                if (gameObjects[0] != null)
                {
                    Array.Resize(ref gameObjects, gameObjects.Length - 1);
                    Array.Resize(ref types, types.Length - 1);
                    
                    AddToUpdateScript();
                    
                    Array.Resize(ref gameObjects, gameObjects.Length + 1);
                    Array.Resize(ref types, types.Length + 1);
                    
                    Finish();
                }
            }
        }
        
        
    }

    public override void Draw(ref EvklidFunctions.Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        EvklidFunctions.Vector ans;
        // Two points: the middle of both picks' first points.
        if (types[0] == GetObjectType.point)
        {
            ans = DrawerLobachevskiy.MiddlePoint(parameters[0][0],  parameters[1][0] );
        }
        else if (GetObjectType.circlelike.HasFlag(types[0]))
        {
            ans = parameters[0][0];
        }
        else
        {
            // Remaining case, such as a segment or arc: the middle of its own two stored points.
            ans = DrawerLobachevskiy.MiddlePoint(parameters[0][0],  parameters[0][1] );
        }
        

        parameters[parameters.Length - 1][0] = ans;
        gameObject.transform.localPosition = ans.ToVector3();
    }

    public override void Init(ref EvklidFunctions.Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, 
        GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        Array.Resize(ref parameters, parameters.Length + 1);
        Array.Resize(ref parameters[parameters.Length - 1], 1);
    }
    
    protected override EvklidFunctions.Vector[] GetStandardPoints(ref EvklidFunctions.Vector[][] parameters, GetObjectType[] types)
    {
        return new EvklidFunctions.Vector[1]{parameters[parameters.Length - 1][0]};
    }
}
