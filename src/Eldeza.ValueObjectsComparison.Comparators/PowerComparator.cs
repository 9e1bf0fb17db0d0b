/*
 * Evaluates conditions on Power values for ValueObjectComparatorBase. Equality allows a gap of
 * Power.Epsilon, and the comparator supports both the equality and the ordering operator groups.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class PowerComparator : ValueObjectComparatorBase<Power>
	{
		protected override	bool	EqualsTo(Power left, Power right)
		{	return left.Equals(right, Power.Epsilon);	}


		protected override	int	CompareTo(Power left, Power right)
		{
			// Equality is tested first, so values within Power.Epsilon give 0 before GreaterThan
			// runs. Anything neither equal nor greater falls through to -1.
			if (left.Equals(right, Power.Epsilon))

				return	0;


			if (left.GreaterThan(right, Power.Epsilon))

				return	1;


			return	-1;
		}


		public override	ConstantList<ModelsRepository.DataProvider.ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
	}
}
