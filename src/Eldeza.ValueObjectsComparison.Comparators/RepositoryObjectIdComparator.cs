/*
 * Supports only the Equatable operator group for RepositoryObjectId. The base maps Equal and
 * NotEqual onto EqualsTo, which uses the id's own Equals.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class RepositoryObjectIdComparator : ValueObjectComparatorBase<RepositoryObjectId>
	{
		protected override	bool	EqualsTo(RepositoryObjectId left, RepositoryObjectId right)
		{
			// A null on either side throws rather than counting as unequal.
			ThrowIf.Argument.IsNull(right, nameof(right));

			ThrowIf.Argument.IsNull(left, nameof(left));


			return	left.Equals(right);
		}


		public override	ConstantList<ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);
	}
}
