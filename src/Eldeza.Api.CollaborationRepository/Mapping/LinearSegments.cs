/*
 * Three predicates over repository products and instances, each null-checking its argument and
 * delegating to the repository's repeater and predefined family queries.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal static class LinearSegments
{
    public static bool CanBeSegment(IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));

        // Both conditions must hold; either one alone rules the product out.
        return !product.IsRepeater() && !product.ContainsPredefinedFamilies<IGraphic>();
    }

    public static bool IsInstanceOf(IReadOnlyProductInstance instance, IReadOnlyProduct segment)
    {
        Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));
        Guard.ThrowIf.Argument.IsNull(segment, nameof(segment));

        return instance.Product.IsRepeaterOf(segment);
    }

    public static bool IsConnectionPoint(IReadOnlyProductInstance instance)
    {
        Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));

        return instance.ContainsPredefinedFamilies<ISpaceConnectionPoint>();
    }
}
