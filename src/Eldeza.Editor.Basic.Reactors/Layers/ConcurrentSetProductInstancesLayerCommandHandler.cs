/*
 * Applies batches of layer-change events to the user-defined layer records on views, in one write
 * transaction labelled SetInstancesLayer. Events are grouped by view id. For each view found, the
 * view's IProductInstanceUserDefinedLayer families are snapshotted. For each event, the first
 * family naming the event's instance is renamed and any further families for that instance are
 * removed; if there was none, a new family is added. Missing views are skipped.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Layers;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.Editor.Basic.Reactors.Layers;

/// <summary>
/// One instance per project lifetime scope, using the project's repository.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSetProductInstancesLayerCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, SetProductInstancesLayerCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentSetProductInstancesLayerCommandHandler(IConcurrentRepository repository)
    {
        _ = Guard.ThrowIf.Argument.IsNull(repository);
        _repository = repository;
    }

    public bool TryHandle(SetProductInstancesLayerCommand input, [MaybeNullWhen(returnValue: false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        _ = Guard.ThrowIf.Argument.IsNull(input);

        // The output is a success value in every case; only the returned flag reflects the
        // transaction.
        output = FallibleCommandOutput.Success();

        // GroupBy is deferred, so the grouping runs when the transaction body enumerates it.
        // Within each view, events keep their input order.
        var eventArgsGroupsByView = input.LayerChangedEvents.AsEnumerable().GroupBy(layerChangedArgs => layerChangedArgs.ViewId);

        return _repository.TryExecuteTransaction(writeTransaction =>
        {
            foreach (var viewGroup in eventArgsGroupsByView)
            {
                if (!writeTransaction.TryGetProductView(viewGroup.Key, out var view))
                {
                    // There
                    // are
                    // no
                    // information
                    // about
                    // layers
                    // for
                    // deleted
                    // views.
                    continue;
                }

                // The snapshot is taken once per view. Families added later in this loop are not
                // in it. For example, two events in one batch for an instance with no record each
                // add a new family.
                var familiesInfo = view
                    .GetPredefinedFamilies<IProductInstanceUserDefinedLayer>()
                    .ToConstantList();

                foreach (var layerArgs in viewGroup)
                {
                    // Stays true until a matching family is found. After that it marks further
                    // matches as extra copies to remove. If it is still true after the loop, a new
                    // family is created.
                    var isFirstInfo = true;

                    foreach (var familyInfo in familiesInfo)
                    {
                        if (familyInfo.Facade().ProductInstanceId != layerArgs.ProductInstanceId)
                        {
                            continue;
                        }

                        if (isFirstInfo)
                        {
                            // Only the layer name is changed; the family keeps its instance id.
                            _ = familyInfo
                                .EditableFacade()
                                .SetProperty(layer => layer.LayerName, layerArgs.LayerName);

                            isFirstInfo = false;

                            continue;
                        }

                        // There
                        // are
                        // no
                        // business
                        // logic
                        // support
                        // for
                        // multiple
                        // predefined- family
                        // hierarchy
                        // with
                        // the
                        // same
                        // model- within
                        // -model
                        // relation, host-guest
                        // product
                        // instances.
                        view.RemoveFamily(familyInfo.Id);
                    }

                    // No record for this instance existed in the view, so a new one is added with
                    // both the instance id and the layer name set.
                    if (isFirstInfo)
                    {
                        _ = view
                            .AddPredefinedFamily<IProductInstanceUserDefinedLayer>()
                            .EditableFacade()
                            .SetProperty(layer => layer.ProductInstanceId, layerArgs.ProductInstanceId)
                            .SetProperty(layer => layer.LayerName, layerArgs.LayerName);
                    }
                }
            }
        },
        TransactionDescription.SetInstancesLayer);
    }
}
