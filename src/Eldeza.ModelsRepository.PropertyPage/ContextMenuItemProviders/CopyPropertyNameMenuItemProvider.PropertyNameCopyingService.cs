/*
 * Offers a context menu command that copies a property's product label to the clipboard through
 * the injected copying service. It is enabled whenever at least one family is selected, and
 * ExecuteAsync checks both arguments for null before passing the label on.
 */
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders;

internal sealed class CopyPropertyNameMenuItemProvider : IContextMenuItemProvider
{
    private readonly IConcurrentPropertyNameCopyingService _propertyNameCopyingService;

    public CopyPropertyNameMenuItemProvider(IConcurrentPropertyNameCopyingService clipboard)
    {
        Guard.ThrowIf.Argument.IsNull(clipboard, nameof(clipboard));

        _propertyNameCopyingService = clipboard;
    }


    public string CommandId => "CopyPropertyNameContextMenuCommand";

    public string CommandName => Resources.Strings.CopyPropertyName;

    public bool CanExecute(IPropertyDescriptionData descriptionData, IReadOnlyList<FamilyId> familyIds)
    {
        return familyIds.Count > 0;
    }

    public Task ExecuteAsync(IReadOnlyList<FamilyId> familyIds, IPropertyDescriptionData descriptionData)
    {
        Guard.ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));
        Guard.ThrowIf.Argument.IsNull(descriptionData, nameof(descriptionData));

        // Only the label is copied, so the result is the same however many families are selected.
        // The service's task is returned unawaited.
        return _propertyNameCopyingService.CopyToClipboardAsync(descriptionData.ProductPropertyLabel);
    }
}
