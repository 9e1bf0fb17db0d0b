/*
 * Evaluates text conditions on plain strings: equality, substring containment, and prefix and
 * suffix tests. Every check is ordinal and case-sensitive, and each hook rejects null operands
 * before comparing.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class StringComparator : ValueObjectComparatorBase<string>
	{
		protected override	bool	EqualsTo(string left, string right)
		{
			ThrowIf.Argument.IsNull(right, nameof(right));

			ThrowIf.Argument.IsNull(left, nameof(left));


			// Ordinal comparison works on UTF-16 code units, so "abc" and "ABC" differ and culture
			// settings have no effect.
			return	string.Equals(left, right, StringComparison.Ordinal);
		}


		protected override	bool	Contains(string left, string right)
		{
			ThrowIf.Argument.IsNull(right, nameof(right));

			ThrowIf.Argument.IsNull(left, nameof(left));


			// An empty right string is contained in any left string, so Contains gives true for it
			// and NotContains gives false.
			return	left.Contains(right, StringComparison.Ordinal);
		}


		protected override	bool	StartsWith(string left, string right)
		{
			ThrowIf.Argument.IsNull(right, nameof(right));

			ThrowIf.Argument.IsNull(left, nameof(left));


			// Example: "Pump-01" starts with "Pump" but not with "pump". An empty prefix matches
			// every left string.
			return	left.StartsWith(right, StringComparison.Ordinal);
		}


		protected override	bool	EndsWith(string left, string right)
		{
			ThrowIf.Argument.IsNull(right, nameof(right));

			ThrowIf.Argument.IsNull(left, nameof(left));


			// Suffix matching follows the same ordinal rules: "Pump-01" ends with "01", and an
			// empty suffix always matches.
			return	left.EndsWith(right, StringComparison.Ordinal);
		}


		public override	ConstantList<ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable | ComparisonOperatorsGroup.ExactPlaceContainable);
	}
}
