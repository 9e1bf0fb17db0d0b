/*
 * Immutable request keyed by a product id, with a fallible empty result and a display name taken
 * from the OpenOrCreate3DView string.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class Open3DViewCommand : IRepositoryCommand<IFallibleCommandOutput<EmptyOutput>>
    {
        public Open3DViewCommand(ProductId productId)
        {
            ProductId = productId;
        }

        public string Name => Strings.OpenOrCreate3DView;

        public ProductId ProductId
        {
            get;
        }
    }
}
