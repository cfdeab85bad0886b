/*
 * Bit flags for figure kinds; linelike and circlelike group several kinds.
 */
using System;

[Flags]
public enum GetObjectType
{
	none = 0,
	point = 1,
	circle = 2,
	arc = 4,
	section = 8,
	line = 0x10,
	ray = 0x20,
	linelike = 0x38,
	circlelike = 6,
	any = 0x3F
}
