/*
 * Supports only equality checks on Vector3 and compares with a fixed tolerance literal instead of
 * a type-level Epsilon.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class Vector3Comparator : ValueObjectComparatorBase<Vector3>
	{

		/// <summary>
		/// The ref points to this method's own parameter, so the caller's operand cannot be reached
		/// through it.
		/// </summary>
		protected override	bool	EqualsTo(Vector3 left, Vector3 right)
		{	return left.Equals(ref right, 0.00001);	}


		public override	ConstantList<ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
	}
}
