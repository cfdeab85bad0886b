/*
 * Keeps one drawn figure in step with its parent figures. The constructor copies the parents and
 * their types, runs the init callback and calls Work once. Each Work call deletes the figure if a
 * parent is gone. It then reads the parents' standardPoints and, only when they differ from the
 * cached copy, calls draw, publishes new key points through this figure's WhatIsThat and bakes the
 * line into the collider mesh. Any exception in that pass hides the figure and sets its key points
 * to NaN so dependants see it as invalid.
 */
using System;
using UnityEngine;
using EvklidFunctions;

public class UpdateScriptSupport
{
    readonly GameObject gameObject;
    readonly LineRenderer lineRenderer;
    /// <summary>
    /// Cached key points, one row per parent in gameObjects order; compared with the parents on
    /// every Work to decide whether to redraw.
    /// </summary>
    Vector[][] parameters;
    readonly DrawFuncDelegat draw;
    readonly MeshCollider meshCollider;
    readonly Mesh mesh;
    readonly GetObjectType[] types;
    readonly GameObject[] gameObjects;
    readonly GetStandardPointsDelegat standardPointsGetter;
    readonly WhatIsThat whatIsThat;
    readonly int n;
    /// <summary>
    /// Extra state owned by the init and draw callbacks, passed by ref so they can replace it;
    /// starts empty.
    /// </summary>
    object[] other;

    public UpdateScriptSupport(GameObject gameObject, DrawFuncDelegat draw, GetObjectType[] types, GetStandardPointsDelegat standardPointsGetter, GetObjectType name, GameObject[] gameObjects, InitFuncDelegat init)
    {
        this.gameObject = gameObject;

        lineRenderer = gameObject.GetComponent<LineRenderer>();

        // Copied so later changes to the caller's arrays do not change which parents are tracked.
        Array.Resize(ref this.types, types.Length);
        Array.Copy(types, this.types, types.Length);
        Array.Resize(ref this.gameObjects, gameObjects.Length);
        Array.Copy(gameObjects, this.gameObjects, gameObjects.Length);

        n = this.types.Length;

        this.draw = draw;

        mesh = new Mesh();

        parameters = new Vector[n][];
        for (int i = 0; i < parameters.Length; i++)
        {
            parameters[i] = new Vector[1];
        }
        meshCollider = gameObject.GetComponent<MeshCollider>();
        this.standardPointsGetter = standardPointsGetter;
        whatIsThat = gameObject.GetComponent<WhatIsThat>();
        whatIsThat.what = name;
        other = new object[0];
        init(ref parameters, lineRenderer, this.gameObject, this.types, ref other, this.gameObjects);
        Work();
    }
    bool Check()
    {
        // A destroyed Unity object compares equal to null; false tells the caller to stop updating
        // this figure.
        if (gameObject == null)
            return false;
        for (int i = 0; i < n; i++)
            if (gameObjects[i] == null)
            {
                // Losing any parent deletes this figure too.
                UnityEngine.Object.Destroy(gameObject);
                return false;
            }
        return true;
    }

    bool SetUpParameters()
    {
        Vector[][] newParameters = new Vector[parameters.Length][];

        for (int i = 0; i < parameters.Length; i++)
        {
            Array.Resize(ref newParameters[i], parameters[i].Length);
            for (int j = 0; j < parameters[i].Length; j++)
                newParameters[i][j] = parameters[i][j];
        }
        for (int i = 0; i < n; i++)
        {
            Vector[] allPoints = gameObjects[i].GetComponent<WhatIsThat>().standardPoints;
            Array.Resize(ref newParameters[i], allPoints.Length);
            for (int j = 0; j < allPoints.Length; j++)
            {
                newParameters[i][j] = allPoints[j];
            }
        }

        // A different row length or any differing point marks the parents as changed.
        bool equal = true;

        for (int i = 0; i < n; i++)
        {
            if (parameters[i].Length != newParameters[i].Length)
                equal = false;
            if (equal == false)
                break;

            for (int j = 0; j < parameters[i].Length; j++)
            {
                if (parameters[i][j] != newParameters[i][j])
                {
                    equal = false;
                    break;
                }
            }
        }
        // Validation runs even when nothing changed, so a parent value that IsNormal rejects keeps
        // sending every Work into the catch.
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < newParameters[i].Length; j++)
                if (!DrawerEvklid.IsNormal(newParameters[i][j], true))
                    throw new NotFiniteNumberException(string.Format("newParameter[{0}][{1}]={2}", i, j, newParameters[i][j]));
        }
        if (!equal)
        {
            for (int i = 0; i < n; i++)
            {
                Array.Resize(ref parameters[i], newParameters[i].Length);
                for (int j = 0; j < parameters[i].Length; j++)
                    parameters[i][j] = newParameters[i][j];
            }
            return true;
        }
        else
            return false;
    }
    public bool Work()
    {
        try
        {
            if (!Check())
                return false;

            // Unchanged parents leave nothing to redraw; true still reports the figure as alive.
            if (!SetUpParameters())
                return true;

            draw(ref parameters, lineRenderer, gameObject, types, ref other);
            whatIsThat.standardPoints = standardPointsGetter(ref parameters, types);

            if (lineRenderer != null)
            {
                // Baking the rendered line keeps the collider matched to the drawn shape; figures
                // without a LineRenderer keep their existing collider.
                lineRenderer.BakeMesh(mesh, false);
                meshCollider.sharedMesh = mesh;
            }
            return true;
        }
        catch (NotFiniteNumberException)//в знаменателе проихошло нуля, отрезку не во что упираться
        {
            // NaN key points mark this figure invalid for its dependants; a figure without a line
            // is hidden by moving it 100 units down.
            for (int i = 0; i < whatIsThat.standardPoints.Length; i++)
                whatIsThat.standardPoints[i] = new Vector(double.NaN, double.NaN);
            if (lineRenderer != null)
                lineRenderer.positionCount = 0;
            else
                gameObject.transform.localPosition = new Vector3(0, -100, 0);
            return true;
        }
        catch (Exception e)
        {
            Debug.Log(e);
            for (int i = 0; i < whatIsThat.standardPoints.Length; i++)
                whatIsThat.standardPoints[i] = new Vector(double.NaN, double.NaN);
            if (lineRenderer != null)
                lineRenderer.positionCount = 0;
            else
                gameObject.transform.localPosition = new Vector3(0, -100, 0);
            Debug.Log(e);
            return true;
        }
    }
}
