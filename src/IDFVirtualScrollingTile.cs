using UnityEngine;

/// <summary>
/// Defines an object which can be used as a tile within a dfScrollPanel that uses
/// the list control's virtual scrolling ability.
/// </summary>
public interface IDFVirtualScrollingTile
{

	/// <summary>
	/// This public property references the index of the item within the list control data
	/// </summary>
	int VirtualScrollItemIndex { get; set; } 

	/// <summary>
	/// The method which will be passed a reference to the list items data object being bound
	/// </summary>
	/// <param name="backingListItem"></param>
	void OnScrollPanelItemVirtualize( object backingListItem );

	/// <summary>
	/// Can be implemented to decide how to center list
	/// </summary>
	dfPanel GetDfPanel();

}
