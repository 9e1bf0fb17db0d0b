/*
 * Request to deprecate one product by ModelId. Its output is a ProductDeprecateResult, which
 * reports either success or the products that block the deprecation.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class DeprecateProductCommand : IRepositoryCommand<ProductDeprecateResult>
    {
        public DeprecateProductCommand(ModelId modelId)
        {
            ModelId = modelId;
        }

        public ModelId ModelId { get; }
        public string Name => Strings.DeprecateProductCommand;
    }
}
