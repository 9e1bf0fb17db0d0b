/*
 * Compares lists of T by their contents, in order, so two distinct lists holding equal items count
 * as equal and get the same hash.
 */
namespace Eldeza.ProjectExplorer.UserData
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public sealed class ListEqualityComparer<T> : IEqualityComparer<List<T>>
	{
		public bool Equals(List<T> left, List<T> right)
		{
			// Two null lists are equal here.
			if (ReferenceEquals(left, right))
			{
				return true;
			}

			if (left == null)
			{
				return false;
			}

			if (right == null)
			{
				return false;
			}

			return left.SequenceEqual(right);
		}

		public int GetHashCode(List<T> obj)
		{
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));

            unchecked
            {
                var hash = 17;
                foreach (var item in obj)
                {
                    // Multiplying by 31 before adding makes order count, so lists with the same
                    // items in a different order usually hash differently; unchecked lets the sum
                    // wrap instead of throwing.
                    hash = (hash * 31) + EqualityComparer<T>.Default.GetHashCode(item);
                }

                return hash;
            }
		}
	}
}
