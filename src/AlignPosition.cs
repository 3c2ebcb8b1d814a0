/*
 * Serializable choice of one of four corners for alignment.
 */
using System;

[Serializable]
public enum AlignPosition
{
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight
}
