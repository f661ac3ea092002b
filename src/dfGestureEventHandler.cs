/*
 * Generic callback that takes a gesture of a type derived from dfGestureBase.
 */
using UnityEngine;

public delegate void dfGestureEventHandler<T>( T gesture )
	where T : dfGestureBase; 
