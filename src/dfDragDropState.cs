using UnityEngine;

/// <summary>
/// This enum describes the various drag-drop operation states that can be
/// encountered during the course of a drag-drop operation
/// </summary>
public enum dfDragDropState
{

	/// <summary>
	/// Default state -- no drag-drop operation is current 
	/// </summary>
	None = 0,

	/// <summary>
	/// A drag-drop operation is past the start threshold and the mouse
	/// button is currently being held down
	/// </summary>
	Dragging = 1,

	/// <summary>
	/// A drag-drop operation has completed (mouse button was released) and
	/// the element being dragged was accepted by the drop target.
	/// </summary>
	Dropped = 2,

	/// <summary>
	/// A drag-drop operation has completed (mouse button was released) and
	/// the element being dragged was rejected by the drop target.
	/// </summary>
	Denied = 3,

	/// <summary>
	/// A drag-drop operation has been cancelled by the source control.
	/// </summary>
	Cancelled = 4,

	/// <summary>
	/// A drag-drop operation has been cancelled because the element being
	/// dragged did not have a valid drop target. 
	/// </summary>
	CancelledNoTarget = 5
}
