/*
 * Evaluates equality and ordering conditions on PrincipalAngle values. Every check goes through
 * the angle's own Equals and GreaterThan methods, with PrincipalAngle.Epsilon as the tolerance.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class PrincipalAngleComparator : ValueObjectComparatorBase<PrincipalAngle>
	{
		protected override	bool	EqualsTo(PrincipalAngle left, PrincipalAngle right)
		{	return left.Equals(right, PrincipalAngle.Epsilon);	}


		protected override	int	CompareTo(PrincipalAngle left, PrincipalAngle right)
		{
			// The three results 0, 1 and -1 match the sign tests in the base. For example, an
			// angle within Epsilon of the right operand makes Greater false and GreaterOrEqual
			// true.
			if (left.Equals(right, PrincipalAngle.Epsilon))

				return	0;


			if (left.GreaterThan(right, PrincipalAngle.Epsilon))

				return	1;


			return	-1;
		}


		public override	ConstantList<ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
	}
}
