using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.Commands
{
    /// <summary>
    /// Identifies a construction that may be selected when new construction context is created.
    /// </summary>
    public sealed class ConstructionCandidate : IConstructionMappingCandidate
    {
        /// <summary>
        /// Identifier, product, path and placement are required; only the mapped-instance flag has
        /// no check.
        /// </summary>
        public ConstructionCandidate(ProductInstanceId constructionId, ProductId constructionProduct, ConstructionPath path, TransformationMatrix placement, bool hasMappedInstanceOfSameProduct)
        {
            // Candidate construction and product must both be initialized.
            Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid, nameof(constructionId));
            Guard.ThrowIf.Argument.IsStructNotInitialized(!constructionProduct.IsEmpty(), nameof(constructionProduct));
            // Path and placement must be non-null.
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));
            ConstructionId = constructionId;
            ConstructionProduct = constructionProduct;
            Path = path;
            Placement = placement;
            // True when the destination already maps another instance of the same construction
            // product.
            HasMappedInstanceOfSameProduct = hasMappedInstanceOfSameProduct;
        }

        /// <summary>
        /// Gets the candidate construction instance.
        /// </summary>
        public ProductInstanceId ConstructionId { get; }

        /// <summary>
        /// Gets the candidate construction product.
        /// </summary>
        public ProductId ConstructionProduct { get; }

        /// <summary>
        /// Gets the candidate construction path.
        /// </summary>
        public ConstructionPath Path { get; }

        /// <summary>
        /// Gets the candidate construction placement.
        /// </summary>
        public TransformationMatrix Placement { get; }

        /// <summary>
        /// Gets whether the destination product already maps another instance of the same construction product.
        /// </summary>
        public bool HasMappedInstanceOfSameProduct { get; }
    }
}
