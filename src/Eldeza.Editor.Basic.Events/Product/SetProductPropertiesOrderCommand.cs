/*
 * Fallible request to set the order of a product's properties. It combines the product id from
 * ProductCommand with an ordered list of field ids.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Guard;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class SetProductPropertiesOrderCommand : ProductCommand, IFallibleRepositoryCommand<EmptyOutput>
    {
        public SetProductPropertiesOrderCommand
        (
            ModelId productId,
            IReadOnlyList<RepositoryObjectFieldId> propertiesOrder
        ) : base(productId)
        {
            Guard.ThrowIf.Argument.IsNull(propertiesOrder);
            // ToList copies the caller's sequence into a new list, so later changes to the
            // caller's collection do not alter the stored order. Duplicate or unknown field ids
            // are not checked here.
            this.PropertiesOrder = propertiesOrder.ToList();
        }

        public IReadOnlyList<RepositoryObjectFieldId> PropertiesOrder { get; }
        public string Name => Strings.SetProductPropertiesOrderCommand;
    }
}
