/*
 * Sets a dependent field from a formula whose variables are indirect instance field ids, not
 * direct ones. Apart from that, it keeps the same inputs and checks as the direct formula command.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.PropertyChanging;

public sealed class SetIndirectFormulaPropertyCommand : DependentPropertyCommand, IRepositoryCommand<EmptyOutput>
{
    public SetIndirectFormulaPropertyCommand(InstanceFieldId dependentFieldId,
        ConstantList<IndirectInstanceFieldId> variables,
        string expression) : base(dependentFieldId)
    {
        // Only the IsValid flag of the list and a non-null expression are checked. An empty string
        // or an empty list of variables is accepted.
        Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));
        Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
        Variables = variables;
        Expression = expression;
    }

    public string Name => Resources.Strings.SetFormulaPropertyCommand;
    public ConstantList<IndirectInstanceFieldId> Variables { get; }
    public string Expression { get; }
}
