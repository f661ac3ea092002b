/*
 * Contract for a touch source that is updated and then exposes indexed touches.
 */
using UnityEngine;
using System.Collections.Generic;


public interface IDFTouchInputSource
{

	int TouchCount { get; }

	void Update();

	IList<dfTouchInfo> Touches { get; }

	dfTouchInfo GetTouch( int index );

}
