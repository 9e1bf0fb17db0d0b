/*
 * Compares uint operands exactly, with no tolerance, and supports both equality and ordering.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class UintComparator : ValueObjectComparatorBase<uint>
	{

		protected override	bool	EqualsTo(uint left, uint right)
		{	return left == right;	}


		/// <summary>
		/// The result carries uint.CompareTo's sign. For example, 3 against 5 is negative, so Less
		/// and LessOrEqual hold. A boxed operand must be a uint for the cast in the base to
		/// succeed.
		/// </summary>
		protected override	int	CompareTo(uint left, uint right)
		{	return left.CompareTo(right);	}


		public override	ConstantList<ModelsRepository.DataProvider.ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
	}
}
