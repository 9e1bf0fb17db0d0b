/*
 * Formula expression text paired with the indirect instance fields it depends on. Empty pairs an
 * empty expression with no dependencies.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events;
public sealed record IndirectFormulaEvaluationDependencies(string Expression, ConstantList<IndirectInstanceFieldId> Dependencies)
{
    public static readonly IndirectFormulaEvaluationDependencies Empty = new(string.Empty, ConstantList<IndirectInstanceFieldId>.Empty);
}
