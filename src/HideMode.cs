/*
 * On each left click, hides the clicked object and records it in the updater's shared
 * hiddenObjects array, or clears its record if it is already there.
 */
using System;
using UnityEngine;

public class HideMode : BaseNormalMode
{
    private UpdateScript script;

    public HideMode()
    {
        // The updater is looked up by scene name once, at construction, so a MyUpdater object with
        // an UpdateScript must exist by then.
        script = GameObject.Find("MyUpdater").GetComponent<UpdateScript>();
    }
    
    public override void Update()
    {
        if (!Input.GetMouseButtonDown(0))
        {
            return;
        }
        
        var objectInPoint = ObjectsGetter.GetOne(Input.mousePosition, GetObjectType.any, out bool check);
        
        if (!check || objectInPoint == null)
        {
            return;
        }
            
        // An object that is already recorded only has its slot cleared; its active state is left
        // as it is.
        for (int i = 0; i < script.hiddenObjects.Length; i++)
        {
            if (script.hiddenObjects[i] == objectInPoint)
            {
                script.hiddenObjects[i] = null;
                return;
            }
        }
            
        objectInPoint.SetActive(false);
            
        // The first empty slot is reused before the array grows by one.
        for (int i = 0; i < script.hiddenObjects.Length; i++)
        {
            if (script.hiddenObjects[i] == null)
            {
                script.hiddenObjects[i] = objectInPoint;
                return;
            }
        }

        Array.Resize(ref script.hiddenObjects, script.hiddenObjects.Length + 1);
        script.hiddenObjects[script.hiddenObjects.Length - 1] = objectInPoint;
    }

    public override void Finish()
    {
    }
}
