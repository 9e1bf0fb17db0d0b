/*
 * Shows the symbol selection dialog and returns the path of the chosen symbol. Each call creates a
 * child async lifetime from which the select view model is resolved. That lifetime is disposed
 * asynchronously when the method exits, after the result has been read. The method returns null
 * when the dialog result is null or false, or when nothing is selected.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Container;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Wpf;
using Eldeza.Infrastructure.Model.UserData;
using System.Threading.Tasks;
using System.Windows;

namespace Eldeza.GraphicSymbol.Gui;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class GraphicSymbolPathProvider : IGraphicSymbolPathProvider
{
    private readonly IAsyncLifetime _lifetime;
    private readonly IFactory<IConcurrentGraphicSymbolSelectViewModel> _viewModelFactory;
    private readonly IModalWindowService _windowService;
    private readonly IConcurrentUserDataManager _userDataManager;

    public GraphicSymbolPathProvider(
        IAsyncLifetime lifetime,
        IFactory<IConcurrentGraphicSymbolSelectViewModel> viewModelFactory,
        IModalWindowService windowService,
        IConcurrentUserDataManager userDataManager)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(windowService);
        Guard.ThrowIf.Argument.IsNull(viewModelFactory);
        Guard.ThrowIf.Argument.IsNull(userDataManager);

        _lifetime = lifetime;
        _viewModelFactory = viewModelFactory;
        _windowService = windowService;
        _userDataManager = userDataManager;
    }

    public async Task<GraphicSymbolPath> TryProvide()
    {
        var lifetime = _lifetime.CreateAsyncLifetime();
        // The view model must not be used after this method returns, because its lifetime is
        // disposed here.
        await using var configuredLifetime = lifetime.ConfigureAwait(false);
        var viewModel = _viewModelFactory.Create(lifetime);
        var window = new GraphicSymbolSelectWindow(viewModel, _userDataManager);

        // The pattern rejects both a null and a false dialog result; only true continues.
        if (_windowService.ShowDialogOnOwner(window) is not bool dialogResult || !dialogResult)
            return null;

        return viewModel.SelectedGraphicSymbolData?.Data.Path;
    }
}
