/*
 * On/off toggle state; ChangeActive flips it and returns the new value.
 */
using UnityEngine;

public class BaseParallelMode
{

    public bool active;
    public BaseParallelMode()
    {
        active = false;
    }
    
    public virtual bool ChangeActive()
    {
        active = !active;
        return active;
    }
}
