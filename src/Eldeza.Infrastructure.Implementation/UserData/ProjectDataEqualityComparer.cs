/*
 * Treats two lists of key/value pairs as equal when they are the same instance (two nulls
 * included), or when both are non-null with the same count and equal keys and values at each
 * index. Order matters, so [(a,1),(b,2)] and [(b,2),(a,1)] differ. SetProjectData passes this
 * comparer to the user data store, which skips the write when the stored list compares equal.
 */
using Prisarix.Common.Guard;

namespace Eldeza.Infrastructure.Implementation.UserData
{
    /// <inheritdoc/>
    public sealed class ProjectDataEqualityComparer<T> : IEqualityComparer<List<KeyValuePair<string, T>>>
    {
        /// <inheritdoc/>
        public bool Equals(List<KeyValuePair<string, T>>? left, List<KeyValuePair<string, T>>? right)
        {
            if (left == right)
                return true;

            if (left == null)
                return false;

            if (right == null)
                return false;

            if (left.Count != right.Count)
                return false;

            for (var i = 0; i < left.Count; i++)
            {
                var (leftKey, leftValue) = left[i];
                var (rightKey, rightValue) = right[i];

                if (!object.Equals(leftKey, rightKey))
                    return false;

                // object.Equals returns true for two nulls and otherwise calls the value's own
                // Equals.
                if (!object.Equals(leftValue, rightValue))
                    return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public int GetHashCode(List<KeyValuePair<string, T>> obj)
        {
            Guard.ThrowIf.Argument.IsNull(obj);

            return obj.GetHashCode();
        }
    }
}
