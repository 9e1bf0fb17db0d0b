/*
 * Takes an expression and dependencies of any equatable type, and returns a string plus the
 * cleaned dependencies.
 */
using System;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEvaluator
{
    public interface IConcurrentDependencyRemover
    {
        string CleanupDependencies<TItem>(string expression, ConstantList<TItem> dependencies, out ConstantList<TItem> cleanedDependencies)
            where TItem : IEquatable<TItem>;
    }
}
