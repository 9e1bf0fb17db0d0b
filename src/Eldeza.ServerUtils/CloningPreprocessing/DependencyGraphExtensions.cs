using Eldeza.ModelsRepository.Objects;
using Eldeza.ServerUtils.Cloning;
using Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.CloningPreprocessing;

/// <summary>
/// Contains extension methods that provide helper logic needed to build the clone dependency graph.
/// </summary>
internal static class DependencyGraphExtensions
{
    /// <summary>
    /// Attempts to add a new <see cref="CloneableObjectContext"/> to <paramref name="dependencyGraph" />;
    /// returns the existing one if already present.
    /// </summary>
    /// <param name="dependencyGraph">Dependency graph dictionary.</param>
    /// <param name="cloneSource">Clone source object.</param>
    /// <param name="context">Cloneable object context.</param>
    /// <returns>
    /// <c>true</c> if a new context was created;
    /// <c>false</c> if an existing context was reused.
    /// </returns>
    public static bool TryAddCloneableObjectContext(this ConstantDictionary<IReadOnlyRepositoryObject, CloneableObjectContext>.Builder dependencyGraph,
        CloneSourceWithTransformation cloneSource, out CloneableObjectContext context)
    {
        ThrowIf.Argument.IsNull(cloneSource);

        // The graph is keyed by repository object, so two sources naming the same object share one
        // context. The transformation seen first is the one stored.
        if (!dependencyGraph.TryGetValue(cloneSource.RepositoryObject, out var newContext))
        {
            newContext = new CloneableObjectContext(cloneSource.RepositoryObject, cloneSource.TransformBy);
            dependencyGraph[cloneSource.RepositoryObject] = newContext;
            context = newContext;
            return true;
        }

        // On reuse, the later transformation is passed to ValidateTransformation on the existing
        // context instead of replacing the stored one.
        newContext.ValidateTransformation(cloneSource.TransformBy);

        context = newContext;
        return false;
    }
}
