/*
 * dfFillDirection picks the axis along which a progress fill grows. dfControlOrientation gives a
 * control's layout axis, explicitly numbered 0 and 1.
 */
using UnityEngine;

/// <summary>
/// Discriminates the direction of progression within the target element of filling progress bars.
/// </summary>
public enum dfFillDirection
{
	Horizontal,
	Vertical
}

public enum dfControlOrientation
{
	/// <summary>
	/// Horizontal UI control (ex: a typical checkbox is a wide form)
	/// </summary>
	Horizontal = 0,

	/// <summary>
	/// Vertical UI control (ex: a list box is generally taller than it is wide) 
	/// </summary>
	Vertical = 1
}
