/*
 * Sets a dependent field from a formula. The formula is held as an expression string together with
 * a constant list of the instance fields it uses as variables. The dependent field is stored by
 * the base class.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.PropertyChanging;

public sealed class SetFormulaPropertyCommand : DependentPropertyCommand, IRepositoryCommand<EmptyOutput>
{
    public SetFormulaPropertyCommand(InstanceFieldId dependentFieldId,
        ConstantList<InstanceFieldId> variables,
        string expression) : base(dependentFieldId)
    {
        // The variables list needs only to be initialized, and the expression only to be non-null.
        // An empty expression still passes.
        Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));
        Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
        Variables = variables;
        Expression = expression;
    }

    public string Name => Resources.Strings.SetFormulaPropertyCommand;
    public ConstantList<InstanceFieldId> Variables { get; }
    public string Expression { get; }
}
