/*
 * Evaluates conditions on Pressure values for the base dispatcher. Equal and the ordering
 * operators all rely on the same Pressure.Epsilon tolerance.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class PressureComparator : ValueObjectComparatorBase<Pressure>
	{
		protected override	bool	EqualsTo(Pressure left, Pressure right)
		{	return left.Equals(right, Pressure.Epsilon);	}


		protected override	int	CompareTo(Pressure left, Pressure right)
		{
			// Checked first, so two pressures within Pressure.Epsilon return 0 and both
			// GreaterOrEqual and LessOrEqual hold for them. Otherwise GreaterThan chooses between
			// 1 and -1.
			if (left.Equals(right, Pressure.Epsilon))

				return	0;


			if (left.GreaterThan(right, Pressure.Epsilon))

				return	1;


			return	-1;
		}


		public override	ConstantList<ModelsRepository.DataProvider.ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
	}
}
