/*
 * Puts an indirect formula on a property. Inside the base class's transaction, the property named
 * by DependentFieldId receives the command's variables and expression through
 * SetValueIndirectFormula. The constructor only repeats the base class's null checks.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Editor.Basic.Reactors.PropertyChanging;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSetIndirectFormulaPropertyCommandHandler :
	ConcurrentDependentPropertyCommandHandlerBase<SetIndirectFormulaPropertyCommand>
{
	public ConcurrentSetIndirectFormulaPropertyCommandHandler(IConcurrentRepository concurrentRepository,
		IPropertyInstanceProvider propertyInstanceProvider) : base(concurrentRepository, propertyInstanceProvider)
	{
		Guard.ThrowIf.Argument.IsNull(concurrentRepository);
		Guard.ThrowIf.Argument.IsNull(propertyInstanceProvider);
	}

	protected override void SetDependency(IPropertyInstance propertyInstance,
		SetIndirectFormulaPropertyCommand command)
	{
		Guard.ThrowIf.Argument.IsNull(command);
		Guard.ThrowIf.Argument.IsNull(propertyInstance);
		
		// This takes the same arguments as the formula handler but calls SetValueIndirectFormula,
		// so the two commands differ only in which setter the property receives.
		propertyInstance.SetValueIndirectFormula(command.Variables, command.Expression);
	}
}
