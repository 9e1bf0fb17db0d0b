using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Constructions
{
    /// <summary>
    /// Construction, which is an object in a particular product.
    /// </summary>
    internal readonly struct ConstructionInProduct
    {
        /// <summary>
        /// Null when the value stands for a whole construction product rather than an insertion in
        /// a tree.
        /// </summary>
        private readonly IReadOnlyProductInstance? _construction;

        /// <summary>
        /// Initializes a new instance of ConstructionInProduct
        /// </summary>
        /// <param name="construction">Construction</param>
        /// <param name="placement">Construction's placement</param>
        /// <param name="path">Path to the construction in the product</param>
        /// <exception cref="ArgumentNullException">Throws when one fo the parameters is null</exception>
        internal ConstructionInProduct(IReadOnlyProductInstance construction, TransformationMatrix placement,
            ConstructionPath path)
        {
            Guard.ThrowIf.Argument.IsNull(construction);
            Guard.ThrowIf.Argument.IsNull(placement);
            Guard.ThrowIf.Argument.IsNull(path);

            _construction = construction;
            Product = construction.Product;
            Placement = placement;
            Path = path;
        }

        /// <summary>
        /// Used for a bare construction product: there is no insertion, so the placement is the
        /// identity.
        /// </summary>
        private ConstructionInProduct(IReadOnlyProduct constructionProduct, ConstructionPath path)
        {
            _construction = null;
            Product = constructionProduct;
            Placement = TransformationMatrix.Identity;
            Path = path;
        }

        /// <summary>
        /// Construction's product
        /// </summary>
        internal IReadOnlyProduct Product { get; }

        /// <summary>
        /// Construction's placement in the product
        /// </summary>
        internal TransformationMatrix Placement { get; }

        /// <summary>
        /// Path to the construction in the product
        /// </summary>
        internal ConstructionPath Path { get; }

        /// <summary>
        /// Creates an instance of the structure based on construction
        /// </summary>
        /// <param name="constructionProduct">Construction's product</param>
        internal static ConstructionInProduct OfConstructionProduct(IReadOnlyProduct constructionProduct)
        {
            Guard.ThrowIf.Argument.IsNull(constructionProduct);

            // The product name becomes the single element of a root path.
            string dictionaryId = constructionProduct.GetProductName();
            ConstructionPath path = ConstructionPath.CreateRoot(dictionaryId);

            return new ConstructionInProduct(constructionProduct, path);
        }

        internal bool TryGetConstruction([NotNullWhen(true)] out IReadOnlyProductInstance? construction)
        {
            construction = _construction;
            return construction is not null;
        }

        /// <summary>
        /// Only valid for values made from an insertion. For a bare construction product the
        /// invariant check fails.
        /// </summary>
        internal ConstructionInTree ToConstructionInTree()
        {
            Guard.ThrowIf.Invariant.Failed(_construction is not null,
                "Only an insertion of a construction has an id in the tree of a product");

            return new ConstructionInTree(_construction.Id, Product.Id, Placement, Path);
        }
    }
}
