/*
 * Immutable result of a successful match. It holds the map from exchange products to repository
 * products, plus two instance matches: one for content and one for project-assigned instances. The
 * constructor rejects an uninitialized products map and null instance matches, so every
 * constructed object carries all three parts.
 */
using Eldeza.Api.Model;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.Api.CollaborationRepository.Matching
{
    internal sealed class ExchangeModelMatch
    {
        public ExchangeModelMatch(
            ConstantDictionary<IReadOnlyExchangeProduct, IReadOnlyProduct> products,
            ProductInstancesMatch content,
            ProductInstancesMatch projectAssignedInstances)
        {
            // The products map is checked through its IsValid flag rather than for null, because a
            // default struct value would otherwise slip through.
            ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));
            ThrowIf.Argument.IsNull(content, nameof(content));
            ThrowIf.Argument.IsNull(projectAssignedInstances, nameof(projectAssignedInstances));
            Products = products;
            Content = content;
            ProjectAssignedInstances = projectAssignedInstances;
        }

        public ConstantDictionary<IReadOnlyExchangeProduct, IReadOnlyProduct> Products { get; }

        public ProductInstancesMatch Content { get; }

        public ProductInstancesMatch ProjectAssignedInstances { get; }
    }
}
