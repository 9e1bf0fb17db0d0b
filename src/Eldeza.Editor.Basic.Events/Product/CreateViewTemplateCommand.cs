/*
 * Creates a view template product under the given name through CreateProductCommandBase, which
 * yields the new ProductId.
 */
using Guard;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class CreateViewTemplateCommand : CreateProductCommandBase
    {
        public CreateViewTemplateCommand(string name) : base(name, Strings.CreateViewTemplate)
        {
            Guard.ThrowIf.Argument.IsNull(name);
        }      
    }
}
