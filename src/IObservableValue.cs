using System.Linq;
using UnityEngine;

/// <summary>
/// This interface defines how an object is seen from the DataBinding class.
/// It can be used on Properties as well as simple Fields.
/// </summary>
public interface IObservableValue
{

	/// <summary>
	/// Must return the último value available
	/// </summary>
	object Value { get; }

	/// <summary>
	/// Must return true when the value has been modified, 
	/// this function will immediately reset the modified flag. It is therefore
	/// the library who is responsible to treat a change (modify a dependent Property,
	/// or call an update() function)
	/// </summary>
	bool HasChanged { get; }

}
