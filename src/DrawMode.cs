/*
 * Collects a fixed number of clicked objects, such as points or shapes, into slots whose allowed
 * types are given to the constructor. When every slot is filled it hands the slots' standard
 * points, types and objects, together with the subclass's Draw, Init and GetStandardPoints, to the
 * scene's UpdateScript, then resets. Slots fill either strictly in order or in whichever order
 * matching objects are clicked.
 */
using UnityEngine;

public class DrawMode : BaseNormalMode
{
    /// <summary>
    /// Allowed type flags per slot; types holds the type actually placed in each slot, with none
    /// meaning the slot is empty.
    /// </summary>
    private readonly GetObjectType[] GetObjectTypes;
    protected int n;
    private bool inOrder, canTwice;
    private GetObjectType name;
    protected UpdateScript script;
    /// <summary>
    /// Next slot to fill in ordered mode; total counts filled slots in unordered mode.
    /// </summary>
    private int now;
    protected GetObjectType[] types;
    private readonly GameObject lineRendererOriginal;
    private readonly Transform lineRendererContainerTransform;
    protected EvklidFunctions.Vector[][] parameters;
    protected GameObject[] gameObjects;
    private int total;
    public override void Update()
    {
        // Reacts only on the frame the left button goes down, so a held button adds one object.
        if (!Input.GetMouseButtonDown(0))
        {
            return;
        }
        GameObject newobj;
        GetObjectType curType = GetObjectType.none;
        bool ok;
        if (inOrder)
        {
            curType = GetObjectTypes[now];
        }
        else
        {
            for (int i = 0; i < n; i++)
            {
                if (types[i] == GetObjectType.none)
                {
                    curType = GetObjectTypes[i] | curType;
                }
            }
        }


        newobj = ObjectsGetter.GetOne(Input.mousePosition, curType, out ok);
        // ok is false when the ray hit an untagged collider, and the click is ignored.
        if (!ok)
        {
            return;
        }
        if (newobj == null && curType.HasFlag(GetObjectType.point))
        {
            newobj = pointGetter.Get(Input.mousePosition);
        }
        if (newobj == null)
        {
            return;
        }

        WhatIsThat obj = newobj.GetComponent<WhatIsThat>();

        if (!inOrder)
        {
            // Picks the first empty slot whose allowed flags include the clicked object's type.
            now = -1;
            for (int i = 0; i < n; i++)
            {
                if (types[i] == GetObjectType.none && GetObjectTypes[i].HasFlag(obj.what))
                {
                    now = i;
                    break;
                }
            }
            if (now == -1)
            {
                Debug.Log("Не найден обьект в DrawMode.Update при inOrder=false");
                return;
            }
        }
        gameObjects[now] = newobj;
        EvklidFunctions.Vector[] newparam = obj.standardPoints;
        types[now] = obj.what;
        newobj.GetComponent<Select>()?.Do();
        
        // Unless repeats are allowed, an earlier slot whose type is contained in the new type and
        // whose standard points all match within 1e-4 makes the click count for nothing, and the
        // slot is cleared again.
        if (!canTwice)
        {
            for (int i = 0; i < now; i++)
            {
                if ((types[now] & types[i]) == types[i])
                {
                    bool same = true;
                    if (parameters[i] != null && parameters[i].Length == newparam.Length)
                    {
                        for (int j = 0; j < newparam.Length; j++)
                        {
                            if (!DrawerEvklid.IsSmall(parameters[i][j] - newparam[j]))
                            {
                                same = false;
                                break;
                            }
                        }

                        if (same)
                        {
                            types[now] = GetObjectType.none;
                            gameObjects[now] = null;
                            return;
                        }
                    }
                }
            }
        }

        parameters[now] = newparam;

        if (inOrder)
        {
            now++;
            // Once the last slot is filled, the construction is registered and the mode resets for
            // the next one.
            if (now == n)
            {
                AddToUpdateScript();
                Finish();
            }
        }
        else
        {
            total++;
            if (total == n)
            {
                AddToUpdateScript();
                Finish();
            }
        }
    }

    protected void AddToUpdateScript()
    {
        UpdateScriptSupport curscript;
        // A point result gets its own non-movable point object at (0,-100,0) to carry it; other
        // results get a fresh LineRenderer clone.
        if (name == GetObjectType.point)
        {
            curscript = new(pointGetter.Create(new Vector3(0, -100, 0), CanMove.not), Draw, types, GetStandardPoints, name, gameObjects, Init);
        }
        else
        {
            curscript = new(GetNewLineRenderer(), Draw, types, GetStandardPoints, name, gameObjects, Init);
        }
        script.Add(curscript);

    }

    /// <summary>
    /// Removes the selection highlight from each filled slot's object and empties every slot, so
    /// the next click starts a new construction.
    /// </summary>
    public override void Finish()
    {
        for (int i = 0; i < n; i++)
        {
            if (parameters[i] != null)
            { 
                gameObjects[i].gameObject.GetComponent<Select>()?.Undo();
            }
            parameters[i] = null;
            gameObjects[i] = null;
            types[i] = GetObjectType.none;
        }
        now = 0;
        total = 0;
    }

    protected GameObject GetNewLineRenderer()
    {
        return Object.Instantiate(lineRendererOriginal, new Vector3(0, 0, 0), new Quaternion().normalized, lineRendererContainerTransform);
    }

    public virtual void Draw(ref EvklidFunctions.Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Debug.LogError("Draw method must be overrided!");
    }

    public virtual void Init(ref EvklidFunctions.Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        
    }

    protected virtual EvklidFunctions.Vector[] GetStandardPoints(ref EvklidFunctions.Vector[][] parameters, GetObjectType[] types)
    {
        Debug.LogError("GetStandardPoints method must be overrided!");
        return null;
    }
    /// <summary>
    /// Finds the LineRenderer template, its container and the UpdateScript by scene path, so those
    /// objects must exist when a mode is constructed.
    /// </summary>
    public DrawMode(GetObjectType[] getObjectTypes, GetObjectType name, bool inOrder = true, bool canTwice = false)
    {
        n = getObjectTypes.Length;
        this.name = name;
        this.canTwice = canTwice;
        GetObjectTypes = getObjectTypes;
        now = 0;
        parameters = new EvklidFunctions.Vector[n][];
        for (int i = 0; i < n; i++)
        {
            parameters[i] = null;
        }
        this.inOrder = inOrder;

        lineRendererContainerTransform = GameObject.Find("Containers/LineRenderer").GetComponent<Transform>();
        lineRendererOriginal = GameObject.Find("Objects/LineRenderer");
        script = GameObject.Find("MyUpdater").GetComponent<UpdateScript>();
        types = new GetObjectType[n];
        gameObjects = new GameObject[n];
        total = 0;

    }
}
