/*
 * Order-sensitive list hash: each element is folded into HashCode.Combine in list order, so [a, b]
 * and [b, a] usually differ; an empty list gives 0.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using static Prisarix.Common.Guard.ThrowIf;

namespace Eldeza.ModelsRepository.DataProvider
{
	public static class ConstantListUtils
	{
		public static int GetHashCode<T>(ConstantList<T> collection)
		{
			Argument.IsStructNotInitialized(collection.IsValid, nameof(collection));

			if (collection.IsEmpty)
			{
				return 0;
			}

			int hash = 0;

			foreach (var element in collection)
			{
				hash = HashCode.Combine(hash, element);
			}

			return hash;
		}
	}
}
