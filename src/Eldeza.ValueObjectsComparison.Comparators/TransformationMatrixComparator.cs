/*
 * TransformationMatrix supports only NotSpecified, so no comparison hook is overridden. The base
 * yields true for NotSpecified on non-null operands and false for every other operator.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class TransformationMatrixComparator : ValueObjectComparatorBase<TransformationMatrix>
	{
		public override	ConstantList<ComparisonOperator>	SupportedOperators	{	get;	}	= ConstantList.Create(ComparisonOperator.NotSpecified);
	}
}
