/*
 * Evaluates conditions on SquareMeter areas. Equality uses SquareMeter.Epsilon as a tolerance, and
 * the ordering operators use the same tolerance.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class SquareMeterComparator : ValueObjectComparatorBase<SquareMeter>
	{
		protected override	bool	EqualsTo(SquareMeter left, SquareMeter right)
		{	return left.Equals(right, SquareMeter.Epsilon);	}


		protected override	int	CompareTo(SquareMeter left, SquareMeter right)
		{
			// Areas within SquareMeter.Epsilon of each other return 0, which makes LessOrEqual and
			// GreaterOrEqual both true. Otherwise GreaterThan chooses between 1 and -1.
			if (left.Equals(right, SquareMeter.Epsilon))

				return	0;


			if (left.GreaterThan(right, SquareMeter.Epsilon))

				return	1;


			return	-1;
		}


		public override	ConstantList<ModelsRepository.DataProvider.ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
	}
}
