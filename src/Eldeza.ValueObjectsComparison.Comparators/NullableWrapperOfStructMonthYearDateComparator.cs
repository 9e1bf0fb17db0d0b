/*
 * Compares month-year dates that may be missing, with both equality and ordering operators; two
 * present dates compare by their own order, and otherwise presence alone decides.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Month-year dates that may be empty: an empty date sorts before any present one.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NullableWrapperOfStructMonthYearDateComparator : ValueObjectComparatorBase<NullableWrapperOfStruct<MonthYearDate>>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(NullableWrapperOfStruct<MonthYearDate> left, NullableWrapperOfStruct<MonthYearDate> right) => left.Equals(right);

    protected override int CompareTo(NullableWrapperOfStruct<MonthYearDate> left, NullableWrapperOfStruct<MonthYearDate> right)
    {
        if (left.Value.HasValue && right.Value.HasValue) return left.Value.Value.CompareTo(right.Value.Value);

        // At least one side is empty here, and bool ordering puts false before true: empty against
        // present gives -1, present against empty gives 1, and two empty dates give 0.
        return left.Value.HasValue.CompareTo(right.Value.HasValue);
    }
}
