using Eldeza.Editor.Basic.Events.Product;

namespace Eldeza.ProjectExplorer.ClientLogic;

/// <summary>
/// Builds the command that creates a joint elements selection profile of the plug-in's kind.
/// </summary>
public interface IJointElementsSelectionProfileCreationCommandFactory
{
	/// <summary>
	/// The command creating a profile product with the given name.
	/// </summary>
	CreateJointElementsSelectionProfileCommand Create(string name);
}
