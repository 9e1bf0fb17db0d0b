/*
 * Equality-only comparator for InstanceId that requests just the Equatable operator group and
 * returns InstanceId.Equals directly. Unlike the list comparator, it applies no null guard before
 * calling Equals.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class InstanceIdComparator : ValueObjectComparatorBase<InstanceId>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

        /// <inheritdoc />
        protected override bool EqualsTo(InstanceId left, InstanceId right)
        {
            return left.Equals(right);
        }
    }
}
