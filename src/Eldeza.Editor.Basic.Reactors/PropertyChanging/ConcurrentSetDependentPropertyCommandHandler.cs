/*
 * Makes a property take its value from another field. The base class finds the property named by
 * DependentFieldId inside a write transaction, and SetDependency links it to the command's
 * OriginFieldId. The null checks in this constructor repeat those of the base constructor, which
 * runs first.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Editor.Basic.Reactors.PropertyChanging;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSetDependentPropertyCommandHandler : ConcurrentDependentPropertyCommandHandlerBase<SetDependentPropertyCommand>
{
	public ConcurrentSetDependentPropertyCommandHandler(IConcurrentRepository concurrentRepository, IPropertyInstanceProvider propertyInstanceProvider) : base(concurrentRepository, propertyInstanceProvider)
	{
		Guard.ThrowIf.Argument.IsNull(concurrentRepository);
		Guard.ThrowIf.Argument.IsNull(propertyInstanceProvider);
	}

	protected override void SetDependency(IPropertyInstance propertyInstance, SetDependentPropertyCommand command)
	{
		Guard.ThrowIf.Argument.IsNull(command);
		Guard.ThrowIf.Argument.IsNull(propertyInstance);
		
		// OriginFieldId names the field that the dependent property now follows.
		propertyInstance.SetValueDependent(command.OriginFieldId);
	}
}
