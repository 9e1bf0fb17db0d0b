/*
 * Analyzes, for one host product, which of the requested objects are bound to constructions that
 * lie outside the host product's construction tree, and groups those objects by their
 * construction. TryExecute reads the host product and reports a tree absence when the product has
 * no root construction. Otherwise GroupByBoundConstruction runs each object id through
 * TryReadBindingOutsideTree. BuildGroup then turns each group into its bound objects, the name of
 * the construction's top instance when that instance is not itself a construction, and a level
 * chosen by height from the levels collected over the tree. The result also carries the
 * constructions of the tree that can take a binding.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Resources = Eldeza.Constructions.CommandHandlers.Resources.Strings;

namespace Eldeza.Constructions.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentAnalyzeConstructionBindingsOutsideTreeCommandHandler
    : ConcurrentFallibleReadCommandHandler<ConstructionBindingsOutsideTreeAnalysis,
        AnalyzeConstructionBindingsOutsideTreeCommand>
{
    #region Public Constructors

    public ConcurrentAnalyzeConstructionBindingsOutsideTreeCommandHandler(IConcurrentRepository repository)
        : base(repository)
    {
        ThrowIf.Argument.IsNull(repository);
    }

    #endregion

    #region ConcurrentFallibleReadCommandHandler<,> Implementation

    /// <summary>
    /// Returns true with an analysis for any readable host product, whether it has no tree, no
    /// qualifying objects or some groups. Returns false only when ProductsForBindingAndMapping
    /// cannot read the host product, and then passes on its messages.
    /// </summary>
    protected override bool TryExecute(
        AnalyzeConstructionBindingsOutsideTreeCommand command,
        IRepositoryReadAccess readAccess,
        [MaybeNullWhen(false)] out ConstructionBindingsOutsideTreeAnalysis output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        ThrowIf.Argument.IsNull(command);
        ThrowIf.Argument.IsNull(readAccess);

        // output has to be assigned before the early return on a failed read.
        output = null;

        if (!ProductsForBindingAndMapping.TryRead(readAccess, command.HostProductId, out IReadOnlyProduct? hostProduct,
                out errorMessages))
        {
            return false;
        }

        // A product without a root construction is not an error: the result records why the tree
        // is missing, as determined from the product itself.
        if (!ConstructionNavigation.TryGetRootConstruction(hostProduct, out IReadOnlyProductInstance? rootConstruction))
        {
            ConstructionTreeAbsence absence = ConstructionTreeAbsences.DetermineTreeAbsence(hostProduct);

            output = ConstructionBindingsOutsideTreeAnalysis.WithoutTree(absence);

            return true;
        }

        var groupsByConstruction = GroupByBoundConstruction(readAccess, hostProduct, command.ObjectIds);

        // When no requested object qualifies, the tree is not walked and both lists are empty, so
        // no binding candidates are offered either.
        if (groupsByConstruction.Count == 0)
        {
            output = new ConstructionBindingsOutsideTreeAnalysis(
                ConstantList<ConstructionBindingOutsideTreeGroup>.Empty,
                ConstantList<ConstructionCandidate>.Empty);

            return true;
        }

        var constructionsInTree = ConstructionNavigation.SelectConstructionsInTree(rootConstruction);

        // The levels that BuildGroup searches by height come only from the constructions in the
        // tree.
        var levelsByHeight = LevelsByHeight.Collect(readAccess, constructionsInTree);

        // The builder is sized to the number of groups, with one entry per bound construction in
        // the dictionary's enumeration order.
        var groupBuilder =
            ConstantList.CreateBuilder<ConstructionBindingOutsideTreeGroup>(groupsByConstruction.Count);

        foreach (var (boundConstructionId, boundInstances) in groupsByConstruction)
        {
            groupBuilder.Add(BuildGroup(readAccess, hostProduct, levelsByHeight, boundConstructionId, boundInstances));
        }

        output = new ConstructionBindingsOutsideTreeAnalysis(
            groupBuilder.MoveToConstant(),
            ConstructionCandidates.SelectBindingCandidates(constructionsInTree));

        return true;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Within a group, objects keep the order in which objectIds enumerates them. A construction
    /// key gets its list on its first qualifying object, so no empty list is ever stored. Example:
    /// objects A and C bound to construction K and B bound to L give {K: [A, C], L: [B]}.
    /// </summary>
    private static Dictionary<ProductInstanceId, List<IReadOnlyProductInstance>> GroupByBoundConstruction(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct hostProduct,
        ConstantSet<ProductInstanceId> objectIds)
    {
        var groupsByConstruction = new Dictionary<ProductInstanceId, List<IReadOnlyProductInstance>>();

        foreach (var objectId in objectIds)
        {
            if (TryReadBindingOutsideTree(readAccess, hostProduct, objectId, out IReadOnlyProductInstance? instance,
                    out ProductInstanceId boundConstructionId))
            {
                if (!groupsByConstruction.TryGetValue(boundConstructionId, out List<IReadOnlyProductInstance>? instances))
                {
                    instances = new List<IReadOnlyProductInstance>();

                    groupsByConstruction.Add(boundConstructionId, instances);
                }

                instances.Add(instance);
            }
        }

        return groupsByConstruction;
    }

    /// <summary>
    /// Returns true only when every filter passes: the object belongs to the host product's model
    /// and can be read, its product is bindable, its binding names a construction, it has no
    /// inherited binding, no bound owner is found for it in the host product, and the bound
    /// construction is not found in the tree.
    /// </summary>
    private static bool TryReadBindingOutsideTree(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct hostProduct,
        ProductInstanceId objectId,
        [MaybeNullWhen(false)] out IReadOnlyProductInstance boundInstance,
        out ProductInstanceId boundConstructionId)
    {
        boundConstructionId = ProductInstanceId.Empty;

        // The model check runs before the read, so ids from another model are rejected without
        // touching the repository.
        if (objectId.TopObjectId.ModelId != hostProduct.Id.ModelId
            || !readAccess.TryGetProductInstance(objectId, out boundInstance))
        {
            boundInstance = null;

            return false;
        }

        if (!ConstructionNavigation.IsBindableProduct(boundInstance!.Product)
            || !ConstructionTreeObjects.TryGetConstructionFromBinding(boundInstance, out boundConstructionId))
        {
            return false;
        }

        var inheritedBindingId = ProductInstanceId.Empty;

        // An object whose binding is inherited is not reported on its own.
        if (ConstructionBindings.TryGetInheritedBinding(boundInstance, out inheritedBindingId))
        {
            return false;
        }

        var unusedOwner = ProductInstanceId.Empty;
        IReadOnlyProductInstance? unusedBoundInstance = null;

        // Only whether an owner is found matters; the found instance and owner ids are discarded.
        if (ConstructionTreeObjects.TryFindBoundOwner(hostProduct, objectId, out unusedBoundInstance, out unusedOwner))
        {
            return false;
        }

        // This last test decides: if the host's tree contains the bound construction, the binding
        // is inside the tree and the object is not reported.
        return !ConstructionNavigation.TryGetConstructionInTree(hostProduct, boundConstructionId,
            out _);
    }

    /// <summary>
    /// Each bound instance becomes a BoundObject with its id and instance name, in list order. The
    /// top name and the target level stay None when their lookups fail.
    /// </summary>
    private static ConstructionBindingOutsideTreeGroup BuildGroup(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct hostProduct,
        LevelsByHeight levelsByHeight,
        ProductInstanceId boundConstructionId,
        List<IReadOnlyProductInstance> boundInstances)
    {
        var boundObjectsBuilder = ConstantList.CreateBuilder<BoundObject>(boundInstances.Count);

        foreach (IReadOnlyProductInstance boundInstance in boundInstances)
        {
            boundObjectsBuilder.Add(new BoundObject(boundInstance.Id, boundInstance.GetProductInstanceName()));
        }

        Optional<string> boundTopName = TryFindTopInstance(hostProduct, boundConstructionId, out IReadOnlyProductInstance? topInstance)
            ? (Optional<string>)topInstance.GetProductInstanceName()
            : Optional<string>.None;

        Optional<ProductInstanceId> targetLevelId =
            TryFindLevelByHeight(readAccess, levelsByHeight, boundInstances, out ProductInstanceId level)
                ? (Optional<ProductInstanceId>)level
                : Optional<ProductInstanceId>.None;

        return new ConstructionBindingOutsideTreeGroup(
            boundConstructionId,
            boundObjectsBuilder.MoveToConstant(),
            boundTopName,
            targetLevelId);
    }

    /// <summary>
    /// Looks up the construction in the host product, then takes the direct nested instance named
    /// by the top of the construction id. Returns false when the construction is not found or when
    /// that instance's product itself contains construction families.
    /// </summary>
    private static bool TryFindTopInstance(
        IReadOnlyProduct hostProduct,
        ProductInstanceId constructionId,
        [MaybeNullWhen(false)] out IReadOnlyProductInstance topInstance)
    {
        topInstance = null;

        if (!ConstructionNavigation.TryFindConstruction(hostProduct, constructionId, out IReadOnlyProductInstance? construction))
        {
            return false;
        }

        RepositoryObjectId topInstanceId = constructionId.TopObjectId;

        // The guard states that a found construction's top instance is a direct nested instance of
        // the host product, and the code below relies on that lookup having succeeded.
        Guard.ThrowIf.Invariant.Failed(
            hostProduct.TryGetDirectNestedInstance(topInstanceId, out IReadOnlyProductInstance? instance),
            "The top instance of a found construction belongs to the product");

        if (instance.Product.ContainsPredefinedFamilies<IConstruction>())
        {
            return false;
        }

        topInstance = instance;

        return true;
    }

    /// <summary>
    /// Computes the object's height in its root product's coordinates as the Z of the accumulated
    /// translation. Returns false, leaving height at Zero, when any instance along the chain cannot
    /// be read or has no space graphic model.
    /// </summary>
    private static bool TryReadHeightInProduct(
        IRepositoryReadAccess readAccess,
        ProductInstanceId objectId,
        out Prisarix.Common.InternationalSystemOfUnits.Meter height)
    {
        // Turn the coordinates of the analyzed object into the coordinates of its root product
        // by the transformations of each included product instance: the instance that hosts the
        // object first, then its own hosts, and so on up to the root.
        height = Prisarix.Common.InternationalSystemOfUnits.Meter.Zero;

        var toRootTransformation = Prisarix.Common.ValueObjects.Common.TransformationMatrix.Identity;

        ProductInstanceId includedInstanceId = objectId;

        while (true)
        {
            if (!readAccess.TryGetProductInstance(includedInstanceId, out IReadOnlyProductInstance? instance)
                || !instance.TryGetPredefinedFacade(out ISpaceGraphicModel? graphicModel))
            {
                return false;
            }

            // Each host's transformation is multiplied on the left, so the object's own
            // transformation is applied first. With translations only, an object 0.5 m above its
            // host, where the host is placed 3 m up, gives Z = 3.5 m.
            toRootTransformation = graphicModel.Transformation * toRootTransformation;

            // An id with an empty context belongs to the outermost instance, so its transformation
            // is the last one applied.
            if (includedInstanceId.IsContextEmpty)
            {
                break;
            }

            // GetBottomInstanceId steps to the next host in the chain.
            includedInstanceId = includedInstanceId.GetBottomInstanceId();
        }

        height = toRootTransformation.Translation.Z;

        return true;
    }

    #endregion
}
