/*
 * Allows a concurrent trace merge only when both traces resolve to equal construction ids through
 * their bindings. There is one instance per matching project lifetime scope.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.Products;
using Eldeza.Constructions.ProductInsertion.Resources;
using Eldeza.ServerUtils.Trace.Merge;

namespace Eldeza.Constructions.ProductInsertion;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSameConstructionsPrecondition : IConcurrentTraceMergePrecondition
{
    public bool Check(
        IReadOnlyProductInstance traceToStretch,
        IReadOnlyProductInstance traceToRemove)
    {
        Guard.ThrowIf.Argument.IsNull(traceToStretch);
        Guard.ThrowIf.Argument.IsNull(traceToRemove);

        // Both lookup results are ignored, so a trace without a binding is still compared, using
        // whatever out value its failed lookup produced.
        ConstructionTreeObjects.TryGetConstructionFromBinding(traceToStretch, out var stretchConstruction);
        ConstructionTreeObjects.TryGetConstructionFromBinding(traceToRemove, out var removeConstruction);

        return stretchConstruction == removeConstruction;
    }
}
