using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;


namespace Eldeza.ValueObjectsComparison.Comparators
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class Position3DComparator : ValueObjectComparatorBase<Position3D>
    {
        /// <inheritdoc />
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(
                ComparisonOperatorsGroup.Equatable);

        /// <inheritdoc />
        protected override bool EqualsTo(Position3D left, Position3D right)
        {
            // body
            return left.Equals(ref right, Meter.Epsilon);

        }
    }
}
