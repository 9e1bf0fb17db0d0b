/*
 * Shows a FormulaFieldSettingWindow as a modal dialog over its owner for one product entry and
 * single-family property. Every ShowAsync call creates its own child lifetime from the injected
 * lifetime, builds the window's view model in it through the factory, shows the window, and
 * disposes that lifetime asynchronously on exit. This keeps the view models of separate dialog
 * calls in separate lifetimes, each released after its dialog call returns.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.PropertyPage.FormulaEditing.ViewModels;
using Eldeza.PropertyPage.FormulaEditing.Views;
using Eldeza.Product.Gui;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.PropertyPage.ContextMenuItemProviders;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFormulaFieldSettingWindowService : IConcurrentFormulaFieldSettingWindowService
{
    private readonly IModalWindowService _modalWindowService;
    private readonly IFactory<IDataCacheEntry<IProductData>, SingleFamilyProperty, IConcurrentFormulaFieldSettingViewModel> _formulaFieldSettingViewModelFactory;
    private readonly IAsyncLifetime _lifetime;

    public ConcurrentFormulaFieldSettingWindowService(IModalWindowService modalWindowService,
                                                      IFactory<IDataCacheEntry<IProductData>, SingleFamilyProperty, IConcurrentFormulaFieldSettingViewModel> formulaFieldSettingViewModelFactory,
                                                      IAsyncLifetime lifetime)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(formulaFieldSettingViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);

        _modalWindowService = modalWindowService;
        _formulaFieldSettingViewModelFactory = formulaFieldSettingViewModelFactory;
        _lifetime = lifetime;
    }

    public async Task ShowAsync(IDataCacheEntry<IProductData> product, SingleFamilyProperty property)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        var lifetime = _lifetime.CreateAsyncLifetime();
        // The disposal continuation does not resume on the captured synchronization context; the
        // view model is tied to lifetime, not to this configured wrapper.
        await using var configuredLifetime = lifetime.ConfigureAwait(false);

        var window = new FormulaFieldSettingWindow(_formulaFieldSettingViewModelFactory.Create(lifetime, product, property));

        // The child lifetime stays alive until this call returns and is disposed on the way out,
        // including when window creation or the dialog throws.
        _modalWindowService.ShowDialogOnOwner(window);
    }
}
