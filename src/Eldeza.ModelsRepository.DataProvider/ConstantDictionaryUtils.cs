/*
 * Content-based hashing and equality for ConstantDictionary. The hash ignores enumeration order:
 * per-pair hashes are sorted before being folded together, so dictionaries with the same pairs
 * hash alike. Equality compares counts, then looks up every key of one in the other with a
 * configurable value comparer. HashCode seeds differ per process, so these hashes must not be
 * persisted.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System;
using System.Collections.Generic;
using System.Linq;
using static Prisarix.Common.Guard.ThrowIf;

namespace Eldeza.ModelsRepository.DataProvider
{
	public static class ConstantDictionaryUtils
	{
		public static int GetContentHashCode<TKey, TValue>(
			this ConstantDictionary<TKey, TValue> dictionary)
		{
			Argument.IsStructNotInitialized(dictionary.IsValid, nameof(dictionary));

			// An empty dictionary hashes to 0, as do empty lists and sets in the sibling helpers.
			if (dictionary.IsEmpty)
			{
				return 0;
			}

			int hash = 0;

			foreach (var elementHash in dictionary
				.AsReadOnly()
				.Select(pair => HashCode.Combine(pair.Key, pair.Value))
				.OrderBy(hash => hash))
			{
				hash = HashCode.Combine(hash, elementHash);
			}

			return hash;
		}

		public static bool ContentEqual<TKey, TValue>(
			this ConstantDictionary<TKey, TValue> target,
			ConstantDictionary<TKey, TValue> other,
			IEqualityComparer<TValue>? valueComparer = null)
		{
			Argument.IsStructNotInitialized(target.IsValid, nameof(target));
			Argument.IsStructNotInitialized(other.IsValid, nameof(other));

			// With equal counts and unique keys, finding every target key in other proves the key
			// sets match.
			if (target.Count != other.Count)
			{
				return false;
			}

			// Without a comparer, values use their default equality.
			valueComparer ??= EqualityComparer<TValue>.Default;

			foreach (var element in target)
			{
				if (!other.TryGetValue(element.Key, out var otherValue))
				{
					return false;
				}

				if (!valueComparer.Equals(element.Value, otherValue))
				{
					return false;
				}
			}

			return true;
		}
	}
}
