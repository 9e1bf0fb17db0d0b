using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators;

/// <summary>
/// Byte arrays are equal when they hold the same bytes in the same order.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ByteArrayComparator : ValueObjectComparatorBase<byte[]>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    protected override bool EqualsTo(byte[] left, byte[] right) => left.SequenceEqual(right);
}
