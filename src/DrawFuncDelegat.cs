/*
 * Drawing callback: point arrays, LineRenderer, GameObject, kinds, and a ref state array.
 */
using EvklidFunctions;
using UnityEngine;

public delegate void DrawFuncDelegat(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other);
