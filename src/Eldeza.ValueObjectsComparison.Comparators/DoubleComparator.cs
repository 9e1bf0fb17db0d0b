/*
 * Compares doubles for equality and order through the EqualsWithEpsilon and CompareWithEpsilon
 * extensions, so the tolerance is whatever those extensions apply. All seven Equatable and
 * Comparable operators are listed.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DoubleComparator : ValueObjectComparatorBase<double>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);

    protected override bool EqualsTo(double left, double right) => left.EqualsWithEpsilon(right);

    protected override int CompareTo(double left, double right) => left.CompareWithEpsilon(right);
}
