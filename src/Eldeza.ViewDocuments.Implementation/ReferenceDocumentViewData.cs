/*
 * Empty data class for ReferenceDocumentView, adding no fields to ProductViewData.
 */
using Eldeza.ModelsRepository.Objects.Implementation.Views;

namespace Eldeza.ViewDocuments.Implementation
{
    public sealed class ReferenceDocumentViewData : ProductViewData
    {
        public ReferenceDocumentViewData()
        {

        }
    }
}
