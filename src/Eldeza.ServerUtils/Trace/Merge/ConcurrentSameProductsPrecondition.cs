/*
 * Allows a merge only when both traces are instances of the same product, judged by ProductId.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.Trace.Merge {
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSameProductsPrecondition : IConcurrentTraceMergePrecondition
    {
        public bool Check(IReadOnlyProductInstance traceToStretch, IReadOnlyProductInstance traceToRemove) {
            // A null trace throws here, before its Product is read.
            Guard.ThrowIf.Argument.IsNull(traceToStretch, nameof(traceToStretch));
            Guard.ThrowIf.Argument.IsNull(traceToRemove, nameof(traceToRemove));
            return traceToStretch.Product.ProductId == traceToRemove.Product.ProductId;
        }
    }
}
