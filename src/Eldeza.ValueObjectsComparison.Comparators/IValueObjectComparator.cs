using System;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators
{
    /// <summary>
    /// Compares values of one value type by the operators of a filter condition.
    /// </summary>
    public interface IValueObjectComparator
    {
        /// <summary>
        /// The operators a condition on this type may use.
        /// </summary>
        ConstantList<ComparisonOperator> SupportedOperators { get; }

        /// <summary>
        /// The type of the values compared.
        /// </summary>
        Type SupportedType { get; }

        /// <summary>
        /// Whether the condition "left operator right" holds.
        /// </summary>
        bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand);
    }
}
