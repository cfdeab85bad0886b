/*
 * Base for the editor's input modes, each polled with Update every frame and reset with Finish,
 * and each owning its own PointGetter.
 */
using UnityEngine;

public class BaseNormalMode
{
    protected PointGetter pointGetter;
    public BaseNormalMode()
    {
        pointGetter = new PointGetter();
    }

    public virtual void Finish()
    {

    }
    public virtual void Update()
    {

    }
}
