/*
 * Adds nothing to ProductViewData; it is the required base for ProductDwgView's data type.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects.Implementation.Views;

namespace Eldeza.ViewDocuments.Implementation
{
    public class ProductDwgViewData : ProductViewData
    {
        public ProductDwgViewData()
        {

        }
    }
}
