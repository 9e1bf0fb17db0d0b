using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison;

internal static class SupportedOperatorsProvider
{
    internal static ConstantList<ComparisonOperator> GetSupportedOperators(ComparisonOperatorsGroup groups)
    {
        var builder = ConstantList.CreateBuilder<ComparisonOperator>();

        // NotSpecified is always first and present even when no group flag is set, so an empty flag
        // value still yields a one-element list.
        builder.Add(ComparisonOperator.NotSpecified);

        // Operators are appended in table order, not flag order, so the resulting list order is
        // stable; for Equatable plus Comparable the result is NotSpecified, Equal, NotEqual, then
        // the four ordering operators.
        foreach(var item in SupportedOperators)
        {
            var group = item.Item1;
            var operators = item.Item2;
            // Groups are flags, so several can match and each matching group adds its whole
            // operator set.
            if (groups.HasFlag(group))
                builder.AddRangeReadOnly(operators);
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Each group maps to a fixed set of operators; adding a group requires a row here or it
    /// contributes nothing.
    /// </summary>
    private static readonly ConstantList<(ComparisonOperatorsGroup, ConstantList<ComparisonOperator>)> SupportedOperators = ConstantList.Create
    (
        (ComparisonOperatorsGroup.Equatable, ConstantList.Create(ComparisonOperator.Equal,
                                                                 ComparisonOperator.NotEqual)
        ),
        (ComparisonOperatorsGroup.Comparable, ConstantList.Create(ComparisonOperator.Greater,
                                                                  ComparisonOperator.GreaterOrEqual,
                                                                  ComparisonOperator.Less,
                                                                  ComparisonOperator.LessOrEqual)
        ),
        (ComparisonOperatorsGroup.Containable, ConstantList.Create(ComparisonOperator.Contains,
                                                                   ComparisonOperator.NotContains)
        ),
        (ComparisonOperatorsGroup.ExactPlaceContainable, ConstantList.Create(ComparisonOperator.StartsWith,
                                                                             ComparisonOperator.DoesNotStartWith,
                                                                             ComparisonOperator.EndsWith,
                                                                             ComparisonOperator.DoesNotEndWith)
        )
    );
}
