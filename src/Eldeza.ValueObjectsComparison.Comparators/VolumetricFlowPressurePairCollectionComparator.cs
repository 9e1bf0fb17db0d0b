/*
 * Lists of VolumetricFlowPressurePair list only NotSpecified as supported and override no hooks.
 * IsConditionTrue is therefore true for NotSpecified on non-null operands of this list type and
 * false for every other operator.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class VolumetricFlowPressurePairCollectionComparator : ValueObjectComparatorBase<IReadOnlyList<VolumetricFlowPressurePair>>
	{
		public override	ConstantList<ComparisonOperator>	SupportedOperators	{	get;	}	= ConstantList.Create(ComparisonOperator.NotSpecified);
	}
}
