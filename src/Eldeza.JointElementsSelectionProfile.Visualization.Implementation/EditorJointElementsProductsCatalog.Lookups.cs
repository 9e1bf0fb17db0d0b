using System.Diagnostics.CodeAnalysis;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.Editors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation
{
    internal sealed partial class EditorJointElementsProductsCatalog
    {
        /// <summary>
        /// The suggestions of one element type; a type the catalog does not list has none.
        /// </summary>
        public ConstantList<JointElementProductSuggestion> GetAvailableProducts(SelectionProfileJointElementType equipmentType)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(equipmentType.IsValid, nameof(equipmentType));
            return _availableProductsByEquipmentType.TryGetValue(equipmentType, out var products)
                ? products
                : ConstantList<JointElementProductSuggestion>.Empty;
        }

        public bool IsAvailableJointElement(ProductId productId) => _availableProductInfoById.ContainsKey(productId);

        public bool TryGetAvailableProductInfo(ProductId productId, out EditorJointElementProductInfo productInfo)
            => _availableProductInfoById.TryGetValue(productId, out productInfo);

        /// <summary>
        /// The series of an available product, or null for a product without one or not available.
        /// </summary>
        private string? GetSeries(ProductId productId)
            => _availableProductInfoById.TryGetValue(productId, out var productInfo) ? productInfo.Series : null;
    }
}
