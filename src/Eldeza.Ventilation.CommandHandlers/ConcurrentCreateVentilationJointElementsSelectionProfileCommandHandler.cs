/*
 * Binds the generic joint-elements selection profile handler to the ventilation profile and
 * command types; all handling comes from the base class, which receives the repository.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.JointElementsSelectionProfile.Ventilation;
using Eldeza.Ventilation.Commands;

namespace Eldeza.Ventilation.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentCreateVentilationJointElementsSelectionProfileCommandHandler
	: ConcurrentCreateJointElementsSelectionProfileCommandHandler<IVentilationJointElementsSelectionProfile,
		CreateVentilationJointElementsSelectionProfileCommand>
{
	public ConcurrentCreateVentilationJointElementsSelectionProfileCommandHandler(IConcurrentRepository repository)
		: base(repository)
	{
		// The base constructor has already received the repository before this null check runs.
		Guard.ThrowIf.Argument.IsNull(repository);
	}
}
