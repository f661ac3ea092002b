/*
 * Lists the states a gesture recognizer reports, numbered 0 to 6. None is the idle default, and
 * Possible comes before recognition. Discrete gestures report Began when recognized, while
 * continuous ones go from Began to Changed. Ended marks the last touch of either kind. According
 * to its comment, Cancelled marks a change of the tracked axis, and Failed means that none of the
 * touches formed the gesture.
 */
using UnityEngine;

public enum dfGestureState
{

	/// <summary>
	/// Default state for the gesture recognizer if no input has been detected
	/// </summary>
	None = 0,

	/// <summary>
	/// The system has detected a contact indicating the possible continuation of the 
	/// active gesture, but it has not yet reached a state at which it can be recognized.
	/// </summary>
	Possible = 1,

	/// <summary>
	/// The gesture was just recognized and characterizes the start of the gesture.
	/// This state is returned for discrete gestures upon positive recognition.
	/// </summary>
	Began = 2,

	/// <summary>
	/// The state describing the continuous recognition of the gesture.
	/// This state is returned for continuous gestures upon positive recognition
	/// after they have entered the Began state
	/// </summary>
	Changed = 3,

	/// <summary>
	/// The state marking the completion of the gesture.
	/// This state is returned for discrete and continuous gestures after positive
	/// recognition has been returned prior.
	/// This state is used to mark the last touch attributed to the gesture.
	/// </summary>
	Ended = 4,

	/// <summary>
	/// The state returned when the axis along which the gesture is tracking changes.
	/// Discrete state used to mark a change in the primary axis only.
	/// </summary>
	Cancelled = 5,

	/// <summary>
	/// The state representing a gesture recognizer that has determined out of all
	/// provided touches, that the gesture was not recognized.
	/// Discrete and continuous gesture state.
	/// </summary>
	Failed = 6

}
