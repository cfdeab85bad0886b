/*
 * Per-figure data other scripts read: its kind, key points and whether it may move.
 */
using UnityEngine;
using EvklidFunctions;

public class WhatIsThat : MonoBehaviour
{
    public GetObjectType what = GetObjectType.any;
    public Vector[] standardPoints = new Vector[1];
    public CanMove canMove = CanMove.yes;
}
