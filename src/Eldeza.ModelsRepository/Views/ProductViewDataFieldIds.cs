/*
 * Exposes the product families field id under the views namespace as the same value.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Views;

public static class ProductViewDataFieldIds
{
  public static readonly DataReferenceCollectionFieldId Families = ProductDataFieldIds.Families;
}
