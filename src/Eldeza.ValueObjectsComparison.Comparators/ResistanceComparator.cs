/*
 * Evaluates conditions on Resistance values. Equality uses Resistance.Epsilon as a tolerance, and
 * the same tolerant equality feeds the ordering operators.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class ResistanceComparator : ValueObjectComparatorBase<Resistance>
	{
		protected override	bool	EqualsTo(Resistance left, Resistance right)
		{	return left.Equals(right, Resistance.Epsilon);	}


		protected override	int	CompareTo(Resistance left, Resistance right)
		{
			// Two resistances within Resistance.Epsilon compare as 0, so they are neither Greater
			// nor Less. Only a value that GreaterThan reports as larger gives 1, and everything
			// else gives -1.
			if (left.Equals(right, Resistance.Epsilon))

				return	0;


			if (left.GreaterThan(right, Resistance.Epsilon))

				return	1;


			return	-1;
		}


		public override	ConstantList<ModelsRepository.DataProvider.ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
	}
}
