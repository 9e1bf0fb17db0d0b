using Eldeza.Constructions.ClientCommands.InsertConstruction;

namespace Eldeza.Constructions.ClientCommands.AddChildConstruction;

/// <summary>
/// The view model of the dialog that inserts a construction as a structure child, with the child's number and name.
/// </summary>
public interface IConcurrentInsertChildConstructionViewModel : IConcurrentInsertConstructionViewModel
{
	/// <summary>
	/// The number of the inserted construction.
	/// </summary>
	string ConstructionNumber { get; set; }

	/// <summary>
	/// The name of the inserted construction.
	/// </summary>
	string ConstructionName { get; set; }
}
