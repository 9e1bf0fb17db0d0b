/*
 * Reports which product instances of a view lie on a named user-defined layer. Inside one read
 * connection it gathers every instance id reachable from the view's model, nested ones included,
 * into a set. It then walks the view's IProductInstanceUserDefinedLayer facades and keeps those
 * whose instance is in the set and whose layer name matches without regard to case. It returns
 * true on every path that does not throw, and a missing view or product gives an empty list.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Layers;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.Layers;

/// <summary>
/// One instance per project lifetime scope, sharing the project's repository.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetInstancesByUserDefinedLayerCommandHandler
    : IConcurrentRepositoryCommandHandler<ConstantList<ProductInstanceId>, GetInstancesByUserDefinedLayerCommand>
{
    private readonly IConcurrentRepository _repository;

    public ConcurrentGetInstancesByUserDefinedLayerCommandHandler(IConcurrentRepository repository)
    {
        _ = Guard.ThrowIf.Argument.IsNull(repository);
        _repository = repository;
    }

    public bool TryHandle(
        GetInstancesByUserDefinedLayerCommand input,
        [MaybeNullWhen(returnValue: false)]
        out ConstantList<ProductInstanceId> output)
    {
        _ = Guard.ThrowIf.Argument.IsNull(input);

        var layerInstancesIds = ConstantList.CreateBuilder<ProductInstanceId>();

        using (var readConnection = _repository.ReadConnection())
        {
            // The product is looked up by the view's ModelId, so the set holds the instances of
            // the model that owns the view.
            if (!readConnection.TryGetProductView(input.ViewId, out var view)
                || !readConnection.TryGetProduct(input.ViewId.ModelId, out var product))
            {
                output = ConstantList<ProductInstanceId>.Empty;
                return true;
            }

            var instanceIds = ConstantSet.CreateBuilder<ProductInstanceId>();

            // The filter accepts every instance and depthSearch includes nested ones. The set
            // drops repeated ids.
            foreach (var instance in product.SelectProductInstances(
                new ProductInstancesFilter(_ => true, depthSearch: true)))
            {
                _ = instanceIds.Add(instance.Id);
            }

            var viewInstancesIds = instanceIds.MoveToConstant();

            foreach (var layerInfo in view.GetPredefinedFacades<IProductInstanceUserDefinedLayer>())
            {
                // When OnlyNestedInstances is set, layer records whose instance id has an empty
                // context are skipped.
                if (input.OnlyNestedInstances
                    && layerInfo.ProductInstanceId.IsContextEmpty)
                {
                    continue;
                }

                // Layer records for instances no longer in the model are ignored. Names compare
                // ordinally without regard to case, so "Walls" matches "WALLS".
                if (viewInstancesIds.Contains(layerInfo.ProductInstanceId)
                    && string.Equals(layerInfo.LayerName, input.LayerName, StringComparison.OrdinalIgnoreCase))
                {
                    layerInstancesIds.Add(layerInfo.ProductInstanceId);
                }
            }

            // Ids follow the order of the view's layer records, not the instance walk. Two
            // matching records for one instance would add that id twice.
            output = layerInstancesIds.MoveToConstant();
            return true;
        }
    }
}
