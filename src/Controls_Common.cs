/*
 * Declares the delegate signatures used for control events and the IInputAdapter contract for
 * input sources. Each delegate carries a dfEventCategory attribute, which groups it under a
 * category name such as "Mouse Input" or "Properties". IInputAdapter lets code that reads keys,
 * axes and the mouse go through any implementing object.
 */
using UnityEngine;
using System;

/// <summary>
/// Represents an event handler which performs an action for each of a control's
/// child controls as the child is added.
/// </summary>
[dfEventCategory( "Child Controls" )]
public delegate void ChildControlEventHandler( dfControl container, dfControl child );

/// <summary>
/// Represents the method that will handle a generic button-like event
/// </summary>
[dfEventCategory( "General" )]
public delegate void ControlCallbackHandler( dfControl control );

/// <summary>
/// Represents the method that will handle a multi-touch mouse event
/// </summary>
[dfEventCategory( "Mouse Input" )]
public delegate void ControlMultiTouchEventHandler( dfControl control, dfTouchEventArgs touchData );

/// <summary>
/// Represents the method that will handle a drag-drop event
/// </summary>
[dfEventCategory( "Drag and Drop" )]
public delegate void DragEventHandler( dfControl control, dfDragEventArgs dragEvent );

/// <summary>
/// Represents the method that will handle a control focus event
/// </summary>
[dfEventCategory( "Focus" )]
public delegate void FocusEventHandler( dfControl control, dfFocusEventArgs args );

/// <summary>
/// Represents the method that will handle an event caused by a key press
/// </summary>
[dfEventCategory( "Keyboard Input" )]
public delegate void KeyPressHandler( dfControl control, dfKeyEventArgs keyEvent );
 
/// <summary>
/// Represents the method that will handle a mouse event
/// </summary>
[dfEventCategory( "Mouse Input" )]
public delegate void MouseEventHandler( dfControl control, dfMouseEventArgs mouseEvent );

/// <summary>
/// Represents the method that will handle a control's notification that
/// a tween has finished playing
/// </summary>
[dfEventCategory( "Animation Events" )]
public delegate void TweenNotification( dfTweenPlayableBase sender );

/// <summary>
/// Represents the method that will handle an event of any kind
/// which has a value argument
/// </summary>
[dfEventCategory( "Properties" )]
public delegate void PropertyChangedEventHandler<T>( dfControl control, T value );
 
/// <summary>
/// Represents the method that will handle an event that was 
/// fired due to a value being changed.
/// </summary>
[dfEventCategory( "Properties" )]
public delegate void ValueChangedEventHandler<T>( System.Object sender, T value );

/// <summary>
/// Defines common methods that can be implemented by adapter components used for sending input
/// to GUI elements
/// </summary>
public interface IInputAdapter
{
	
	/// <summary>
	/// The key and mouse methods have the same signatures as the static methods of
	/// UnityEngine.Input, so an implementation can forward each call directly.
	/// </summary>
	bool GetKeyDown( KeyCode key );

	bool GetKeyUp( KeyCode key  );

	/// <summary>
	/// Takes an axis name as a string and returns a float, matching the shape of Input.GetAxis.
	/// </summary>
	float GetAxis( string axisName );

	/// <summary>
	/// Returns a Vector2 rather than the Vector3 that Input.mousePosition gives.
	/// </summary>
	Vector2 GetMousePosition();

	/// <summary>
	/// Buttons are identified by an integer index, and the same index is passed to the Down and Up
	/// variants below.
	/// </summary>
	bool GetMouseButton( int button );

	bool GetMouseButtonDown( int button );

	bool GetMouseButtonUp( int button );

}
