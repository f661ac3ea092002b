using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Visitor pattern for objects that manage collections of GUI controls
/// </summary>
public interface IDFControlHost
{

	/// <summary>
	/// Create a new control of T type and add it as a child control
	/// </summary>
	/// <typeparam name="T">The type of the new control</typeparam>
	/// <returns>The newly created control</returns>
	T AddControl<T>() where T : dfControl;

	/// <summary>
	/// Create a new control of the specified type, add it as a child control
	/// and return it. Use this version if the type is not known at compile time.
	/// </summary>
	/// <param name="controlType">The type of control to create, which must be derived from dfControl</param>
	/// <returns>The newly created control</returns>
	dfControl AddControl( Type controlType );

	/// <summary>
	/// Adds a control as a child of this control
	/// </summary>
	/// <param name="child">The control to add</param>
	void AddControl( dfControl child );

	/// <summary>
	/// Create a new control using the supplied prefab and add it as a child control
	/// </summary>
	/// <param name="prefab">The prefab containing the control to create</param>
	/// <returns>The newly created control</returns>
	dfControl AddPrefab( GameObject prefab );

}
