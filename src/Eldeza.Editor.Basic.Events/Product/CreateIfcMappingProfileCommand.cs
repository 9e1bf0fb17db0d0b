/*
 * Command that creates an IFC mapping profile product under the given name, passing its own
 * display name to CreateProductCommandBase, whose output is the new ProductId.
 */
using Guard;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class CreateIfcMappingProfileCommand : CreateProductCommandBase
    {
        public CreateIfcMappingProfileCommand(string productName) : base(productName, Strings.CreateIfcMappingProfile)
        {
            Guard.ThrowIf.Argument.IsNull(productName);
        }
    }
}
