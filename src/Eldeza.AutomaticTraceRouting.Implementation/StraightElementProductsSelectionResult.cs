/*
 * Pairs the straight element product ids chosen in a selection, where each entry may be null, with
 * the directions of the available elements; both lists are checked as valid before they are
 * stored. Being a ref struct, it can only live on the stack, so it cannot be boxed, stored in a
 * class field or kept across an await.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using ProductId = Eldeza.ModelsRepository.DataProvider.ProductId;

namespace Eldeza.AutomaticTraceRouting.Implementation;

internal readonly ref struct StraightElementProductsSelectionResult
{
    public StraightElementProductsSelectionResult(ReadOnlyList<ProductId?> straightElementProductIds,
        ConstantList<Vector3> directionsForAvailableElements)
    {
        Argument.IsStructNotInitialized(straightElementProductIds.IsValid, nameof(straightElementProductIds));
        Argument.IsStructNotInitialized(directionsForAvailableElements.IsValid, nameof(directionsForAvailableElements));

        StraightElementProductIds = straightElementProductIds;
        DirectionsForAvailableElements = directionsForAvailableElements;
    }

    public ReadOnlyList<ProductId?> StraightElementProductIds { get; }

    public ConstantList<Vector3> DirectionsForAvailableElements { get; }
}
