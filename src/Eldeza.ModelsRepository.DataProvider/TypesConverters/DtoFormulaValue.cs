/*
 * Captures a formula as its expression text plus the instance field ids it references, each
 * converted with InstanceFieldId.ToDto into a serializable list.
 */
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.StructLinq;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoFormulaValue
{
    public DtoFormulaValue() { }
    
    public DtoFormulaValue(ConstantList<InstanceFieldId> instanceFieldIds,
                           string                       expression)
    {
        // Rejects a default-constructed ConstantList, which reports itself as not valid, before
        // Select enumerates it.
        ThrowIf.Argument.IsStructNotInitialized(instanceFieldIds.IsValid);
        ThrowIf.Argument.IsNull(expression);

        DtoInstanceFieldIds = instanceFieldIds.Select(id => id.ToDto()).ToList();
        Expression          = expression;
    }

    public List<DtoInstanceFieldId> DtoInstanceFieldIds { get; set; } = new ();
    /// <summary>
    /// Stays null when the parameterless constructor is used.
    /// </summary>
    public string   Expression          { get; set; }
}
