/*
 * Evaluates conditions on Voltage values. Equality allows a gap of Voltage.Epsilon, and that
 * tolerant equality also drives the ordering operators.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class VoltageComparator : ValueObjectComparatorBase<Voltage>
	{
		protected override	bool	EqualsTo(Voltage left, Voltage right)
		{	return left.Equals(right, Voltage.Epsilon);	}


		protected override	int	CompareTo(Voltage left, Voltage right)
		{
			// Voltages within Epsilon return 0 first. GreaterThan then gives 1, and every
			// remaining case, including one that is not strictly less, gives -1.
			if (left.Equals(right, Voltage.Epsilon))

				return	0;


			if (left.GreaterThan(right, Voltage.Epsilon))

				return	1;


			return	-1;
		}


		public override	ConstantList<ModelsRepository.DataProvider.ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
	}
}
