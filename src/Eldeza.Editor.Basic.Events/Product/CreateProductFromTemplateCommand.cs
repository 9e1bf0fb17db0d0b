/*
 * Request to create a product from a template product. It takes a ModelId, exposes it as
 * ProductId, and produces no output.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class CreateProductFromTemplateCommand : IRepositoryCommand<EmptyOutput>
    {
        public CreateProductFromTemplateCommand(ModelId productId)
        {
            ProductId = productId;
        }

        public ModelId ProductId { get; }
        public string Name => Strings.CreateProductFromTemplateCommand;
    }
}
