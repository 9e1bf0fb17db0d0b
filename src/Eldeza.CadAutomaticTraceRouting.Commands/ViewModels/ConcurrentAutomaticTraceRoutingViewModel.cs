/*
 * Drives automatic trace routing between two terminal connections. The start and end points and
 * the cutting settings are first turned into routing parameters. The route provider is then asked
 * for up to MaxTraceRoutesCount routes, limited to the products checked in the tree. Any routes
 * found are shown in a window for picking one variant, and the chosen route is sent as an insert
 * command. The joint element selection profiles and the product tree share the profile's
 * ProductFilter, and a profile change refreshes the tree through UpdateAvailableProducts. Problems
 * are reported as warnings through the event publisher or as a message box.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Eldeza.AutomaticTraceRouting;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.CadAutomaticTraceRouting.Commands.Resources;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;
using Eldeza.CadAutomaticTraceRouting.Commands.Views;
using Eldeza.CadCommands;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TraceRouting.Controls;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Eldeza.CadAutomaticTraceRouting.Commands.ViewModels
{
    /// <summary>
    ///     Instance per project.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAutomaticTraceRoutingViewModel : IConcurrentAutomaticTraceRoutingViewModel
    {
        /// <summary>
        /// Passed as the route count limit in every AutomaticTraceRoutesParameters built by
        /// TryGetTraceRoutesParameters, so it caps how many variants one search asks for.
        /// </summary>
        private const int MaxTraceRoutesCount = 15;

        private readonly ILifetime _lifetime;
        private readonly IModalWindowService _modalWindowService;
        private readonly INonModalWindowService _nonModalWindowService;
        private readonly IConcurrentAutomaticTraceRoutesProvider _traceRoutesProvider;
        private readonly IConcurrentRootWindowHandleProvider _rootWindowHandleProvider;
        private readonly IConcurrentAutomaticTraceVariantComparerProvider _traceVariantComparerProvider;
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly RouteTraceInfo _routeTraceInfo;
        private readonly JointElementsSelectionProfilesViewModel _jointElementsSelectionProfilesViewModel;
        private readonly IFactory<ConstantList<AutomaticTraceRoute>, RouteTraceInfo, CadCommandEnvironmentProvider, ProjectDocumentCommandParameters, IConcurrentSelectAutomaticTraceVariantViewModel> _selectTraceVariantViewModelFactory;
        /// <summary>
        /// Backing field for IsRoutingActive. In the shown code it changes only through that
        /// property's setter.
        /// </summary>
        private bool _isRoutingActive;

        public ConcurrentAutomaticTraceRoutingViewModel(
            RouteTraceInfo routeTraceInfo,
            ILifetime lifetime,
            IModalWindowService modalWindowService,
            INonModalWindowService nonModalWindowService,
            IFactory<RouteTraceInfo, IConcurrentAutomaticTraceRoutesProvider> traceRoutesProviderFactory,
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentRootWindowHandleProvider rootWindowHandleProvider,
            IFactory<ConstantList<AutomaticTraceRoute>, RouteTraceInfo, CadCommandEnvironmentProvider, ProjectDocumentCommandParameters, IConcurrentSelectAutomaticTraceVariantViewModel> selectTraceVariantViewModelFactory,
            IConcurrentAutomaticTraceVariantComparerProvider traceVariantComparerProvider,
            IConcurrentEventPublisher eventPublisher)
        {
            // Every dependency is checked before any field is set, so a null throws before the
            // routes provider is created from its factory.
            Guard.ThrowIf.Argument.IsNull(routeTraceInfo, nameof(routeTraceInfo));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            Guard.ThrowIf.Argument.IsNull(nonModalWindowService, nameof(nonModalWindowService));
            Guard.ThrowIf.Argument.IsNull(traceRoutesProviderFactory, nameof(traceRoutesProviderFactory));
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(rootWindowHandleProvider, nameof(rootWindowHandleProvider));
            Guard.ThrowIf.Argument.IsNull(selectTraceVariantViewModelFactory, nameof(selectTraceVariantViewModelFactory));
            Guard.ThrowIf.Argument.IsNull(traceVariantComparerProvider, nameof(traceVariantComparerProvider));
            _routeTraceInfo = routeTraceInfo;
            _lifetime = lifetime;
            _modalWindowService = modalWindowService;
            _nonModalWindowService = nonModalWindowService;
            // The factory is not kept. The provider it builds is tied to this view model's
            // lifetime and route info and is reused by every search.
            _traceRoutesProvider = traceRoutesProviderFactory.Create(lifetime, routeTraceInfo);
            _rootWindowHandleProvider = rootWindowHandleProvider;
            _traceVariantComparerProvider = traceVariantComparerProvider;
            _eventPublisher = eventPublisher;
            _selectTraceVariantViewModelFactory = selectTraceVariantViewModelFactory;
            _commandsClient = commandsClient;
            // UpdateAvailableProducts is handed in as a callback so that the product tree below is
            // rebuilt from this view model's ProductFilter whenever it calls back. This object has
            // to exist before the tree, because the tree reads its ProductFilter on creation.
            _jointElementsSelectionProfilesViewModel = new JointElementsSelectionProfilesViewModel(commandsClient, routeTraceInfo.JointElementsSelectionProfiles, UpdateAvailableProducts);
            // The tree starts from the same filter as the selection profiles. Its third argument
            // is an empty callback, so that hook does nothing here.
            AvailableTraceRoutingProductsViewModel = new TraceRoutingProductsTreeViewModel(
                new AutomaticTraceRoutingProductGroupViewModelsProvider(routeTraceInfo),
                _jointElementsSelectionProfilesViewModel.ProductFilter,
                () => { });

            // Holds CutToNearestBoundary and PreservedDistanceFromConnectionToBoundary, which
            // TryGetTraceRoutesParameters reads for each search.
            StartAndEndStraightElementCuttingSettingsViewModel = new StraightElementCuttingSettingsViewModel();
        }
        #region IConcurrentAutomaticTraceRoutingViewModel Members

        public event PropertyChangedEventHandler? PropertyChanged;
        public bool IsRoutingActive
        {
            get => _isRoutingActive;
            // The setter raises PropertyChanged on every assignment, even when the value does not
            // change.
            set
            {
                _isRoutingActive = value;
                OnPropertyChanged();
            }
        }

        public StraightElementCuttingSettingsViewModel StartAndEndStraightElementCuttingSettingsViewModel { get; }
        public ITraceRoutingProductsTreeViewModel AvailableTraceRoutingProductsViewModel { get; }
        public IJointElementsSelectionProfilesViewModel JointElementsSelectionProfilesViewModel => _jointElementsSelectionProfilesViewModel;

        /// <summary>
        /// The steps run in a fixed order: validate the terminals, search for routes, show the
        /// variant window, then insert the chosen variant. Each step stops the method early if it
        /// produces nothing usable.
        /// </summary>
        public async CadTask GetTraceRoutesAndAskToSelectOneVariantAsync(
            CadCommandEnvironmentProvider commandEnvironmentProvider,
            ProjectDocumentCommandParameters commandParameters,
            AutomaticTraceRouteTerminalConnections terminalConnections,
            AutomaticTraceParameters traceParameters)
        {
            Guard.ThrowIf.Argument.IsNull(commandEnvironmentProvider, nameof(commandEnvironmentProvider));
            Guard.ThrowIf.Argument.IsNull(commandParameters, nameof(commandParameters));
            Guard.ThrowIf.Argument.IsNull(terminalConnections, nameof(terminalConnections));
            Guard.ThrowIf.Argument.IsNull(traceParameters, nameof(traceParameters));
            // An invalid start/end combination is reported as a warning and no search is started.
            if (!TryGetTraceRoutesParameters(terminalConnections, out var traceRoutesParameters, out var error))
            {
                _eventPublisher.PublishNotification(error, NotificationLevel.Warning);
                return;
            }
            var (traceRoutesForVariants, operationCancelled) = await GetTraceRoutesAsync(
                terminalConnections,
                traceRoutesParameters);
            // An empty list means either no route was found or the search was cancelled. The
            // message box appears only in the first case; for example, a cancelled search
            // returning zero routes ends silently.
            if (traceRoutesForVariants.IsEmpty)
            {
                if (!operationCancelled)
                    _modalWindowService.ShowMessageBox(
                        Strings.FailedToConnectObjectsByTrace,
                        Strings.Warning,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                return;
            }
            // The child lifetime owns the selection view model built from it. It is disposed when
            // the method returns, which happens after the insert step has finished.
            using var lifetime = _lifetime.CreateLifetime();
            var selectTraceVariantViewModel = _selectTraceVariantViewModelFactory.Create(
                lifetime,
                traceRoutesForVariants,
                _routeTraceInfo,
                commandEnvironmentProvider,
                commandParameters);
            var selectTraceVariantWin = new SelectAutomaticTraceVariantWindow(selectTraceVariantViewModel, _traceVariantComparerProvider, _rootWindowHandleProvider);
            // The insert step runs after this call returns and reads the user's choice from the
            // view model the window was given.
            _nonModalWindowService.ShowOnOwnerAndWaitUntilClose(selectTraceVariantWin);
            await InsertSelectedTraceVariantIfNecessaryAsync(selectTraceVariantViewModel, traceParameters, commandParameters);
        }
        #endregion

        /// <summary>
        /// Wraps the provider call so that callers get the routes together with a flag telling
        /// whether the search was cancelled.
        /// </summary>
        private async CadTask<AutomaticTraceRoutesGettingResult> GetTraceRoutesAsync(AutomaticTraceRouteTerminalConnections terminalConnections, AutomaticTraceRoutesParameters traceRoutesParameters)
        {
            using var cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = cancellationTokenSource.Token;
            // The checked product ids are captured once before the await. They are used both as
            // the explicit allow-list filter and as a separate argument, so both always see the
            // same selection.
            var selectedProductTypeIds = AvailableTraceRoutingProductsViewModel.GetCheckedProductIds();
            // The token source is passed to ContinueOnCadThread, and cancellation is read from its
            // token after the await. A cancelled search can therefore still return a route list,
            // usually empty, instead of throwing. The using block disposes the source only after
            // that flag has been read.
            // The checked straight sections are the only straight elements allowed, and the checked joint elements the
            // only joint elements.
            var traceRoutes = await _traceRoutesProvider.ProvideRoutesAsync(terminalConnections, traceRoutesParameters,
                                                            RoutedProductFilter.AnyProductAllowed.AddExplicitlyAllowedProductsFiltering(selectedProductTypeIds),
                                                            selectedProductTypeIds, cancellationToken)
                                                        .ContinueOnCadThread(cancellationTokenSource);
            // The cancellation flag is read here, while the token source is still alive, and
            // travels with the routes so the caller can tell cancellation apart from failure.
            return new AutomaticTraceRoutesGettingResult(traceRoutes, cancellationToken.IsCancellationRequested);
        }

        /// <summary>
        /// Invoked by the selection profiles view model; re-applies its current ProductFilter to
        /// the product tree.
        /// </summary>
        private void UpdateAvailableProducts()
        {
            AvailableTraceRoutingProductsViewModel.UpdateProducts(_jointElementsSelectionProfilesViewModel.ProductFilter);
        }

        /// <summary>
        /// Returns false with a localized error, or true with parameters. Example: start and end on
        /// the same TraceId with cutting off and neither point a transverse incut point gives true.
        /// The same loop with cutting on, or with either point a transverse incut point, gives
        /// false.
        /// </summary>
        private bool TryGetTraceRoutesParameters(AutomaticTraceRouteTerminalConnections terminalConnections, [NotNullWhen(true)] out AutomaticTraceRoutesParameters? traceRoutesParameters,
            [NotNullWhen(false)] out string? error)
        {
            // Cleared up front so the out parameter is null on the failure path, which matches the
            // NotNullWhen(true) contract.
            traceRoutesParameters = null;
            // Both connections having the same TraceId counts as a loop on a single object.
            var isLoopOnOneObject = terminalConnections.StartConnection.TraceId == terminalConnections.EndConnection.TraceId;
            var cutToNearestBoundary = StartAndEndStraightElementCuttingSettingsViewModel.CutToNearestBoundary;
            if (isLoopOnOneObject)
            {
                if (cutToNearestBoundary || terminalConnections.StartConnection.IsTransverseIncutPoint() || terminalConnections.EndConnection.IsTransverseIncutPoint())
                {
                    error = Strings.TheStartAndEndConnectionPointsMustBelongToDistinctObjects;
                    return false;
                }
            }
            // When cutting is off, the distance passed on is null, whatever value the settings
            // view model holds.
            var preservedDistanceFromConnectionToBoundary = cutToNearestBoundary
                ? StartAndEndStraightElementCuttingSettingsViewModel.PreservedDistanceFromConnectionToBoundary
                : (Length?)null;
            traceRoutesParameters = new AutomaticTraceRoutesParameters(MaxTraceRoutesCount, preservedDistanceFromConnectionToBoundary);
            error = null;
            return true;
        }

        /// <summary>
        /// Does nothing if the user cancelled the selection. Otherwise it sends one insert command
        /// for the selected variant's route and publishes any command error as a warning instead of
        /// throwing.
        /// </summary>
        private async CadTask InsertSelectedTraceVariantIfNecessaryAsync(IConcurrentSelectAutomaticTraceVariantViewModel selectTraceVariantViewModel, AutomaticTraceParameters traceParameters, ProjectDocumentCommandParameters commandParameters)
        {
            if (selectTraceVariantViewModel.IsSelectionCanceled)
                return;
            // The command carries the route together with the system and construction from the
            // trace parameters, and the view id and product id from the command parameters.
            var command = new Editor.Pipe.Events.InsertAutomaticTraceRouteCommand(
                selectTraceVariantViewModel.SelectedTraceVariant.TraceRoute,
                traceParameters.SystemAndConstruction,
                commandParameters.ViewId,
                commandParameters.ProductId);
            // Execution resumes through ContinueOnCadThread before the command output is handled
            // and any notification is published.
            var commandResult = await _commandsClient.ExecuteCommandAsync(command)
                                                     .ContinueOnCadThread();
            commandResult.HandleCommandOutput(error => _eventPublisher.PublishNotification(error, NotificationLevel.Warning));
        }

        /// <summary>
        /// CallerMemberName fills in the name of the calling member, for example "IsRoutingActive"
        /// when called from that setter.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Pairs the route list with the cancellation flag.
        /// GetTraceRoutesAndAskToSelectOneVariantAsync deconstructs it into its two values.
        /// </summary>
        private readonly record struct AutomaticTraceRoutesGettingResult(ConstantList<AutomaticTraceRoute> TraceRoutes, bool IsOperationCancelled);
    }
}
