/*
 * Immutable request to add a table view, naming the product that receives it and a second, profile
 * product.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class AddTableViewCommand : IRepositoryCommand<EmptyOutput>
    {
        /// <summary>
        /// Has no guards, and the two ids are not compared.
        /// </summary>
        public AddTableViewCommand(ModelId targetProductId, ModelId profileProductId)
        {
            TargetProductId = targetProductId;
            ProfileProductId = profileProductId;
        }

        public ModelId TargetProductId
        {
            get;
        }

        public ModelId ProfileProductId
        {
            get;
        }

        public string Name => Strings.AddTableViewCommand;
    }
}
