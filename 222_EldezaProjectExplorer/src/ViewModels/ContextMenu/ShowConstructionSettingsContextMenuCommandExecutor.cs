namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(ShowConstructionSettingsContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class ShowConstructionSettingsContextMenuCommandExecutor : ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IProductSettingsWindowOpener _productSettingsWindowOpener;
    
    public ShowConstructionSettingsContextMenuCommandExecutor(IProductSettingsWindowOpener productSettingsWindowOpener)
    {
        Guard.ThrowIf.Argument.IsNull(productSettingsWindowOpener);
        _productSettingsWindowOpener = productSettingsWindowOpener;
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
        
        var familyDataAccessibilityProvider = new ConstructionFamilyDataAccessibilityProvider();
        
        await _productSettingsWindowOpener.OpenAsync(item.Id, familyDataAccessibilityProvider, Strings.ConstructionConfigurator, Strings.ConstructionConfiguration).ConfigureAwait(false);
    }
}
