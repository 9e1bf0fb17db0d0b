/*
 * Filters a sequence of families down to the predefined ones whose description interface type is
 * assignable to TFamily, and maps each match through a caller-supplied creator; the read-only and
 * read-write variants follow the same steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

using Guard;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families;

internal static class FamilyExtensions
{
	internal static IEnumerable<TResult> GetReadOnlyPredefinedFamilies<TFamily, TResult>(
		this IEnumerable<IReadOnlyFamily> families,
		Func<IReadOnlyPredefinedFamily, TResult> creator)
	{
		ThrowIf.Argument.IsNull(families, nameof(families));
		ThrowIf.Argument.IsNull(creator, nameof(creator));

		var facadeType = typeof(TFamily);

		// The arguments are checked at call time, but the query is lazy: filtering and creator
		// calls happen only when the result is enumerated, and again on each enumeration.
		return families
			.OfType<IReadOnlyPredefinedFamily>()
			.Where(x => facadeType.IsAssignableFrom(x.PredefinedFamilyDescription.IfaceType))
			.Select(creator);
	}

	internal static IEnumerable<TResult> GetPredefinedFamilies<TFamily, TResult>(
		this IEnumerable<IFamily> families,
		Func<IPredefinedFamily, TResult> creator)
	{
		ThrowIf.Argument.IsNull(families, nameof(families));
		ThrowIf.Argument.IsNull(creator, nameof(creator));

		var facadeType = typeof(TFamily);

		return families
			.OfType<IPredefinedFamily>()
			.Where(x => facadeType.IsAssignableFrom(x.PredefinedFamilyDescription.IfaceType))
			.Select(creator);
	}
}
