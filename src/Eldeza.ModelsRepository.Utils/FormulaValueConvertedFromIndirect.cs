/*
 * Immutable holder for a formula value: the result type, the expression text and the instance
 * fields the expression depends on, all checked in the constructor.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.Utils;

internal sealed class FormulaValueConvertedFromIndirect : IFormulaValue
{
    public FormulaValueConvertedFromIndirect(
        Type valueType,
        string expression,
        ConstantList<InstanceFieldId> parameters
        )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(parameters.IsValid);
        Guard.ThrowIf.Argument.IsNull( expression );
        Guard.ThrowIf.Argument.IsNull( valueType );
        ValueType = valueType;
        // Interning makes equal expression strings share one instance across objects.
        Expression = string.Intern(expression);
        Dependencies = parameters;
    }

    public Type ValueType { get; }
    public string Expression { get; }
    public ConstantList<InstanceFieldId> Dependencies { get; }
}
