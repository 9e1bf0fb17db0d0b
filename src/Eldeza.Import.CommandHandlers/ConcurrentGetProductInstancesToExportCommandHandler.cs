/*
 * Lists the product instances of a product that are offered for export, grouped under the id of
 * the composition they sit in, together with the set of system ids those instances use. A preorder
 * traversal carries the parent id down the tree, skips graphic and construction instances along
 * with everything below them, and fills a dictionary builder and a set builder. Both builders are
 * frozen into the returned ProductInstancesToExport.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Import.CommandHandlers;

[InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGetProductInstancesToExportCommandHandler :
    IConcurrentRepositoryCommandHandler<ProductInstancesToExport, GetProductInstancesToExportCommand>
{
    private readonly IConcurrentRepository _repository;
    private readonly IProductTraverser _productTraverser;

    public ConcurrentGetProductInstancesToExportCommandHandler(IConcurrentRepository repository,
        IProductTraverser productTraverser)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(productTraverser);

        _repository = repository;
        _productTraverser = productTraverser;
    }

    public bool TryHandle(GetProductInstancesToExportCommand input,
        [MaybeNullWhen(false)] out ProductInstancesToExport output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        // Set first so that the false return below leaves a defined null output.
        output = null;

        using var readConnection = _repository.ReadConnection();

        // Unlike a missing product in the export handler, this yields false with no message at
        // all.
        if (!readConnection.TryGetProduct(input.ProductId, out IReadOnlyProduct product))
        {
            return false;
        }

        // Keys are parent composition ids; each list keeps children in preorder visit order.
        var nestedProductInstances = ConstantDictionary
            .CreateBuilder<InstanceId, IReadOnlyList<ProductInstanceInfo>>();

        var usedSystemIds = ConstantSet.CreateBuilder<InstanceId>();

        // Traversal state is a tuple whose matrix is always identity; only Item2, the parent id,
        // is read.
        _productTraverser.PreorderTraversal(product,
            (TransformationMatrix.Identity, product.Id.AsUntyped()),
            traverseFlowController: new(
                (composition, parentInformation, builder) =>
                {
                    if (composition is not IReadOnlyProductInstance productInstance)
                    {
                        return builder.SetAdditionalDataToCurrentAndVisitNestedNodes((TransformationMatrix.Identity, composition.Id));
                    }

                    // Graphic and construction instances are dropped together with their whole
                    // subtree, so neither their children nor their system ids are collected.
                    if (productInstance.ContainsPredefinedFamilies<IGraphic>())
                    {
                        return builder.SkipCurrentWithNestedNodes();
                    }

                    if (productInstance.ContainsPredefinedFamilies<IConstruction>())
                    {
                        return builder.SkipCurrentWithNestedNodes();
                    }

                    // Instances without a system id are still listed; only the set of system ids
                    // is affected.
                    if (productInstance.TryGetSystemId(out var systemId))
                    {
                        usedSystemIds.Add(systemId);
                    }

                    (nestedProductInstances.GetOrAdd(parentInformation.Item2, () => new List<ProductInstanceInfo>()) as List<ProductInstanceInfo>).Add(
                        new ProductInstanceInfo(productInstance.Id, productInstance.GetProductInstanceName()));

                    // This instance's id becomes the parent key for its children: B under A is
                    // stored under A's id, and B's children under B's id. Top-level instances are
                    // keyed by the product's untyped id.
                    return builder.SetAdditionalDataToCurrentAndVisitNestedNodes((TransformationMatrix.Identity, composition.Id));
                }));

        // MoveToConstant turns both builders into the read-only collections held by the result.
        output = new ProductInstancesToExport(new ProductInfo(product.Id, product.GetProductName()), nestedProductInstances.MoveToConstant(), usedSystemIds.MoveToConstant());

        return true;
    }
}
