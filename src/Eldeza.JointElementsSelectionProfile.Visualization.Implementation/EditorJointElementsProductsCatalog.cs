/*
 * Gives the editor a catalog of joint element products derived from a
 * JointElementsProductsCatalog. CreateFrom precomputes two lookups: per-type suggestion lists
 * sorted in natural, case-insensitive order by product name, and a product-id map to type, name
 * and series. The instance also holds type display names and products that are unavailable,
 * answering lookups against each. The constructor turns GetSeries into the ProductSeriesProvider
 * delegate that the items factory hands to rule items, so they can resolve a series without
 * holding the catalog itself.
 */
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.Editors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation
{
    internal sealed partial class EditorJointElementsProductsCatalog
    {
        /// <summary>
        /// Holds the suggestions for each element type, already sorted for display.
        /// </summary>
        private readonly ConstantDictionary<SelectionProfileJointElementType, ConstantList<JointElementProductSuggestion>> _availableProductsByEquipmentType;
        /// <summary>
        /// Holds one entry per product id gathered across all element types.
        /// </summary>
        private readonly ConstantDictionary<ProductId, EditorJointElementProductInfo> _availableProductInfoById;
        private readonly JointElementTypeNames _typeNames;
        private readonly UnavailableJointElementProducts _unavailableProducts;

        public EditorJointElementsProductsCatalog(
            ConstantDictionary<SelectionProfileJointElementType, ConstantList<JointElementProductSuggestion>> availableProductsByEquipmentType,
            ConstantDictionary<ProductId, EditorJointElementProductInfo> availableProductInfoById,
            JointElementTypeNames typeNames,
            UnavailableJointElementProducts unavailableProducts)
        {
            // These dictionaries are structs, so an uninitialized default value is rejected
            // through IsValid instead of a null check.
            Guard.ThrowIf.Argument.IsStructNotInitialized(availableProductsByEquipmentType.IsValid,nameof(availableProductsByEquipmentType));
            Guard.ThrowIf.Argument.IsStructNotInitialized(availableProductInfoById.IsValid, nameof(availableProductInfoById));
            Guard.ThrowIf.Argument.IsNull(typeNames, nameof(typeNames));
            Guard.ThrowIf.Argument.IsNull(unavailableProducts, nameof(unavailableProducts));

            _availableProductsByEquipmentType = availableProductsByEquipmentType;
            _availableProductInfoById = availableProductInfoById;
            _typeNames = typeNames;
            _unavailableProducts = unavailableProducts;
            // The delegate is created once here, so every read of ProductSeriesProvider returns
            // the same instance bound to this catalog.
            ProductSeriesProvider = GetSeries;
        }

        public Func<ProductId, string> ProductSeriesProvider { get; }

        /// <summary>
        /// Both lookups are built from the same catalog, so every product listed under a type
        /// appears in both the suggestions and the id map.
        /// </summary>
        public static EditorJointElementsProductsCatalog CreateFrom(JointElementsProductsCatalog productsCatalog, JointElementTypeNames typeNames, UnavailableJointElementProducts unavailableProducts)
        {
            Guard.ThrowIf.Argument.IsNull(productsCatalog, nameof(productsCatalog));
            Guard.ThrowIf.Argument.IsNull(typeNames, nameof(typeNames));
            Guard.ThrowIf.Argument.IsNull(unavailableProducts, nameof(unavailableProducts));

            var availableProductsByEquipmentType = BuildAvailableProductsByEquipmentType(productsCatalog);
            var availableProductInfoById = BuildAvailableProductInfoById(productsCatalog);

            return new EditorJointElementsProductsCatalog(availableProductsByEquipmentType, availableProductInfoById, typeNames, unavailableProducts);
        }

        /// <summary>
        /// Only the unavailable-products set is consulted here; a product that is merely available
        /// returns false.
        /// </summary>
        public bool TryGetUnavailableProduct(ProductId productId, out UnavailableJointElementProduct unavailableProduct)
        {
            return _unavailableProducts.ProductsById.TryGetValue(productId, out unavailableProduct);
        }

        public string GetJointElementTypeName(SelectionProfileJointElementType equipmentType)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(equipmentType.IsValid, nameof(equipmentType));
            return _typeNames.GetTypeName(equipmentType);
        }

        private static ConstantDictionary<SelectionProfileJointElementType, ConstantList<JointElementProductSuggestion>> BuildAvailableProductsByEquipmentType(JointElementsProductsCatalog productsCatalog)
        {
            // Natural ordering compares digit runs by number, so "b2" sorts before "B10"
            // regardless of case, whereas plain ordinal order would put "B10" first.
            var comparer = new NaturalSort.Extension.NaturalSortComparer(StringComparison.OrdinalIgnoreCase);
            var productsByEquipmentType = productsCatalog.ProductsByEquipmentType
                                                    .ToConstantDictionary(
                                                        pair=> pair.Key,
                                                        pair=> pair.Value.AsReadOnly()
                                                                .OrderBy(productInfo=> productInfo.ProductName, comparer)
                                                                .Select(info=> new JointElementProductSuggestion(info.ProductId, info.ProductName))
                                                                .ToConstantList()
                                                     );
            return productsByEquipmentType;
        }

        private static ConstantDictionary<ProductId, EditorJointElementProductInfo> BuildAvailableProductInfoById(JointElementsProductsCatalog productsCatalog)
        {
            var builder = ConstantDictionary.CreateBuilder<ProductId, EditorJointElementProductInfo>();
            // Each product records the element type it was listed under.
            foreach (var (equipmentType, products) in productsCatalog.ProductsByEquipmentType)
            {
                foreach (var product in products)
                {
                    builder.Add(product.ProductId, new EditorJointElementProductInfo(equipmentType, product.ProductName, product.Series));
                }
            }
            return builder.MoveToConstant();
        }
    }
}
