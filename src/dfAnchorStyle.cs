/*
 * Bit flags for how a control follows its container's resizing; All is exactly
 * Top|Bottom|Left|Right (0x0F).
 */
using UnityEngine;
using System;

/// <summary>
/// Flags that describe how a GUI control should respond to changes
/// in the size of its container
/// </summary>
[Flags]
public enum dfAnchorStyle
{
	Top = 0x01,
	Bottom = 0x02,
	Left = 0x04,
	Right = 0x08,
	All = 0x0F,
	CenterHorizontal = 0x40,
	CenterVertical = 0x80,
	Proportional = 0x100,
	None = 0x00
}
