using UnityEngine;


public class ShowHiddenMode : BaseParallelMode
{
    private UpdateScript script;

    public ShowHiddenMode()
    {
        script = GameObject.Find("MyUpdater").GetComponent<UpdateScript>();
    }
    
    /// <summary>
    /// Shows every stored hidden object when on and hides them again when off; null slots from
    /// unhidden objects and destroyed objects, which Unity compares equal to null, are skipped.
    /// </summary>
    public override bool ChangeActive()
    {
        active = !active;
        if (active)
        {
            foreach (var item in script.hiddenObjects)
            {
                if (item != null)
                    item.SetActive(true);
            }
        }
        else
        {
            foreach (var item in script.hiddenObjects)
            {
                if (item != null)
                    item.SetActive(false);
            }
        }

        return active;
    }
}
