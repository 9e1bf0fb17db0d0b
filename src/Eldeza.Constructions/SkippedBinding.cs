using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions
{
    /// <summary>
    /// Records a construction binding that the replacement algorithm cannot migrate safely.
    /// </summary>
    public readonly struct SkippedBinding
    {
        /// <summary>
        /// Creates a skipped-binding record.
        /// </summary>
        /// <param name="instance">Product instance with the binding.</param>
        /// <param name="reason">Domain-neutral reason why the node is unsupported.</param>
        internal SkippedBinding(IReadOnlyProductInstance instance, string reason)
        {
            // Both arguments are required, and an empty reason string is still accepted.
            Guard.ThrowIf.Argument.IsNull(instance);
            Guard.ThrowIf.Argument.IsNull(reason);

            Instance = instance;
            Reason = reason;
        }
        /// <summary>
        /// Gets the product instance.
        /// </summary>
        public IReadOnlyProductInstance Instance { get;}
        /// <summary>
        /// Gets the reason that the node was skipped.
        /// </summary>
        public string Reason { get; }
    }
}
