/*
 * Opens the modal product settings window for one product. Each call creates a lifetime nested
 * under the injected one, builds a selected objects client in it and points that client at the
 * product. It then chains the properties view model into the settings view model and shows the
 * window on its owner. Everything the factories create belongs to that nested lifetime, which is
 * disposed when OpenAsync finishes, so the clients and view models built for one window end with
 * it.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Infrastructure.Model.Automation;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductSelectionSet;
using Eldeza.ProjectExplorer.Views;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ProductSettingsWindowOpener : IProductSettingsWindowOpener
{
    private readonly IAsyncLifetime _lifetime;
    private readonly IFactory<ProductId, IConcurrentSelectedObjectsClient, IConcurrentProductPropertiesViewModel> _productPropertiesViewModelFactory;
    private readonly IFactory<ProductId, IConcurrentProductPropertiesViewModel, IFamilyDataAccessibilityProvider, IConcurrentProductSettingsViewModel> _productSettingsViewModelFactory;
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentUserDataManager _userDataManager;
    private readonly IConcurrentUIAutomationSettingsProvider _uiAutomationSettingsProvider;
    /// <summary>
    /// Creates a fresh selected objects client inside each window's lifetime rather than sharing
    /// one across calls.
    /// </summary>
    private readonly IFactory<IConcurrentSelectedObjectsClient> _selectedObjectsClientFactory;

    public ProductSettingsWindowOpener(IAsyncLifetime lifetime, IFactory<ProductId, IConcurrentSelectedObjectsClient, 
        IConcurrentProductPropertiesViewModel> productPropertiesViewModelFactory, 
        IFactory<ProductId, IConcurrentProductPropertiesViewModel, IFamilyDataAccessibilityProvider, 
        IConcurrentProductSettingsViewModel> productSettingsViewModelFactory,
        IFactory<IConcurrentSelectedObjectsClient> selectedObjectsClientFactory, 
        IModalWindowService modalWindowService, IConcurrentUserDataManager userDataManager,
        IConcurrentUIAutomationSettingsProvider uiAutomationSettingsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(productPropertiesViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(productSettingsViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(selectedObjectsClientFactory);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(userDataManager);
        Guard.ThrowIf.Argument.IsNull(uiAutomationSettingsProvider);
        _lifetime = lifetime;
        _productPropertiesViewModelFactory = productPropertiesViewModelFactory;
        _productSettingsViewModelFactory = productSettingsViewModelFactory;
        _modalWindowService = modalWindowService;
        _userDataManager = userDataManager;
        _uiAutomationSettingsProvider = uiAutomationSettingsProvider;
        _selectedObjectsClientFactory = selectedObjectsClientFactory;
    }

    /// <summary>
    /// The provider, title and header must be non-null. The title and header go to the window
    /// unchanged.
    /// </summary>
    public async Task OpenAsync(ProductId productId, IFamilyDataAccessibilityProvider familyDataAccessibilityProvider, string windowTitle, string configurationHeader)
    {
        Guard.ThrowIf.Argument.IsNull(familyDataAccessibilityProvider);
        Guard.ThrowIf.Argument.IsNull(windowTitle);
        Guard.ThrowIf.Argument.IsNull(configurationHeader);
        var productSettingsLifetime = _lifetime.CreateAsyncLifetime();
        // await using disposes the nested lifetime on every exit from the method, including an
        // exception in a later step. ConfigureAwait(false) stops that disposal from resuming on
        // the captured context.
        await using var configuredLifetime = productSettingsLifetime.ConfigureAwait(false);
        var selectedObjectsClient = _selectedObjectsClientFactory.Create(productSettingsLifetime);
        // The client starts monitoring the product's untyped id before the properties view model
        // receives it. That view model is therefore built on a client already watching this
        // product.
        await selectedObjectsClient.SetObjectToMonitorAsync(productId.AsUntyped()).ConfigureAwait(false);
        var productProperties = _productPropertiesViewModelFactory.Create(productSettingsLifetime, productId, selectedObjectsClient);
        var productSettings = _productSettingsViewModelFactory.Create(productSettingsLifetime, productId, productProperties, familyDataAccessibilityProvider);
        var settingsWindow = new ProductSettingsWindow(productSettings, _userDataManager, _uiAutomationSettingsProvider, windowTitle, configurationHeader);
        // Disposal of the nested lifetime follows this call. Once ShowDialogOnOwner returns, the
        // objects built for the window are disposed with that lifetime.
        _modalWindowService.ShowDialogOnOwner(settingsWindow);
    }
}
