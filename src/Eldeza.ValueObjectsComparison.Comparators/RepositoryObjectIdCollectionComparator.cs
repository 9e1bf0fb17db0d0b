/*
 * Evaluates conditions on lists of RepositoryObjectId. Equal and NotEqual use
 * SequenceContainsSameElements, while Contains and NotContains require every id in the right list
 * to appear in the left list.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class RepositoryObjectIdCollectionComparator : ValueObjectComparatorBase<IReadOnlyList<RepositoryObjectId>>
	{
		protected override	bool	EqualsTo(IReadOnlyList<RepositoryObjectId> left, IReadOnlyList<RepositoryObjectId> right)
		{
			// A null list on either side throws instead of being treated as empty.
			ThrowIf.Argument.IsNull(right, nameof(right));

			ThrowIf.Argument.IsNull(left, nameof(left));


			return	left.SequenceContainsSameElements(right);
		}


		protected override	bool	Contains(IReadOnlyList<RepositoryObjectId> left, IReadOnlyList<RepositoryObjectId> right)
		{
			ThrowIf.Argument.IsNull(right, nameof(right));

			ThrowIf.Argument.IsNull(left, nameof(left));


			// The first id missing from left returns false. An empty right list returns true, and
			// the order or repeats in right make no difference. Example: with left [A, B, C],
			// right [C, A] gives true, while right [A, D] stops at D and gives false.
			foreach (RepositoryObjectId t in right.ToReadOnly())

				if (!left.Contains(t))

					return	false;


			return	true;
		}


		public override	ConstantList<ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable);
	}
}
