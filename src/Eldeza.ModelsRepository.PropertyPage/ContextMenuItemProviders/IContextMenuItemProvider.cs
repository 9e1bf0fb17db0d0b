using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders
{
    /// <summary>
    /// One item of a property's context menu on the property page.
    /// </summary>
    internal interface IContextMenuItemProvider
    {
        /// <summary>
        /// The item's key in the menu's ordering file.
        /// </summary>
        string CommandId { get; }

        string CommandName { get; }

        bool CanExecute(IPropertyDescriptionData descriptionData, IReadOnlyList<FamilyId> familyIds);

        Task ExecuteAsync(IReadOnlyList<FamilyId> familyIds, IPropertyDescriptionData descriptionData);
    }
}
