using System;

namespace Prisarix.Scaffolding
{
    /// <summary>
    /// Helpers for Equals/GetHashCode implementations.
    /// </summary>
    public static class EqualityRoutine
    {
        /// <summary>
        /// Combines two hash codes into one; the order of the arguments matters.
        /// </summary>
        public static int HashCombine(int first, int second) => HashCode.Combine(first, second);
    }
}
