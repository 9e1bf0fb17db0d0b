/*
 * Lists of SpeedColorPair support only NotSpecified, and no hooks are overridden. IsConditionTrue
 * therefore returns true for NotSpecified once the operands pass the null checks and the cast, and
 * false for any other operator.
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
	sealed class SpeedColorPairCollectionComparator : ValueObjectComparatorBase<IReadOnlyList<SpeedColorPair>>
	{
		public override	ConstantList<ComparisonOperator>	SupportedOperators	{	get;	}	= ConstantList.Create(ComparisonOperator.NotSpecified);
	}
}
