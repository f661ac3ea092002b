using UnityEngine;

/// <summary>
/// Interface for sprites that may combine multiple renderings together into
/// a single render call.
/// </summary>
public interface IDFMultiRender
{

	/// <summary>
	/// Combines multiple render operations and returns the renders as
	/// a single, combined list.
	/// </summary>
	/// <returns>Returns a list of dfRenderData items</returns>
	dfList<dfRenderData> RenderMultiple();

}
