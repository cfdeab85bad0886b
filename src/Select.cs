/*
 * Toggles a highlight on a scene object. An object with a child named Select has that child's
 * sprite shown or hidden. Any other object has its own LineRenderer recoloured blue or gray. The
 * renderer lookup and gradients are set up lazily, on the first Do or Undo.
 */
using UnityEngine;

public class Select : MonoBehaviour
{
    private readonly Gradient basic = new Gradient();
    private readonly Gradient highlighted = new Gradient();

    public SpriteRenderer myrenderer;
    
    public LineRenderer lineRenderer;

    /// <summary>
    /// Picks exactly one renderer: the child sprite if the child exists, otherwise the object's own
    /// LineRenderer, and sets the other to null.
    /// </summary>
    private void Init()
    {
        Transform ind = gameObject.transform.Find("Select");
        if (ind != null)
        {
            myrenderer = ind.gameObject.GetComponent<SpriteRenderer>();
            lineRenderer = null;

        }
        else
        {
            myrenderer = null;
            lineRenderer = gameObject.GetComponent<LineRenderer>();
        }

        // solid color
        GradientColorKey[] basicKeys = new GradientColorKey[2];
        GradientColorKey[] highlightedKeys = new GradientColorKey[2];
        
        basicKeys[0] = new GradientColorKey(Color.gray, 0.0f);
        basicKeys[1] = new GradientColorKey(Color.gray, 1.0f);
        
        highlightedKeys[0] = new GradientColorKey(Color.blue, 0.0f);
        highlightedKeys[1] = new GradientColorKey(Color.blue, 1.0f);


        basic.colorKeys = basicKeys;
        highlighted.colorKeys = highlightedKeys;
    }
    
    public void Do()
    {
        // Both fields being null means Init has not found a renderer yet.
        if (myrenderer == null && lineRenderer == null)
        {
            Init();
        }
        
        if (myrenderer != null)
        {
            myrenderer.enabled = true;
        }
        else
        {
            // Line objects are highlighted by swapping the whole gradient; Undo restores the gray
            // one.
            lineRenderer.colorGradient = highlighted;
        }
    }

    public void Undo()
    {
        if (myrenderer == null && lineRenderer == null)
        {
            Init();
        }
        
        if (myrenderer != null)
        {
            myrenderer.enabled = false;
        }
        else
        {
            lineRenderer.colorGradient = basic;
        }
    }
}
