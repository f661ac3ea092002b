using UnityEngine;

/// <summary>
/// Interface for components that provide data binding services -- i.e. dfDataBinding and dfDataBindingList
/// </summary>
public interface IDataBindingComponent
{
	/// <summary>
	/// Returns a value indicating whether the component is currently bound
	/// to its data source
	/// </summary>
	bool IsBound { get; }

	/// <summary>
	/// Binds the GUI Control to it's data source
	/// </summary>
	void Bind();

	/// <summary>
	/// Destroys the data binding between the GUI control and its data source
	/// </summary>
	void Unbind();
}
