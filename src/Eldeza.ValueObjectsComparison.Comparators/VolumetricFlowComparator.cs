/*
 * Evaluates equality and ordering conditions on VolumetricFlow values, using
 * VolumetricFlow.Epsilon as the tolerance throughout.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class VolumetricFlowComparator : ValueObjectComparatorBase<VolumetricFlow>
	{
		protected override	bool	EqualsTo(VolumetricFlow left, VolumetricFlow right)
		{	return left.Equals(right, VolumetricFlow.Epsilon);	}


		protected override	int	CompareTo(VolumetricFlow left, VolumetricFlow right)
		{
			// Flows within Epsilon of each other compare as 0, so Equal, GreaterOrEqual and
			// LessOrEqual all hold for them. Otherwise GreaterThan picks between 1 and -1.
			if (left.Equals(right, VolumetricFlow.Epsilon))

				return	0;


			if (left.GreaterThan(right, VolumetricFlow.Epsilon))

				return	1;


			return	-1;
		}


		public override	ConstantList<ModelsRepository.DataProvider.ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Comparable);
	}
}
