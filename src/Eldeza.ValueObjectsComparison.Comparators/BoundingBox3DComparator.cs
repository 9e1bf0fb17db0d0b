/*
 * Decides whether two BoundingBox3D values match by comparing their Min and Max corners, each
 * within Meter.Epsilon. Only NotSpecified, Equal and NotEqual are offered.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class BoundingBox3DComparator : ValueObjectComparatorBase<BoundingBox3D>
{
    public override ConstantList<ComparisonOperator> SupportedOperators { get; } = SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

    /// <summary>
    /// The &amp;&amp; short-circuits, so Max is not compared once the Min corners differ.
    /// </summary>
    protected override bool EqualsTo(BoundingBox3D left, BoundingBox3D right) => left.Min.Equals(right.Min, Meter.Epsilon) && left.Max.Equals(right.Max, Meter.Epsilon);
}
