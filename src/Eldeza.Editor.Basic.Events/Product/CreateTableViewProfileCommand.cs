/*
 * Creates a table view profile product under the given name through CreateProductCommandBase,
 * which yields the new ProductId.
 */
using Guard;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class CreateTableViewProfileCommand : CreateProductCommandBase
    {
        public CreateTableViewProfileCommand(string name) : base(name, Strings.CreateTableViewProfile)
        {
            Guard.ThrowIf.Argument.IsNull(name);
        }      
    }
}
