/*
 * Destroys every tagged object under the cursor on each frame the left button is held.
 */
using UnityEngine;

public class DeleteMode : BaseNormalMode
{
    public DeleteMode() { }

    public override void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // If any hit lacks WhatIsThat, GetAll returns an empty list and nothing is deleted.
            foreach (GameObject obj in ObjectsGetter.GetAll(Input.mousePosition, GetObjectType.any, out bool res))
            {
                Object.Destroy(obj);
            }
        }
    }
}
