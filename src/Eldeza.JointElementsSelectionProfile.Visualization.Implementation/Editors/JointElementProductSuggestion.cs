/*
 * Pairs a product id with the display name shown for it in product drop-downs. The name may be
 * empty but not null. Equals is not overridden, so two suggestions are equal only if they are the
 * same instance.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.Editors;

internal sealed class JointElementProductSuggestion
{
    public JointElementProductSuggestion(ProductId productId, string productName)
    {
        ThrowIf.Argument.IsNull(productName);

        ProductId = productId;
        ProductName = productName;
    }

    public ProductId ProductId { get; }

    public string ProductName { get; }
}
