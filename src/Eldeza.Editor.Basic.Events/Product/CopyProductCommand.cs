/*
 * Immutable request to copy the product identified by a ModelId; it holds only that id and a
 * display name and produces no output.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class CopyProductCommand : IRepositoryCommand<EmptyOutput>
    {
        public CopyProductCommand(ModelId modelId)
        {
            ModelId = modelId;
        }

        public ModelId ModelId { get; }
        public string Name => Strings.CopyProductCommand;
    }
}
