/*
 * Produces up to a requested number of automatic trace routes between two terminal connections.
 * ProvideRoutesAsync first maps the allowed straight-element products by their begin connection
 * point. It may then move each terminal connection through a repository command, and finally it
 * runs the search on the thread pool. There, the injected finder yields joint-element sequences
 * and the route builder turns each into a route until the limit is reached. The finder and builder
 * are created per instance from factories given the same lifetime and route trace info, and a
 * cancelled search yields an empty list instead of an exception.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.AutomaticTraceRouting.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAutomaticTraceRoutesProvider : IConcurrentAutomaticTraceRoutesProvider
{
    /// <summary>
    /// Sends repository commands; here it is used only to relocate terminal connections.
    /// </summary>
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentJointElementsSequencesFinder _jointElementsSequencesFinder;
    private readonly IConcurrentAutomaticTraceRouteBuilder _automaticTraceRouteBuilder;
    /// <summary>
    /// Catalog of straight-element products that is scanned to build the allowed-products map.
    /// </summary>
    private readonly TracesCatalog _straightElementsCatalog;
    
    public ConcurrentAutomaticTraceRoutesProvider(ILifetime lifetime, IConcurrentRepositoryCommandsClient commandsClient,
        IFactory<RouteTraceInfo, IConcurrentJointElementsSequencesFinder> jointElementsSequencesFinderFactory,
        IFactory<RouteTraceInfo, IConcurrentAutomaticTraceRouteBuilder> automaticTraceRouteBuilderFactory,
        RouteTraceInfo routeTraceInfo)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(jointElementsSequencesFinderFactory);
        Guard.ThrowIf.Argument.IsNull(automaticTraceRouteBuilderFactory);
        Guard.ThrowIf.Argument.IsNull(routeTraceInfo);

        _commandsClient = commandsClient;
        // Both collaborators are created through factories with this instance's lifetime and route
        // trace info rather than injected directly.
        _jointElementsSequencesFinder = jointElementsSequencesFinderFactory.Create(lifetime, routeTraceInfo);
        _automaticTraceRouteBuilder = automaticTraceRouteBuilderFactory.Create(lifetime, routeTraceInfo);
        _straightElementsCatalog = routeTraceInfo.TraceProductsInfo.TracesCatalog;
    }

    public async Task<ConstantList<AutomaticTraceRoute>> ProvideRoutesAsync(AutomaticTraceRouteTerminalConnections terminalConnections,
        AutomaticTraceRoutesParameters traceRoutesParameters, IRoutedProductFilter straightElementsFilter,
        ConstantSet<ProductId> availableJointElementIds, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(terminalConnections);
        Guard.ThrowIf.Argument.IsNull(traceRoutesParameters);
        Guard.ThrowIf.Argument.IsNull(straightElementsFilter);
        Guard.ThrowIf.Argument.IsStructNotInitialized(availableJointElementIds.IsValid);

        var maxRoutesCount = traceRoutesParameters.MaxTraceRoutesCount;

        // A zero limit returns at once, before any product scan, repository command or search.
        if (maxRoutesCount == 0)
        {
            return ConstantList<AutomaticTraceRoute>.Empty;
        }

        var availableStraightElementProducts = GetAvailableStraightElementProducts(straightElementsFilter);
        var adjustedTerminalConnections = await AdjustTerminalConnectionsIfPossibleAsync(terminalConnections, traceRoutesParameters)
            .ConfigureAwait(false);

        try
        {
            // Sequence search and route building run synchronously, so they are moved to the
            // thread pool. The token can stop a task that hasn't started yet and is also passed on
            // to the finder.
            return await Task.Run(() =>
            {
                return ProvideRoutes(adjustedTerminalConnections, maxRoutesCount, availableStraightElementProducts,
                    availableJointElementIds, cancellationToken);

            }, cancellationToken).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            // Cancellation reaches the caller as an empty result, not as an exception.
            return ConstantList<AutomaticTraceRoute>.Empty;
        }
    }

    private ConstantDictionary<IConnectionPoint, ProductId> GetAvailableStraightElementProducts(IRoutedProductFilter straightElementsFilter)
    {
        // Keys compare by connection-point geometry, so products whose begin connection points are
        // geometrically equal share one key.
        var productsById = ConstantDictionary.CreateBuilder<IConnectionPoint, ProductId>(ConnectionPointGeometryEqualityComparer.Instance);

        foreach (var (productId, productInfo) in _straightElementsCatalog.TraceProductInfos)
        {
            if (straightElementsFilter.IsProductAllowed(productId))
            {
                // TryAdd keeps the first allowed product for each geometry and silently drops
                // later ones, so the catalog's enumeration order decides which product wins.
                productsById.TryAdd(productInfo.TraceProductDescription.Geometry.BeginConnectionPoint, productId);
            }
        }

        return productsById.MoveToConstant();
    }

    private async Task<AutomaticTraceRouteTerminalConnections> AdjustTerminalConnectionsIfPossibleAsync(
        AutomaticTraceRouteTerminalConnections terminalConnections, AutomaticTraceRoutesParameters traceRoutesParameters)
    {
        var preservedDistanceToBoundary = traceRoutesParameters.PreservedDistanceFromTerminalStraightElementConnectionsToBoundary;

        // Without a preserved distance, the terminals are used unchanged and no commands are sent.
        if (preservedDistanceToBoundary is null)
        {
            return terminalConnections;
        }

        // Start and end are relocated one after the other, each by its own command.
        var adjustedStartConnection = await RelocateToNearestBoundaryIfStraightElementEndpointAsync(terminalConnections.StartConnection, preservedDistanceToBoundary.Value)
            .ConfigureAwait(false);

        var adjustedEndConnection = await RelocateToNearestBoundaryIfStraightElementEndpointAsync(terminalConnections.EndConnection, preservedDistanceToBoundary.Value)
            .ConfigureAwait(false);

        return new AutomaticTraceRouteTerminalConnections(adjustedStartConnection, adjustedEndConnection);
    }

    private async Task<ConnectionForJointElement> RelocateToNearestBoundaryIfStraightElementEndpointAsync(
        ConnectionForJointElement connection, Length preservedDistanceToBoundary)
    {
        var relocatedToNearestBoundaryResult = await _commandsClient.ExecuteCommandAsync(new GetRelocatedToNearestBoundaryIfStraightElementEndpointCommand(connection, preservedDistanceToBoundary))
            .ConfigureAwait(false);

        // Falls back to the original connection when the command produced no output or its result
        // holds no data.
        return relocatedToNearestBoundaryResult.TryGetOutput(out var result)
            && result.TryGetData(out var adjustedConnection, out _)
            ? adjustedConnection
            : connection;
    }

    private ConstantList<AutomaticTraceRoute> ProvideRoutes(AutomaticTraceRouteTerminalConnections terminalConnections,
        UInt32 maxRoutesCount, ConstantDictionary<IConnectionPoint, ProductId> availableStraightElements,
        ConstantSet<ProductId> availableJointElementIds, CancellationToken cancellationToken)
    {
        // The token is passed to the finder, which is the only step in this method that receives
        // it.
        var jointElementsSequences = _jointElementsSequencesFinder.FindSequences(terminalConnections, availableJointElementIds, cancellationToken);

        var tracesBuilder = ConstantList.CreateBuilder<AutomaticTraceRoute>();

        foreach (var jointElementsSequence in jointElementsSequences)
        {
            if (_automaticTraceRouteBuilder.TryBuildRoute(terminalConnections, in jointElementsSequence, availableStraightElements, out var traceRoute))
            {
                // Routes that were built but have no elements are skipped and don't count toward
                // the limit.
                if (!traceRoute.Elements.IsEmpty)
                {
                    tracesBuilder.Add(traceRoute);

                    // Example: with a limit of 2, the loop stops right after the second non-empty
                    // route, and later sequences are never tried.
                    if (tracesBuilder.Count >= maxRoutesCount)
                    {
                        break;
                    }
                }
            }
        }

        return tracesBuilder.MoveToConstant();
    }
}
