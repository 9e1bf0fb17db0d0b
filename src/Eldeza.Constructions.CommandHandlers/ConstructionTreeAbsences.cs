using Eldeza.ModelsRepository.Products;
using static Guard.ThrowIf;
using Eldeza.Constructions.Commands;

namespace Eldeza.Constructions.CommandHandlers
{
    /// <summary>
    /// Determines why a product has no construction tree.
    /// </summary>
    internal static class ConstructionTreeAbsences
    {
        /// <summary>
        /// Determines why a product has no construction tree.
        /// </summary>
        /// <param name="hostProduct">A product a construction tree is absent in.</param>
        /// <returns>
        /// A value indicating if the product has no root construction at all,
        /// or several root constructions, so its host root element is not determined.
        /// </returns>
        internal static ConstructionTreeAbsence DetermineTreeAbsence(this IReadOnlyProduct hostProduct)
        {
            // The host must not be null and must not itself be a construction; a construction
            // reaching here breaks the invariant.
            Argument.IsNull(hostProduct, nameof(hostProduct));
            Invariant.Failed(!ConstructionProducts.IsConstruction(hostProduct), "A construction has no root construction, so its tree cannot be absent");

            // Several roots leave the host root undetermined; otherwise there is no root at all.
            return hostProduct.HasSeveralRootConstructions()
                    ? ConstructionTreeAbsence.SeveralRootConstructions
                    : ConstructionTreeAbsence.NoRootConstruction;
        }
    }
}
