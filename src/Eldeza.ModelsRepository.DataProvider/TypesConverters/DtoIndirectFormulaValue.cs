/*
 * Holds an indirect formula as its expression and the indirect instance field ids it uses, each
 * converted with the extension ToDto.
 */
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.StructLinq;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoIndirectFormulaValue
{
    public DtoIndirectFormulaValue() { }

    public DtoIndirectFormulaValue(ConstantList<IndirectInstanceFieldId> dtoInstanceFieldIds, string expression)
    {
        // A default ConstantList is rejected before Select enumerates it; the parameterless
        // constructor leaves Expression null.
        ThrowIf.Argument.IsStructNotInitialized(dtoInstanceFieldIds.IsValid);
        ThrowIf.Argument.IsNull(expression);

        Expression      = expression;
        DtoInstanceIds = dtoInstanceFieldIds.Select(id => id.ToDto()).ToList();
    }

    public List<DtoIndirectInstanceFieldId> DtoInstanceIds { get; init; } = new ();
    public string Expression         { get; init; }
}
