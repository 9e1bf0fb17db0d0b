namespace Eldeza.Constructions.ClientCommands.BindToConstruction;

/// <summary>
/// What binding to the selected construction does to an object.
/// </summary>
public enum BindOutcome
{
	/// <summary>
	/// The object is bound to the selected construction.
	/// </summary>
	Binds,

	/// <summary>
	/// The object already sits on the selected construction and stays as it is.
	/// </summary>
	Unchanged,

	/// <summary>
	/// The object cannot be bound.
	/// </summary>
	NotBound,
}
