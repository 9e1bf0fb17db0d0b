/*
 * Lets the user choose connection-point products in modal dialogs, either one product for a target
 * product or one point per sketch name. Each call opens a child async lifetime from the injected
 * one, builds its view model from a factory with that lifetime, and disposes the lifetime when the
 * call ends, including on early returns. If the view model lists no connection-point products, a
 * message is printed to the CAD input manager and no dialog is shown. Results are read from the
 * view model only after the dialog closes with true.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.CadCommands;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadConnectionPoints.Commands.ViewModels;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadConnectionPoints.Commands.View;
using System.Collections.Immutable;
using Eldeza.CadConnectionPoints.Commands.Resources;
using Eldeza.Core.Wpf;
using Prisarix.Extensions;

namespace Eldeza.CadConnectionPoints.Commands;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ConnectionPointProductProvider : IConnectionPointProductProvider
{
    private readonly IAsyncLifetime _lifetime;
    private readonly IModalWindowService _modalWindowService;
    private readonly IFactory<ModelId, IConcurrentAddConnectionPointViewModel> _addConnectionPointViewModelFactory;
    private readonly IFactory<ModelId, IReadOnlyList<string>, IConcurrentImportConnectionPointsViewModel> _importConnectionPointViewModelFactory;

    public ConnectionPointProductProvider(
        IAsyncLifetime lifetime,
        IModalWindowService modalWindowService,
        IFactory<ModelId, IConcurrentAddConnectionPointViewModel> addConnectionPointViewModelFactory,
        IFactory<ModelId, IReadOnlyList<string>, IConcurrentImportConnectionPointsViewModel> importConnectionPointViewModelFactory)
    {
        Guard.ThrowIf.Argument.IsNull(addConnectionPointViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(importConnectionPointViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(lifetime);

        _lifetime = lifetime;
        _modalWindowService = modalWindowService;
        _addConnectionPointViewModelFactory = addConnectionPointViewModelFactory;
        _importConnectionPointViewModelFactory = importConnectionPointViewModelFactory;
    }

    public async CadTask<ModelId?> TryGetConnectionPointProductIdAsync(CadCommandEnvironmentProvider provider, ModelId targetProductId)
    {
        Guard.ThrowIf.Argument.IsNull(provider);

        // The view model is created with this child lifetime, so it is released when the await
        // using block exits on any path.
        var lifetime = _lifetime.CreateAsyncLifetime();
        await using (lifetime.ConfigureAwait(false))
        {
            var viewModel = _addConnectionPointViewModelFactory.Create(lifetime, targetProductId);

            // With no candidate products the dialog would be empty, so the user is told in the
            // command line and null is returned.
            if (viewModel.AllConnectionPointsProducts.IsEmpty())
            {
                var environment = provider.CadEnvironment;
                var inputManager = environment.InputManager;
                inputManager.Print(Strings.NoComponentsFoundContainingConnectionPointOption);
                return null;
            }

            var window = new AddConnectionPointWindow(viewModel);
            // A true result means the dialog was accepted; false or null means it was dismissed.
            bool? result = _modalWindowService.ShowDialogOnOwner(window);

            if (result.HasValue)
            {
                // On true this returns the selected product's model id, or null when nothing is
                // selected; a null dialog result falls through to the final return null.
                return result.Value ? viewModel.SelectedConnectionPointProduct?.RepositoryObjectId.ModelId : null;
            }
        }

        return null;
    }

    public async CadTask<IReadOnlyDictionary<string, ModelId>> GetConnectionPointProductIdsForSketchesAsync(CadCommandEnvironmentProvider provider, ModelId targetProductId, IReadOnlyList<string> sketchNames)
    {
        Guard.ThrowIf.Argument.IsNull(sketchNames);
        Guard.ThrowIf.Argument.IsNull(provider);

        var lifetime = _lifetime.CreateAsyncLifetime();
        await using (lifetime.ConfigureAwait(false))
        {
            var viewModel = _importConnectionPointViewModelFactory.Create(lifetime, targetProductId, sketchNames);
            if (viewModel.AllConnectionPointsProducts.IsEmpty())
            {
                var environment = provider.CadEnvironment;
                var inputManager = environment.InputManager;
                inputManager.Print(Strings.NoComponentsFoundContainingConnectionPointOption);
                return ImmutableDictionary<string, ModelId>.Empty;
            }

            var window = new ImportConnectionPointsWindow(viewModel);
            bool? result = _modalWindowService.ShowDialogOnOwner(window);

            // A null or false result is treated as a cancel and yields an empty map, the same as
            // when no products exist.
            if (!result.HasValue || !result.Value)
            {
                return ImmutableDictionary<string, ModelId>.Empty;
            }

            IReadOnlyList<SketchToPointRowViewModel> sketchToPointsList = viewModel.SketchToPointList;
            // Each row maps its sketch name to its chosen point's model id; for example rows for
            // sketches A and B give two entries. ToDictionary throws if two rows share a sketch
            // name.
            return sketchToPointsList.ToDictionary(r => r.SketchName, r => r.SelectedPoint.RepositoryObjectId.ModelId);
        }
    }
}
