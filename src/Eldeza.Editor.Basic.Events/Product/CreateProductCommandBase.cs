/*
 * Shared base for product-creating commands. It stores the product name and the display name
 * chosen by each subclass, throws on null for either, and fixes the command's output type to
 * ProductId.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Guard;

namespace Eldeza.Editor.Basic.Events.Product
{
    public abstract class CreateProductCommandBase : IRepositoryCommand<ProductId>
    {
        protected CreateProductCommandBase(string productName, string commandName)
        {
            // The command name is checked first, so when both arguments are null the exception
            // reports commandName.
            Guard.ThrowIf.Argument.IsNull(commandName);
            Guard.ThrowIf.Argument.IsNull(productName);
            ProductName = productName;
            Name = commandName;
        }

        public string ProductName { get; }

        public string Name { get; }
    }
}
