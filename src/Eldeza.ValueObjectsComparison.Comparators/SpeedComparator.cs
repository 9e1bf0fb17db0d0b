/*
 * Evaluates conditions on Speed values, with equality and ordering both resting on a tolerance of
 * Speed.Epsilon.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class SpeedComparator : ValueObjectComparatorBase<Speed>
	{

		protected override	bool	EqualsTo(Speed left, Speed right)
		{	return left.Equals(right, Speed.Epsilon);	}


		protected override	int	CompareTo(Speed left, Speed right)
		{
			// Tolerant equality comes first, so near-equal speeds give 0. GreaterThan then
			// separates 1 from -1, and -1 also covers any pair that is neither equal nor greater.
			if (left.Equals(right, Speed.Epsilon))

				return	0;


			if (left.GreaterThan(right, Speed.Epsilon))

				return	1;


			return	-1;
		}


		public override	ConstantList<ModelsRepository.DataProvider.ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
	}
}
