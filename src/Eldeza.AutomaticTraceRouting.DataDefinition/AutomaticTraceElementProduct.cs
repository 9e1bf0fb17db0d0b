using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.AutomaticTraceRouting.DataDefinition;

/// <summary>
/// The product a route element is laid with: the straight element's trace product or the joint element's product.
/// </summary>
public static class AutomaticTraceElementProduct
{
    extension(AutomaticTraceElement element)
    {
        /// <summary>
        /// The id of the element's product.
        /// </summary>
        public ProductId ProductId => element.TryGetStraightElement(out var straightElement)
            ? straightElement.ProductId
            : element.TryGetJointElement(out var jointElement) ? jointElement.JointElement.ProductId : ProductId.Empty;
    }
}
