/*
 * Fallible request to restore several products at once, given by their ProductId values; it
 * produces no output.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class RestoreProductsCommand : IFallibleRepositoryCommand<EmptyOutput>
    {
        public RestoreProductsCommand(ConstantList<ProductId> productIds)
        {
            // Only a default-initialized list struct is rejected; the order of entries and any
            // duplicates are not checked here.
            Guard.ThrowIf.Argument.IsStructNotInitialized(productIds.IsValid);
            ProductIds = productIds;
        }

        public ConstantList<ProductId> ProductIds { get; }

        public string Name => Strings.RestoreProductsCommand;
    }
}
