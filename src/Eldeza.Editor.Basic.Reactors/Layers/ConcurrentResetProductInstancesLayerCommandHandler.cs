/*
 * Removes user-defined layer assignments for a set of product instances from one view, inside a
 * single write transaction labelled ResetInstancesLayer. Each IProductInstanceUserDefinedLayer
 * family of the view whose facade names an instance in the command's ids is removed. The output is
 * always the default EmptyOutput, and the returned flag is the one from the transaction call.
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
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.Editor.Basic.Reactors.Layers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentResetProductInstancesLayerCommandHandler
    : IConcurrentRepositoryCommandHandler<EmptyOutput, ResetProductInstancesLayerCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentResetProductInstancesLayerCommandHandler(IConcurrentRepository repository)
    {
        _ = Guard.ThrowIf.Argument.IsNull(repository);
        _repository = repository;
    }

    public bool TryHandle(ResetProductInstancesLayerCommand input, [MaybeNullWhen(returnValue: false)] out EmptyOutput output)
    {
        _ = Guard.ThrowIf.Argument.IsNull(input);

        // Set before the transaction so the out parameter has a value on every return path.
        output = default;

        return _repository.TryExecuteTransaction(writeTransaction =>
        {
            if (!writeTransaction.TryGetProductView(input.ViewId, out var view))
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
                return;
            }

            // The families are copied into a list first, so the loop walks a fixed snapshot while
            // families are removed from the view.
            var layersFamiliesToRemove = view
                .GetPredefinedFamilies<IProductInstanceUserDefinedLayer>()
                .ToList();

            foreach (var layerFamily in layersFamiliesToRemove)
            {
                var layerInfo = layerFamily.Facade();

                // Every family naming a listed instance is removed, including several families for
                // the same instance.
                if (input.ProductInstanceIds.Contains(layerInfo.ProductInstanceId))
                {
                    view.RemoveFamily(layerFamily.Id);
                }
            }
        },
        TransactionDescription.ResetInstancesLayer);
    }
}
