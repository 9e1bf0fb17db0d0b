/*
 * Builds the ventilation version of the joint elements selection profile creation command from a
 * profile name, and returns it as the general command type that the interface declares.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Ventilation.Commands;

namespace Eldeza.ProjectExplorer.ClientLogic;

/// <summary>
/// Builds the ventilation joint elements selection profile's creation command.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class JointElementsSelectionProfileCreationCommandFactory : IJointElementsSelectionProfileCreationCommandFactory
{
	public CreateJointElementsSelectionProfileCommand Create(string name)
	{
		// A null name throws here, so no command is ever built without a name.
		Guard.ThrowIf.Argument.IsNull(name);

		return new CreateVentilationJointElementsSelectionProfileCommand(name);
	}
}
