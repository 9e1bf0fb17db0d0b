/*
 * Puts a formula on a property. Within the base class's transaction, the property named by
 * DependentFieldId receives the command's variables and expression through SetValueFormula. The
 * constructor only repeats the base class's null checks.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Editor.Basic.Reactors.PropertyChanging;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSetFormulaPropertyCommandHandler : ConcurrentDependentPropertyCommandHandlerBase<SetFormulaPropertyCommand>
{
	public ConcurrentSetFormulaPropertyCommandHandler(IConcurrentRepository concurrentRepository, IPropertyInstanceProvider propertyInstanceProvider) : base(concurrentRepository, propertyInstanceProvider)
	{
		Guard.ThrowIf.Argument.IsNull(concurrentRepository);
		Guard.ThrowIf.Argument.IsNull(propertyInstanceProvider);
	}

	protected override void SetDependency(IPropertyInstance propertyInstance, SetFormulaPropertyCommand command)
	{
		Guard.ThrowIf.Argument.IsNull(command);
		Guard.ThrowIf.Argument.IsNull(propertyInstance);
		
		// Variables and Expression are passed as they stand, with no check in this handler.
		propertyInstance.SetValueFormula(command.Variables, command.Expression);
	}
}
