/*
 * Builds a preview session over several trace variants. Each build result that holds drawing data
 * becomes a view representation, created and invalidated by the representation creator, and is
 * then wrapped in a temporary view mediator. All representations and the session share one
 * PredefinedDatabaseProvider built from the given database. The session also keeps the command
 * environment provider.
 */
using Eldeza.CadCommands;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Eldeza.AutomaticTraceRouting.BasicData;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAutomaticTracePreviewSessionCreator : IConcurrentAutomaticTracePreviewSessionCreator
{
    private readonly IConcurrentAutomaticTraceViewRepresentationCreator _traceViewRepresentationCreator;
    private readonly IConcurrentTemporaryViewRepresentationMediatorFactory _viewRepresentationMediatorFactory;

    public ConcurrentAutomaticTracePreviewSessionCreator(
        IConcurrentAutomaticTraceViewRepresentationCreator traceViewRepresentationCreator,
        IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory)
    {
        ThrowIf.Argument.IsNull(traceViewRepresentationCreator);
        ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory);

        _traceViewRepresentationCreator = traceViewRepresentationCreator;
        _viewRepresentationMediatorFactory = viewRepresentationMediatorFactory;
    }

    public IAutomaticTracePreviewSession Create(
        CadCommandEnvironmentProvider commandEnvironmentProvider,
        ConstantList<AutomaticTraceDrawingDataBuildResult> traceDrawingDataBuildResults,
        CadDatabaseCookie database,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        ThrowIf.Argument.IsNull(commandEnvironmentProvider);
        // ConstantList is a struct, so a default instance is rejected through IsValid instead of
        // by a null check.
        ThrowIf.Argument.IsStructNotInitialized(traceDrawingDataBuildResults.IsValid);
        ThrowIf.Argument.IsNull(database);
        ThrowIf.Argument.IsNull(dwgViewDataEntry);

        // Created once here and passed both to every representation and to the session, so all of
        // them use the same database provider instance.
        var databaseProvider = new PredefinedDatabaseProvider(database);
        var viewRepresentationMediators = CreateVariantsRepresentationsWithMediators(
            commandEnvironmentProvider.CadEnvironment, traceDrawingDataBuildResults, databaseProvider, dwgViewDataEntry);

        return new AutomaticTracePreviewSession(commandEnvironmentProvider, databaseProvider, viewRepresentationMediators);
    }

    private ConstantList<ITemporaryViewRepresentationMediator<IAutomaticTraceViewRepresentation>>
        CreateVariantsRepresentationsWithMediators(
            CadPlatform.CadEnvironment cadEnvironment,
            ConstantList<AutomaticTraceDrawingDataBuildResult> traceDrawingDataBuildResults,
            PredefinedDatabaseProvider databaseProvider,
            IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        // Capacity equals the number of build results, which is the most mediators this method can
        // produce.
        var viewRepresentationsBuilder = ConstantList.CreateBuilder<ITemporaryViewRepresentationMediator<IAutomaticTraceViewRepresentation>>(traceDrawingDataBuildResults.Count);
        // Declared outside the loop because TryGetDrawingData takes it by ref; the second out
        // value is discarded.
        AutomaticTraceDrawingData? drawingData = default;

        foreach (var traceDrawingDataBuildResult in traceDrawingDataBuildResults)
        {
            // Results without drawing data are skipped silently. From three build results of which
            // one fails, two mediators come back, so mediator positions need not match input
            // positions.
            if (traceDrawingDataBuildResult.TryGetDrawingData(ref drawingData, out _))
            {
                var representation = _traceViewRepresentationCreator.CreateAndInvalidate(cadEnvironment,
                    drawingData, databaseProvider, dwgViewDataEntry);

                // Each representation has already been invalidated by the time its mediator is
                // created.
                var mediator = _viewRepresentationMediatorFactory.Create(representation);

                viewRepresentationsBuilder.Add(mediator);
            }
        }

        return viewRepresentationsBuilder.MoveToConstant();
    }
}
