/*
 * Opens the product settings window for components and leader templates in the Project Explorer.
 * CanExecuteImpl accepts only those two categories. ExecuteAsync chooses the family data access
 * provider by category: leader templates get one built on the injected construction family
 * classifier, and components get one that needs no classifier. Both cases pass the same two window
 * titles and the item's id to the opener.
 */
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(ShowProductSettingsContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class ShowProductSettingsContextMenuCommandExecutor : ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IProductSettingsWindowOpener _productSettingsWindowOpener;
    /// <summary>
    /// Only leader template executions use this classifier; opening a component never touches it.
    /// </summary>
    private readonly IConcurrentConstructionFamilyClassifier _constructionFamilyClassifier;

    public ShowProductSettingsContextMenuCommandExecutor(IProductSettingsWindowOpener productSettingsWindowOpener,
        IConcurrentConstructionFamilyClassifier constructionFamilyClassifier)
    {
        Guard.ThrowIf.Argument.IsNull(productSettingsWindowOpener);
        Guard.ThrowIf.Argument.IsNull(constructionFamilyClassifier);
        
        _productSettingsWindowOpener = productSettingsWindowOpener;
        _constructionFamilyClassifier = constructionFamilyClassifier;
    }

    /// <summary>
    /// Constructions are excluded here; they have their own settings command.
    /// </summary>
    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // This category check alone decides whether the entry is available; for example, a
        // construction item matches neither category and gets no entry from this command.
        return item.Category.Equals(BuiltInCategories.Components) || item.Category.Equals(BuiltInCategories.LeaderTemplates);
    }

    protected override async Task ExecuteAsync(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Leader templates need the construction family classifier for their data access; every
        // other accepted item, which can only be a component, uses the component provider.
        IFamilyDataAccessibilityProvider familyDataAccessibilityProvider = item.Category.Equals(BuiltInCategories.LeaderTemplates) ? new LeaderTemplateFamilyDataAccessibilityProvider(_constructionFamilyClassifier) : new ComponentsFamilyDataAccessibilityProvider();

        // ConfigureAwait(false) lets the continuation run off the caller's context, and nothing
        // follows the await.
        await _productSettingsWindowOpener.OpenAsync(item.Id, familyDataAccessibilityProvider, Strings.ProductSettings, Strings.ComponentConfiguration).ConfigureAwait(false);
    }
}
