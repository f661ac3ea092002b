/*
 * Selects whether controls are clipped in software or by a shader, numbered 0 and 1.
 */
using UnityEngine;

public enum dfClippingMethod
{

	/// <summary>
	/// Enable software-based clipping
	/// </summary>
	Software = 0,

	/// <summary>
	/// Enable shader-based clipping.  This requires the custom DFGUI shader
	/// package which is included in all packages maked on or after 2014-05-09
	/// </summary>
	Shader = 1

}
