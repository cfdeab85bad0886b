/*
 * Flag pair whose any value sets both yes and not.
 */
using System;

[Flags]
public enum CanMove
{
	yes = 1,
	not = 2,
	any = 3
}
