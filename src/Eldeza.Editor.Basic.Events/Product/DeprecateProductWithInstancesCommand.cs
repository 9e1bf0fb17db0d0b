/*
 * Request to deprecate a product together with its instances, identified by ModelId. It produces
 * no output, unlike DeprecateProductCommand, which reports the products blocking deprecation.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class DeprecateProductWithInstancesCommand : IRepositoryCommand<EmptyOutput>
    {
        public DeprecateProductWithInstancesCommand(ModelId modelId)
        {
            ModelId = modelId;
        }

        public ModelId ModelId { get; }
        public string Name => Strings.DeprecateProductWithItsInstancesCommand;
    }
}
