/*
 * Callback turning figure point arrays and kinds into a Vector array.
 */
using EvklidFunctions;

public delegate Vector[] GetStandardPointsDelegat(ref Vector[][] parameters, GetObjectType[] types);
