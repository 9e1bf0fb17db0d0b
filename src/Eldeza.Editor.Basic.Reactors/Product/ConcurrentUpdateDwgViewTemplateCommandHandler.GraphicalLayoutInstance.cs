using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Reactors.Product;

internal sealed partial class ConcurrentUpdateDwgViewTemplateCommandHandler
{
    private readonly ref partial struct DwgViewTemplateUpdater
    {
        /// <summary>
        /// A matcher added in the editor names no layout instance yet: an instance of the standard layout product of its
        /// kind (imported into the project as Eldeza.Editor.Basic.Reactors's layout insertion imports it) is nested in the template product.
        /// </summary>
        private ProductInstanceId CreateGraphicalLayoutInstanceAndGetId(GraphicalLayoutKind graphicalLayoutKind)
        {
            if (!_graphicalLayoutProductProvider.TryGetGraphicalLayout(graphicalLayoutKind, _writeAccess.GetCloningRepositoryAccess(), out var layoutProduct))
                Guard.ThrowHelper.ThrowInvalidOperationException(Strings.CannotAccessGraphicalLayout);

            return _viewTemplateProduct.NewProductInstance(layoutProduct!).Id;
        }
    }
}
