/*
 * Allows a merge only when both traces have the same current system selection, compared by
 * SystemId.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.Trace.Merge {
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSameSystemsPrecondition : IConcurrentTraceMergePrecondition
    {
        public bool Check(IReadOnlyProductInstance traceToStretch, IReadOnlyProductInstance traceToRemove) {
            Guard.ThrowIf.Argument.IsNull(traceToStretch, nameof(traceToStretch));
            Guard.ThrowIf.Argument.IsNull(traceToRemove, nameof(traceToRemove));
            // Reads ICurrentSystemSelection from each trace through
            // GetTransientFamilyEvenIfNotAttached and compares only SystemId with Equals; every
            // other property of the selection is ignored.
            return traceToStretch.GetTransientFamilyEvenIfNotAttached<ICurrentSystemSelection>().Facade().SystemId.Equals(traceToRemove.GetTransientFamilyEvenIfNotAttached<ICurrentSystemSelection>().Facade().SystemId);
        }
    }
}
