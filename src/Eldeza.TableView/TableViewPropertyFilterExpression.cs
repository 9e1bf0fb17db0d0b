using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.TableView;

/// <summary>
/// Filter expression of a table view property filter: a format string its conditions are laid
/// into, in order. The expression id names the stored expression and is no part of equality.
/// </summary>
public sealed class TableViewPropertyFilterExpression : IFilterExpression<TableViewPropertyFilterCondition>,
    IEquatable<TableViewPropertyFilterExpression>
{
    /// <summary>
    /// A new expression: no text and no conditions.
    /// </summary>
    public TableViewPropertyFilterExpression(FamilyId expressionId)
        : this(expressionId, string.Empty, ConstantList<TableViewPropertyFilterCondition>.Empty)
    {
    }

    public TableViewPropertyFilterExpression(FamilyId expressionId, string formatString,
                                             ConstantList<TableViewPropertyFilterCondition> conditions)
    {
        ThrowIf.Argument.IsStructNotInitialized(conditions.IsValid, nameof(conditions));
        ThrowIf.Argument.IsNull(formatString, nameof(formatString));

        ExpressionId = expressionId;
        FormatString = formatString;
        Conditions = conditions;
    }

    public FamilyId ExpressionId { get; }

    public string FormatString { get; }

    public ConstantList<TableViewPropertyFilterCondition> Conditions { get; }

    public bool Equals(TableViewPropertyFilterExpression? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;

        return string.Equals(FormatString, other.FormatString, StringComparison.Ordinal) &&
               Conditions.SequenceEqual(other.Conditions);
    }

    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is TableViewPropertyFilterExpression expression && Equals(expression);

    public override int GetHashCode() => HashCode.Combine(FormatString, ConstantListUtils.GetHashCode(Conditions));
}
