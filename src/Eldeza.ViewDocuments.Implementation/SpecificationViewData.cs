/*
 * Empty data class for SpecificationView; adds nothing to ProductViewData.
 */
using Eldeza.ModelsRepository.Objects.Implementation.Views;

namespace Eldeza.ViewDocuments.Implementation
{
    public sealed class SpecificationViewData : ProductViewData
    {
        public SpecificationViewData()
        {

        }
    }
}
