namespace Eldeza.Editor.Basic.Reactors.Erasing;

/// <summary>
/// Why an object named in an erase command was not erased.
/// </summary>
internal enum EraseError
{
	/// <summary>
	/// The object may not be edited (it belongs to another context or is a construction family).
	/// </summary>
	NonEditableObject,

	/// <summary>
	/// The object does not exist (any more).
	/// </summary>
	NonExistingObject,
}
