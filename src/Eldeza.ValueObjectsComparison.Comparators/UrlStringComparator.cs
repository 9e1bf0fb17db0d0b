/*
 * Evaluates conditions on UrlString values. Equality uses UrlString's own Equals, while the
 * containment, prefix and suffix checks read each operand's Url text and compare it ordinally and
 * case-sensitively.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ValueObjectsComparison.Comparators

{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class UrlStringComparator : ValueObjectComparatorBase<UrlString>
	{
		protected override	bool	EqualsTo(UrlString left, UrlString right)
		{
			// Null operands throw before any Url text is read.
			ThrowIf.Argument.IsNull(right, nameof(right));

			ThrowIf.Argument.IsNull(left, nameof(left));


			// This is the only check here that does not read Url directly.
			return	left.Equals(right);
		}


		protected override	bool	Contains(UrlString left, UrlString right)
		{
			ThrowIf.Argument.IsNull(right, nameof(right));

			ThrowIf.Argument.IsNull(left, nameof(left));


			// Matching works on the raw text, so case matters. An empty right Url is contained in
			// any left Url, which makes NotContains false for it.
			return	left.Url.Contains(right.Url, StringComparison.Ordinal);
		}


		protected override	bool	StartsWith(UrlString left, UrlString right)
		{
			ThrowIf.Argument.IsNull(right, nameof(right));

			ThrowIf.Argument.IsNull(left, nameof(left));


			// Example: a left Url beginning with "/docs/" starts with "/docs" but not with
			// "/Docs".
			return	left.Url.StartsWith(right.Url, StringComparison.Ordinal);
		}


		protected override	bool	EndsWith(UrlString left, UrlString right)
		{
			ThrowIf.Argument.IsNull(right, nameof(right));

			ThrowIf.Argument.IsNull(left, nameof(left));


			// Example: a left Url ending in ".pdf" satisfies EndsWith ".pdf" but not ".PDF".
			return	left.Url.EndsWith(right.Url, StringComparison.Ordinal);
		}


		public override	ConstantList<ComparisonOperator>	SupportedOperators	{	get;	}	= SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable | ComparisonOperatorsGroup.Containable | ComparisonOperatorsGroup.ExactPlaceContainable);
	}
}
