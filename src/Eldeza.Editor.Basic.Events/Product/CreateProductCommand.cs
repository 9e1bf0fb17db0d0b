/*
 * Plain product-creation command: it passes the product name and its own display name to
 * CreateProductCommandBase, and its result is the created ProductId.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Guard;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class CreateProductCommand : CreateProductCommandBase
    {
        public CreateProductCommand(string productName) : base(productName, Strings.CreateProductCommand)
        {
            Guard.ThrowIf.Argument.IsNull(productName);
        }
    }
}
