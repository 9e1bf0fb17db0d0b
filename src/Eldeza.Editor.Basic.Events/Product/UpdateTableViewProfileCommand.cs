/*
 * Request to update a table view profile product, identified by ProductId, with a new
 * TableViewProfile. Its output is a TableViewTranslationMap.
 */
using Guard;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.TableView;

namespace Eldeza.Editor.Basic.Events.Product
{
    public sealed class UpdateTableViewProfileCommand : IRepositoryCommand<TableViewTranslationMap>
    {
        public UpdateTableViewProfileCommand(ProductId profileComponentId, TableViewProfile profile)
        {
            // Only the profile is null-checked; the component id is stored without validation.
            Guard.ThrowIf.Argument.IsNull(profile);
            this.ProfileComponentId = profileComponentId;
            this.Profile = profile;
        }

        public string Name => Strings.UpdateTableViewProfileCommand;
        public ProductId ProfileComponentId { get; }
        public TableViewProfile Profile { get; }   
    }
}
