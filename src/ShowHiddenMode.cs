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
    /// unhidden objects are skipped.
    /// </summary>
    public override bool ChangeActive()
    {
        active = !active;
        if (active)
        {
            foreach (var item in script.hiddenObjects)
            {
                item?.SetActive(true);
            }
        }
        else
        {
            foreach (var item in script.hiddenObjects)
            {
                item?.SetActive(false);
            }
        }

        return active;
    }
}
