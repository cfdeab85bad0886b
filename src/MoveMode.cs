/*
 * Drags movable points with the left mouse button. Pressing grabs the point under the cursor and
 * highlights it. Holding moves it each frame and writes the new position into its
 * WhatIsThat.standardPoints[0]. Releasing applies one last move, then clears the highlight and the
 * selection.
 */
using EvklidFunctions;
using UnityEngine;
using Vector = EvklidFunctions.Vector;

public class MoveMode : BaseNormalMode
{
    private GameObject SelectedPoint;

    private WhatIsThat SelectedPointInfo;
    public MoveMode()
    {
        
    }

    public override void Update()
    {
        Vector3 mousePosition = Input.mousePosition;
        // The release path runs only on the first frame without the button after a drag, because
        // it clears the selection.
        if (!Input.GetMouseButton(0))
        {
            if (SelectedPoint == null)
            {
                return;
            }
            SelectedPoint.transform.localPosition = CoordsTransformator.Transform(mousePosition);
            
            SelectedPointInfo.standardPoints[0] = new Vector(SelectedPoint.transform.localPosition);
            
            SelectedPoint.GetComponent<Select>().Undo();
            SelectedPoint = null;
            SelectedPointInfo = null;

            return;
        }
        
        if (SelectedPoint == null)
        {
            // A null result means there is nothing to grab this frame; the next frame with the
            // button held tries again.
            GameObject point = pointGetter.Get(mousePosition, false, CanMove.yes);
            
            if (point == null)
            {
                return;
            }
            
            point.GetComponent<Select>().Do();
            SelectedPointInfo = point.GetComponent<WhatIsThat>();
            
            SelectedPoint = point;
        }
        
        SelectedPoint.transform.localPosition = CoordsTransformator.Transform(mousePosition);
        SelectedPointInfo.standardPoints[0] = new Vector(SelectedPoint.transform.localPosition);

    }

    public override void Finish()
    {
        // Leaving the mode mid-drag removes the highlight and drops the selection without a final
        // move.
        SelectedPoint?.GetComponent<Select>().Undo();
        SelectedPoint = null;
        SelectedPointInfo = null;
    }
}
