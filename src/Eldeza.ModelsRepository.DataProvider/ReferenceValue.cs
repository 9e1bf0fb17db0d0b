using Eldeza.CommonValueObjects;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Reference value - it can be a constant value or exposed attribute value (or family attribute value) or another type of value from filter language
/// </summary>
public sealed record ReferenceValue(
    ReferenceValueType ReferenceValueType, 
    TypedObject ConstantValue,
    ReferenceValueFormula FormulaValue) // should not contains properties of Father's type (should be defined into their own class, e.g. FatherProductValue)
{
    /// <summary>
    /// Constant type holding an empty string typed as string, with an empty formula.
    /// </summary>
    public static readonly ReferenceValue Empty = new ReferenceValue(
        ReferenceValueType.Constant, 
        new TypedObject(string.Empty, typeof(string)), 
        ReferenceValueFormula.Empty);
}
