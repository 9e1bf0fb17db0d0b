/*
 * Evaluates equality and ordering conditions on Time values, comparing with a tolerance of
 * Time.Epsilon.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class TimeComparator : ValueObjectComparatorBase<Time>
	{
		protected override	bool	EqualsTo(Time left, Time right)
		{	return left.Equals(right, Time.Epsilon);	}


		protected override	int	CompareTo(Time left, Time right)
		{
			// Values within Time.Epsilon of each other return 0 before GreaterThan is consulted.
			// Any remaining case that is not greater falls through to -1.
			if (left.Equals(right, Time.Epsilon))

				return	0;


			if (left.GreaterThan(right, Time.Epsilon))

				return	1;


			return	-1;
		}


		public override	ConstantList<ModelsRepository.DataProvider.ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
	}
}
