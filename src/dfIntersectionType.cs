using UnityEngine;

/// <summary>
/// Indicates the type of intersection that occurred between two
/// intersecting controls
/// </summary>
public enum dfIntersectionType
{
	/// <summary>
	/// Indicates no intersection occurred
	/// </summary>
	None,
	/// <summary>
	/// Indicates that the second control's bounds occurred entirely within the
	/// bounds of the first control
	/// </summary>
	Inside,
	/// <summary>
	/// Indicates that the second control's bounds only partially
	/// intersect those of the first
	/// </summary>
	Intersecting
}
