/*
 * Immutable request to add a DWG view to a product, built from a product id and required creation
 * data. Its result, DwgProductViewData, pairs the new view's id with a DWG file name.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class AddDwgViewToProductCommand : IRepositoryCommand<DwgProductViewData>
    {
        public AddDwgViewToProductCommand(ModelId productId, ProductDwgViewCreationData creationData)
        {
            // Only creationData is guarded; the product id is stored as passed.
            Guard.ThrowIf.Argument.IsNull(creationData, nameof(creationData));

            ProductId = productId;
            CreationData = creationData;
        }

        public ModelId ProductId
        {
            get;
        }

        public ProductDwgViewCreationData CreationData
        {
            get;
        }

        public string Name => Strings.AddDwgViewToProductCommand;
    }
}
