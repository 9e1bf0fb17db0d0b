using Eldeza.Constructions.ClientCommands.InsertConstruction;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction;

/// <summary>
/// The view model of the dialog that inserts a root construction.
/// </summary>
public interface IConcurrentInsertRootConstructionViewModel : IConcurrentInsertConstructionViewModel
{
}
