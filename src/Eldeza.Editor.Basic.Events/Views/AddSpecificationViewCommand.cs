using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    /// <summary>
    /// Asks for a specification view of the given type on the model's product; no result is
    /// returned.
    /// </summary>
    public sealed class AddSpecificationViewCommand : IRepositoryCommand<EmptyOutput>
    {
        public AddSpecificationViewCommand(ModelId modelId, SpecificationType specificationType)
        {
            ModelId = modelId;
            SpecificationType = specificationType;
        }

        public ModelId ModelId
        {
            get;
        }

        public SpecificationType SpecificationType
        {
            get;
        }

        public string Name => Strings.AddSpecificationViewCommand;
    }
}
