using System;
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Eldeza.CadAutomaticTraceRouting.Commands.Views;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadTraceRouting.Common;
using Eldeza.Container;
using Eldeza.Core;
using Eldeza.Core.Wpf;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadAutomaticTraceRouting.Commands;

/// <summary>
/// Routes a trace automatically between two connection points of the view's drawing: the routing settings window
/// stays open while the user picks the start and the end connection points, the route variants found between them
/// are offered for selection, and the chosen one is inserted. Written from the parts of this folder it starts (the
/// terminal connections selector, the trace parameters provider, the routing view model and its settings window);
/// no file of the first commit holds it.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_AUTOROUTETRACE", typeof(AutomaticallyRouteTraceCommandDescriptionProvider), ModalCadCommandType.Live)]
internal sealed class AutomaticallyRouteTraceCadCommand : IProjectDocumentCommand
{
    private readonly IAsyncLifetime _lifetime;
    private readonly IConcurrentRootWindowHandleProvider _handleProvider;
    private readonly INonModalWindowService _nonModalWindowService;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;
    private readonly IConcurrentRouteTraceInfoCreator _routeTraceInfoCreator;
    private readonly IFactory<RouteTraceInfo, IConcurrentAutomaticTraceRoutingViewModel> _traceRoutingViewModelFactory;
    private readonly IConcurrentAutomaticTraceRouteTerminalConnectionsSelector _terminalConnectionsSelector;
    private readonly IConcurrentAutomaticTraceParametersProvider _traceParametersProvider;

    public AutomaticallyRouteTraceCadCommand(
        IAsyncLifetime lifetime,
        IConcurrentRootWindowHandleProvider handleProvider,
        INonModalWindowService nonModalWindowService,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator,
        IConcurrentRouteTraceInfoCreator routeTraceInfoCreator,
        IFactory<RouteTraceInfo, IConcurrentAutomaticTraceRoutingViewModel> traceRoutingViewModelFactory,
        IConcurrentAutomaticTraceRouteTerminalConnectionsSelector terminalConnectionsSelector,
        IConcurrentAutomaticTraceParametersProvider traceParametersProvider)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(handleProvider);
        Guard.ThrowIf.Argument.IsNull(nonModalWindowService);
        Guard.ThrowIf.Argument.IsNull(validator);
        Guard.ThrowIf.Argument.IsNull(routeTraceInfoCreator);
        Guard.ThrowIf.Argument.IsNull(traceRoutingViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(terminalConnectionsSelector);
        Guard.ThrowIf.Argument.IsNull(traceParametersProvider);

        _lifetime = lifetime;
        _handleProvider = handleProvider;
        _nonModalWindowService = nonModalWindowService;
        _validator = validator;
        _routeTraceInfoCreator = routeTraceInfoCreator;
        _traceRoutingViewModelFactory = traceRoutingViewModelFactory;
        _terminalConnectionsSelector = terminalConnectionsSelector;
        _traceParametersProvider = traceParametersProvider;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string? errorString)
    {
        return _validator.CanExecute(canExecuteParameters, out errorString);
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);
        var localLifetime = _lifetime.CreateAsyncLifetime();
        await using (localLifetime.ConfigureAwait(continueOnCapturedContext: true))
        {
            var routeTraceInfo = await _routeTraceInfoCreator.CreateAsync(new ProductId(parameters.ProductDataEntry.Id), parameters.ViewId);
            // The view model lives as long as this run: its settings are restored when it is made and saved when the
            // run's lifetime ends.
            var traceRoutingViewModel = _traceRoutingViewModelFactory.Create(localLifetime, routeTraceInfo);
            var closeSettingsWindow = ShowSettingsWindow(traceRoutingViewModel);
            try
            {
                // A cancelled pick of either point ends the command.
                var terminalConnections = await _terminalConnectionsSelector.TrySelectTerminalConnectionsAsync(provider, parameters);
                if (terminalConnections is null)
                {
                    return;
                }

                // Null: a trace's settings could not be read, or the user cancelled the mismatch question.
                var traceParameters = await _traceParametersProvider.TryGetParametersAsync(terminalConnections);
                if (traceParameters is null)
                {
                    return;
                }

                traceRoutingViewModel.IsRoutingActive = true;
                try
                {
                    await traceRoutingViewModel.GetTraceRoutesAndAskToSelectOneVariantAsync(provider, parameters, terminalConnections, traceParameters);
                }
                finally
                {
                    traceRoutingViewModel.IsRoutingActive = false;
                }
            }
            finally
            {
                closeSettingsWindow();
            }
        }
    }

    /// <summary>
    /// Shows the settings window and gives the way to close it. The window is made in this method, not in
    /// <see cref="InvokeAsync"/>, so that the command's own state names no WPF type.
    /// </summary>
    private Action ShowSettingsWindow(IConcurrentAutomaticTraceRoutingViewModel traceRoutingViewModel)
    {
        var window = new AutomaticTraceRoutingSettingsWindow(traceRoutingViewModel, _handleProvider);
        try
        {
            _nonModalWindowService.ShowOnOwner(window);
        }
        catch
        {
            window.Close();
            throw;
        }

        return window.Close;
    }
}
