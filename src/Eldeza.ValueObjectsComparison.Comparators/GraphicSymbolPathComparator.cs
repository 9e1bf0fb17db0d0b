/*
 * Equality-only comparator for GraphicSymbolPath values that requests only the Equatable operator
 * group. Equality is GraphicSymbolPath.Equals, reached only after both operands pass a null guard.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class GraphicSymbolPathComparator : ValueObjectComparatorBase<GraphicSymbolPath>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

        /// <inheritdoc />
        protected override bool EqualsTo(GraphicSymbolPath left, GraphicSymbolPath right)
        {
            // contract
            ThrowIf.Argument.IsNull(right, nameof(right));
            // Guard order only decides which error is reported: a null right is caught before left
            // is examined, so two nulls report right.
            ThrowIf.Argument.IsNull(left, nameof(left));

            // body
            return left.Equals(right);

        }
    }
}
