/*
 * Evaluates conditions on Temperature values. Equality and ordering both use Temperature.Epsilon
 * as the tolerance.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class TemperatureComparator : ValueObjectComparatorBase<Temperature>
	{
		protected override	bool	EqualsTo(Temperature left, Temperature right)
		{	return left.Equals(right, Temperature.Epsilon);	}


		protected override	int	CompareTo(Temperature left, Temperature right)
		{
			// Equality is checked before GreaterThan, so temperatures within Epsilon give 0. A
			// value that is neither equal nor greater is reported as -1.
			if (left.Equals(right, Temperature.Epsilon))

				return	0;


			if (left.GreaterThan(right, Temperature.Epsilon))

				return	1;


			return	-1;
		}


		public override	ConstantList<ModelsRepository.DataProvider.ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
	}
}
