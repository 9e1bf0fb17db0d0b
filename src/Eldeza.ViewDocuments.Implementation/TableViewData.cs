/*
 * Empty data class for TableView; its parameterless constructor adds nothing to ProductViewData.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects.Implementation.Views;

namespace Eldeza.ViewDocuments.Implementation
{
    public sealed class TableViewData : ProductViewData
    {
        public TableViewData()
        {

        }
    }
}
