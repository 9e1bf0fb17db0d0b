/*
 * Empty data class whose public parameterless constructor satisfies ProductDwgView's new()
 * constraint.
 */
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ViewDocuments.Implementation
{
    public sealed class ProductSpaceDwgViewData : ProductDwgViewData
    {
        public ProductSpaceDwgViewData()
        {
            
        }
    }
}
