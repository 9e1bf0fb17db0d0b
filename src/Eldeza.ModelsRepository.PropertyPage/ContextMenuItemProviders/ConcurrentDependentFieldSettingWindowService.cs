/*
 * Shows a DependentFieldSettingWindow as a modal dialog over its owner for one product entry and
 * single-family property. Each ShowAsync call creates a child lifetime from the injected one, has
 * the factory build the window's view model inside that lifetime, shows the window, and disposes
 * the child lifetime asynchronously when the method exits. What the view model acquires through
 * that lifetime is therefore released only after the dialog call returns.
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
internal sealed class ConcurrentDependentFieldSettingWindowService : IConcurrentDependentFieldSettingWindowService
{
    private readonly IModalWindowService _modalWindowService;
    private readonly IFactory<IDataCacheEntry<IProductData>, SingleFamilyProperty, IConcurrentDependentFieldSettingViewModel> _dependentFieldSettingViewModelFactory;
    private readonly IAsyncLifetime _lifetime;

    public ConcurrentDependentFieldSettingWindowService(IModalWindowService modalWindowService,
                                                        IFactory<IDataCacheEntry<IProductData>, SingleFamilyProperty, IConcurrentDependentFieldSettingViewModel> dependentFieldSettingViewModelFactory,
                                                        IAsyncLifetime lifetime)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(dependentFieldSettingViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);

        _modalWindowService = modalWindowService;
        _dependentFieldSettingViewModelFactory = dependentFieldSettingViewModelFactory;
        _lifetime = lifetime;
    }

    public async Task ShowAsync(IDataCacheEntry<IProductData> product, SingleFamilyProperty property)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        var lifetime = _lifetime.CreateAsyncLifetime();
        // ConfigureAwait(false) applies to the disposal await only; the factory still receives the
        // unwrapped lifetime created on the line above.
        await using var configuredLifetime = lifetime.ConfigureAwait(false);

        var window = new DependentFieldSettingWindow(_dependentFieldSettingViewModelFactory.Create(lifetime, product, property));

        // await using disposes the child lifetime after this call returns, and also when the
        // factory or the dialog throws, so no per-dialog lifetime outlives its method call.
        _modalWindowService.ShowDialogOnOwner(window);
    }
}
