/*
 * Offers a property-page context menu command that clears the instance value of one property for
 * the selected families. CanExecute enables it whenever at least one family is selected.
 * ExecuteAsync hands the families, plus the property's id, data object and label, to the property
 * page service and returns that service's task unawaited.
 */
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders;

internal sealed class ClearInstanceValueMenuItemProvider : IContextMenuItemProvider
{
    private readonly IConcurrentPropertyPageService _propertyPageService;
    private readonly IConcurrentReadOnlyDataProvider _readOnlyDataProvider;

    public ClearInstanceValueMenuItemProvider(IConcurrentPropertyPageService propertyPageService,
                                              IConcurrentReadOnlyDataProvider readOnlyDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(propertyPageService, nameof(propertyPageService));
        Guard.ThrowIf.Argument.IsNull(readOnlyDataProvider, nameof(readOnlyDataProvider));

        _propertyPageService = propertyPageService;
        _readOnlyDataProvider = readOnlyDataProvider;
    }


    public string CommandId => "ClearInstanceValueContextMenuCommand";

    public string CommandName => Resources.Strings.ClearInstanceValue;

    public bool CanExecute(IPropertyDescriptionData descriptionData, IReadOnlyList<FamilyId> familyIds)
    {
        // An empty selection disables the command, while any non-empty selection (for example two
        // families) enables it, whatever the property is.
        return familyIds.Count > 0;
    }

    public Task ExecuteAsync(IReadOnlyList<FamilyId> familyIds, IPropertyDescriptionData descriptionData)
    {
        Guard.ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));
        Guard.ThrowIf.Argument.IsNull(descriptionData, nameof(descriptionData));

        // The service's task is returned as is, so its completion and any exception reach whoever
        // awaits ExecuteAsync.
        return _propertyPageService.UnsetValueInInstanceAsync(familyIds, descriptionData.Id, descriptionData.DataObject, descriptionData.ProductPropertyLabel);
    }
}
