/*
 * Order-independent set hash: element hashes are sorted before folding, so sets with equal
 * elements hash alike whatever their enumeration order; an empty set gives 0.
 */
using Prisarix.Collections.WriteProtected.Constant.Set;
using System;
using System.Linq;
using static Prisarix.Common.Guard.ThrowIf;

namespace Eldeza.ModelsRepository.DataProvider
{
	public static class ConstantSetUtils
	{
		public static int GetHashCode<T>(ConstantSet<T> collection)
		{
			Argument.IsStructNotInitialized(collection.IsValid, nameof(collection));

			if (collection.IsEmpty)
			{
				return 0;
			}

			// Sorting makes the result independent of the set's internal ordering.
			var elementHashes = collection
				.AsReadOnly()
				.Select(element => element.GetHashCode())
				.OrderBy(value => value);

			int hash = 0;

			foreach (var elementHash in elementHashes)
			{
				hash = HashCode.Combine(hash, elementHash);
			}

			return hash;
		}
	}
}
