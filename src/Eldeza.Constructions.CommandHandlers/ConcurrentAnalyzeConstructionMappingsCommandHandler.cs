/*
 * Checks, for one host product, whether each requested instance can be mapped to a construction in
 * the host's construction tree, and lists host instances of the analyzed products that already
 * carry a mapping. TryExecute reads the host and, when a root construction exists, builds one
 * ConstructionMappingAnalyzer that AnalyzeInstance uses for every requested id. AnalyzeInstance
 * sorts each id into an unavailable, not-mappable or analyzed entry. The products of analyzed
 * entries are gathered during the loop, and SelectMappedInstances runs only once the loop has
 * finished. In the shown code, a failed host read is the only path that returns false.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Resources = Eldeza.Constructions.CommandHandlers.Resources.Strings;

namespace Eldeza.Constructions.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAnalyzeConstructionMappingsCommandHandler
    : ConcurrentFallibleReadCommandHandler<ConstructionMappingsAnalysis, AnalyzeConstructionMappingsCommand>
{
    #region Public Constructors

    public ConcurrentAnalyzeConstructionMappingsCommandHandler(IConcurrentRepository repository)
        : base(repository)
    {
        ThrowIf.Argument.IsNull(repository);
    }

    #endregion

    #region ConcurrentFallibleReadCommandHandler<,> Implementation

    /// <summary>
    /// Each requested instance gets its own entry, in input order, and failures are recorded per
    /// instance instead of failing the whole command. A missing tree is still a successful result.
    /// </summary>
    protected override bool TryExecute(
        AnalyzeConstructionMappingsCommand command,
        IRepositoryReadAccess readAccess,
        [MaybeNullWhen(false)] out ConstructionMappingsAnalysis output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        ThrowIf.Argument.IsNull(command);
        ThrowIf.Argument.IsNull(readAccess);

        // The output is cleared first so that it is assigned on the early failure return, where
        // errorMessages comes from TryRead.
        output = null;

        if (!ProductsForBindingAndMapping.TryRead(readAccess, command.HostProductId, out IReadOnlyProduct? hostProduct,
                out errorMessages))
        {
            return false;
        }

        // Without a tree no requested id is read or checked, so unreadable or foreign ids get no
        // entries of their own in this result.
        if (!ConstructionNavigation.TryGetRootConstruction(hostProduct, out IReadOnlyProductInstance? rootConstruction))
        {
            ConstructionTreeAbsence absence = ConstructionTreeAbsences.DetermineTreeAbsence(hostProduct);

            output = ConstructionMappingsAnalysis.WithoutTree(absence);

            return true;
        }

        // A single analyzer is shared by all instances, so it is built from the root construction
        // only once.
        var analyzer = new ConstructionMappingAnalyzer(readAccess, hostProduct, rootConstruction);

        // The capacity is the request count because each id adds exactly one entry, whatever its
        // outcome.
        var instanceAnalysesBuilder =
            ConstantList.CreateBuilder<InstanceConstructionMappingAnalysis>(command.InstanceToMapIds.Count);

        // Products are collected only from instances that were actually analyzed, so
        // already-mapped instances are listed only for products that can appear in this result.
        HashSet<ProductId> analyzedProducts = new();

        foreach (ProductInstanceId instanceToMapId in command.InstanceToMapIds)
        {
            InstanceConstructionMappingAnalysis analysis =
                AnalyzeInstance(readAccess, hostProduct, analyzer, instanceToMapId);

            instanceAnalysesBuilder.Add(analysis);

            // Only entries that yield an analysis add a product, and the set keeps each product
            // once. For example, three analyzed instances of the same product add one key.
            if (analysis.TryGetAnalysis(out ConstructionMappingAnalysis? productAnalysis))
            {
                analyzedProducts.Add(productAnalysis.Product);
            }
        }

        // This call needs the complete product set, so it comes after the loop. If no instance was
        // analyzed, the set is empty and so is the returned list.
        ConstantList<MappedInstance> alreadyMappedInstances = SelectMappedInstances(hostProduct, analyzedProducts);

        output = new ConstructionMappingsAnalysis(instanceAnalysesBuilder.MoveToConstant(),
            alreadyMappedInstances);

        return true;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Scans only the host's direct nested instances. Instances of analyzed products that already
    /// carry a mapping are reported so that existing mappings can be shown next to the new
    /// analysis.
    /// </summary>
    private static ConstantList<MappedInstance> SelectMappedInstances(
        IReadOnlyProduct hostProduct,
        HashSet<ProductId> analyzedProducts)
    {
        var mappedInstancesBuilder = ConstantList.CreateBuilder<MappedInstance>();

        foreach (IReadOnlyProductInstance instance in hostProduct.NestedInstances)
        {
            ProductId productId = instance.Product.Id;

            // Product membership is tested first, so a mapping is looked up only on instances of
            // analyzed products.
            if (analyzedProducts.Contains(productId)
                && ConstructionMappings.TryGetConstructionFromMapping(instance, out ProductInstanceId mappedConstructionId))
            {
                string instanceName = instance.GetProductInstanceName();

                var mappedInstance = new MappedInstance(instance.Id, instanceName, productId,
                    mappedConstructionId);

                mappedInstancesBuilder.Add(mappedInstance);
            }
        }

        return mappedInstancesBuilder.MoveToConstant();
    }

    private static InstanceConstructionMappingAnalysis AnalyzeInstance(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct hostProduct,
        ConstructionMappingAnalyzer analyzer,
        ProductInstanceId instanceToMapId)
    {
        // The order of the checks sets the reported reason: an unreadable instance first, then one
        // from a foreign model, then one that cannot be mapped.
        if (!readAccess.TryGetProductInstance(instanceToMapId, out IReadOnlyProductInstance? instanceToMap))
        {
            // An unreadable instance has no name to report, so its entry carries only the id and
            // the reason.
            return InstanceConstructionMappingAnalysis.Unavailable(instanceToMapId, Resources.Strings.ObjectUnavailable);
        }

        // A readable instance can still come from another model. Such an instance is compared by
        // model id and reported as not mappable, with its name.
        bool belongsToHost = instanceToMapId.TopObjectId.ModelId == hostProduct.Id.ModelId;

        if (!belongsToHost)
        {
            return InstanceConstructionMappingAnalysis.NotMappable(instanceToMapId,
                instanceToMap.GetProductInstanceName(),
                Eldeza.Constructions.Resources.Strings.InstanceToMapDoesNotBelongToHostProduct);
        }

        // The facade owner found here is passed on to Analyze, so mappability is checked once per
        // instance.
        if (!ConstructionMappingAnalyzer.CanBeMapped(instanceToMap, out IReadOnlyProductInstance? facadeOwner,
                out string rejectionReason))
        {
            return InstanceConstructionMappingAnalysis.NotMappable(instanceToMapId,
                instanceToMap.GetProductInstanceName(), rejectionReason);
        }

        ConstructionMappingAnalysis mappingAnalysis = analyzer.Analyze(instanceToMap, facadeOwner);

        return InstanceConstructionMappingAnalysis.Analyzed(instanceToMapId, mappingAnalysis);
    }

    #endregion
}
