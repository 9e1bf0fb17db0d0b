using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

#nullable disable

namespace Eldeza.ExpressionEditor.Visualization.Substring;

/// <summary>
///     A substring builder that represents formula arising from <see cref="ReferenceFieldValueFormulaViewModel" />.
/// </summary>
public sealed class ReferenceValueFormulaBuilder : IExpressionBuilder
{
    /// <summary>
    /// Collects the formula text together with its numbered placeholders.
    /// </summary>
    private readonly StringBuilder _stringBuilder = new StringBuilder();

    /// <summary>
    /// Not readonly, because Build moves its contents into a constant list. Build should therefore
    /// be called only once per builder.
    /// </summary>
    private ConstantList<NestedFamilyFieldIdInHierarchy>.Builder _fieldIdentifiersBuilder =
        ConstantList.CreateBuilder<NestedFamilyFieldIdInHierarchy>();

    /// <inheritdoc />
    public bool IsBuildingForEvaluation => true;

    /// <inheritdoc />
    /// <exception cref="ArgumentNullException"> <paramref name="substring" /> is <c>null</c>. </exception>
    public void Append(string substring)
    {
        Guard.ThrowIf.Argument.IsNull(substring);
        _stringBuilder.Append(substring);
    }

    /// <summary>
    ///     Registers a <see cref="NestedFamilyFieldIdInHierarchy" /> with the computed <see cref="ReferenceValueFormula" />.
    /// </summary>
    /// <param name="identifier"> A <see cref="NestedFamilyFieldIdInHierarchy" /> to register. </param>
    /// <exception cref="ArgumentNullException"> <paramref name="identifier" /> is <c>null</c>. </exception>
    public void AddFieldIdentifier(NestedFamilyFieldIdInHierarchy identifier)
    {
        Guard.ThrowIf.Argument.IsNull(identifier);
        // The position in this list is the number written in the placeholder. Registration order
        // must therefore match the order of the placeholders in the text.
        _fieldIdentifiersBuilder.Add(identifier);
    }

    /// <summary>
    ///     Returns the number of <see cref="NestedFamilyFieldIdInHierarchy" />.
    /// </summary>
    public int GetFieldIdentifiersCount() => _fieldIdentifiersBuilder.Count;

    /// <summary>
    ///     Computes the <see cref="ReferenceValueFormula" /> based on this <see cref="ReferenceValueFormulaBuilder" />.
    /// </summary>
    public ReferenceValueFormula Build() => new ReferenceValueFormula(
        _stringBuilder.ToString(),
        _fieldIdentifiersBuilder.MoveToConstant());
}
