/*
 * Walks a construction subtree with a struct visitor and returns the IDs of every visited instance
 * whose product ID equals the requested one. SelectByProduct creates the collector, hands it to
 * ConstructionNavigation.TraverseConstructionSubtree, then takes its list. The root and each child
 * go through the same Collect check, so the result order follows the traversal's visit order.
 */
using System;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions
{
    /// <summary>
    /// Selects construction nodes from traversal results.
    /// </summary>
    internal static class TreeConstructions
    {
        /// <summary>
        /// Returns IDs of constructions in the subtree, including its root, whose product matches <paramref name="constructionProduct"/>.
        /// </summary>
        /// <param name="subtreeRoot">Construction subtree root.</param>
        /// <param name="constructionProduct">Product ID to match.</param>
        /// <returns>Instance IDs in registration order.</returns>
        internal static ConstantList<ProductInstanceId> SelectByProduct(
            IReadOnlyProductInstance subtreeRoot,
            ProductId constructionProduct)
        {
            Guard.ThrowIf.Argument.IsNull(subtreeRoot);
            // An empty product ID is rejected as uninitialized rather than matching nothing.
            Guard.ThrowIf.Argument.IsStructNotInitialized(!constructionProduct.IsEmpty(), nameof(constructionProduct));

            var collector = new Collector(constructionProduct);
            // The collector is passed by ref so the visits act on this local struct, whose builder
            // MoveToConstant then reads.
            ConstructionNavigation.TraverseConstructionSubtree(subtreeRoot, ref collector);
            return collector.MoveToConstant();
        }

        private struct Collector : IConstructionSubtreeVisitor
        {
            private readonly ProductId _constructionProduct;
            private ConstantList<ProductInstanceId>.Builder _idsBuilder;

            internal Collector(ProductId constructionProduct)
            {
                _constructionProduct = constructionProduct;
                _idsBuilder = ConstantList.CreateBuilder<ProductInstanceId>(0);
            }

            public void VisitRoot(IReadOnlyProductInstance construction)
            {
                Guard.ThrowIf.Argument.IsNull(construction);
                Collect(construction);
            }
            /// <summary>
            /// The parent number is ignored because only a flat list of matches is kept, not the
            /// tree shape.
            /// </summary>
            public void VisitChild(IReadOnlyProductInstance construction, int parentNumber)
            {
                Guard.ThrowIf.Argument.IsNull(construction);
                Collect(construction);
            }
            internal ConstantList<ProductInstanceId> MoveToConstant()
            {
                return _idsBuilder.MoveToConstant();
            }

            private void Collect(IReadOnlyProductInstance construction)
            {
                // Instances with any other product, the root included, add nothing, so a subtree
                // with no match yields an empty list.
                if (construction.Product.Id.Equals(_constructionProduct))
                {
                    _idsBuilder.Add(construction.Id);
                }
            }
        }
    }
}
