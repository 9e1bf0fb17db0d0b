/*
 * Compares lists of InstanceId for equality and containment. EqualsTo delegates to the
 * SequenceContainsSameElements extension. Contains answers whether every id in right also appears
 * somewhere in left, so right acts as the required subset. Both methods reject null lists before
 * any element is read.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.ValueObjectsComparison.Comparators
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class InstanceIdCollectionComparator : ValueObjectComparatorBase<IReadOnlyList<InstanceId>>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable);

        /// <inheritdoc />
        protected override bool EqualsTo(IReadOnlyList<InstanceId> left, IReadOnlyList<InstanceId> right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            ThrowIf.Argument.IsNull(left, nameof(left));

            // body
            return left.SequenceContainsSameElements(right);

        }

        /// <inheritdoc />
        protected override bool Contains(IReadOnlyList<InstanceId> left, IReadOnlyList<InstanceId> right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            ThrowIf.Argument.IsNull(left, nameof(left));

            // body
            foreach (InstanceId instanceId in right.ToReadOnly())
            {
                // Each lookup is a linear Enumerable.Contains over left, so a duplicate in right
                // needs only one match in left. For example, left [A, B] and right [B, A, B] gives
                // true, and right [C] returns false at the first miss.
                if (!left.Contains(instanceId))
                {
                    return false;
                }
            }
            // Reached when right is empty or every id matched, so an empty right is contained in
            // any list.
            return true;
        }
    }
}
