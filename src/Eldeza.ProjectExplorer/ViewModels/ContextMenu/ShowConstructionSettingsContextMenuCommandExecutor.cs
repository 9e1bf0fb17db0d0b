/*
 * Runs the construction configurator for a Project Explorer product item. CanExecuteImpl admits
 * only items in the Constructions category. ExecuteAsync wraps the injected classifier in a
 * construction-specific family data access provider and passes it to the settings window opener,
 * together with the item's id and two construction titles.
 */
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(ShowConstructionSettingsContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class ShowConstructionSettingsContextMenuCommandExecutor : ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IProductSettingsWindowOpener _productSettingsWindowOpener;
    private readonly IConcurrentConstructionFamilyClassifier _constructionFamilyClassifier;
    
    /// <summary>
    /// Both dependencies are null-checked here, so ExecuteAsync can use them without further
    /// checks.
    /// </summary>
    public ShowConstructionSettingsContextMenuCommandExecutor(IProductSettingsWindowOpener productSettingsWindowOpener,
        IConcurrentConstructionFamilyClassifier constructionFamilyClassifier)
    {
        Guard.ThrowIf.Argument.IsNull(productSettingsWindowOpener);
        Guard.ThrowIf.Argument.IsNull(constructionFamilyClassifier);
        _productSettingsWindowOpener = productSettingsWindowOpener;
        _constructionFamilyClassifier = constructionFamilyClassifier;
    }

    /// <summary>
    /// Shown only for items in the built-in Constructions category.
    /// </summary>
    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        return item.Category.Equals(BuiltInCategories.Constructions);
    }
    
    /// <summary>
    /// Opens the product settings window with construction-specific family data access and
    /// construction titles.
    /// </summary>
    protected override async Task ExecuteAsync(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        
        // A fresh provider is built on every execution, but all of them wrap the same injected
        // classifier.
        var familyDataAccessibilityProvider = new ConstructionFamilyDataAccessibilityProvider(_constructionFamilyClassifier);
        
        // ConfigureAwait(false) lets the continuation run off the caller's context; this is
        // harmless here because nothing follows the await.
        await _productSettingsWindowOpener.OpenAsync(item.Id, familyDataAccessibilityProvider, Strings.ConstructionConfigurator, Strings.ConstructionConfiguration).ConfigureAwait(false);
    }
}
