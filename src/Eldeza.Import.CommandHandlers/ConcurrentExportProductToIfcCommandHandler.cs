/*
 * Builds an IFC project transfer object for one product by walking the product's instance tree in
 * preorder and passing each product instance to a concurrent exporter. TryExecute finds the
 * product and the optional mapping profile, then creates the family building provider inside a
 * per-call lifetime. It hands the tree work to ExportProduct and finally checks the rule registry
 * that the traversal filled. One error collector is shared by the mapping registry, the profile
 * lookup, the builder and the export context, so a failed call returns every message gathered up
 * to that point. Rule conflicts between products fail the export only when a profile was selected.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcMapping;
using Eldeza.IfcMapping.DataBuilding;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;
using Eldeza.Import.CommandHandlers.Mapping;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using RepositoryCommandsResources = Eldeza.RepositoryCommands.Base.Resources.Strings;

namespace Eldeza.Import.CommandHandlers;

/// <summary>
/// Fields are assigned only in the constructor; errors, registries, caches and the builder are
/// created fresh in each TryExecute and ExportProduct call, so nothing from one export carries into
/// the next.
/// </summary>
[InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentExportProductToIfcCommandHandler :
    ConcurrentFallibleReadCommandHandler<IfcProjectDataTransferObject, ExportProductToIfcCommand>
{
    private readonly IProductTraverser _productTraverser;
    private readonly IIfcMapConfigLoader _ifcMapConfig;
    private readonly ILifetime _lifetime;
    /// <summary>
    /// Create is called with the per-export lifetime first, then the optional profile settings, the
    /// mapping registry and the read connection adapter.
    /// </summary>
    private readonly IFactory<
        Optional<IfcExportProfileSettings>,
        IIfcDefaultMappingRegistry,
        IRemoteProductInstanceWithEveryFamilyConnectionAdapter,
        IFamilyBuildingProvider
    > _familyBuildingProviderFactory;

    private readonly IConcurrentProductInstanceIfcExporter _concurrentProductInstanceIfcExporter;
    private readonly IIfcMappingProfileProvider _mappingProfileProvider;
    private readonly IInstanceClassTranslationRuleMessageCreator _instanceRuleMessageCreator;
    private readonly InstancePropertiesDeltaBuilder _propertiesDeltaBuilder;

    public ConcurrentExportProductToIfcCommandHandler(
        IConcurrentRepository concurrentRepository, 
        IProductTraverser productTraverser,
        ILifetime lifetime,
        IIfcMapConfigLoader ifcMapConfig,
        IFactory<
            Optional<IfcExportProfileSettings>,
            IIfcDefaultMappingRegistry,
            IRemoteProductInstanceWithEveryFamilyConnectionAdapter,
            IFamilyBuildingProvider
        > familyBuildingProviderFactory,
        IIfcMappingProfileProvider mappingProfileProvider,
        IConcurrentProductInstanceIfcExporter concurrentProductInstanceIfcExporter,
        IInstanceClassTranslationRuleMessageCreator instanceRuleMessageCreator,
        IConcurrentIfcPropertyProvider propertyProvider)
        : base(concurrentRepository)
    {
        Guard.ThrowIf.Argument.IsNull(familyBuildingProviderFactory);
        Guard.ThrowIf.Argument.IsNull(concurrentRepository);
        Guard.ThrowIf.Argument.IsNull(productTraverser);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(ifcMapConfig);
        Guard.ThrowIf.Argument.IsNull(mappingProfileProvider);
        Guard.ThrowIf.Argument.IsNull(concurrentProductInstanceIfcExporter);
        Guard.ThrowIf.Argument.IsNull(instanceRuleMessageCreator);
        Guard.ThrowIf.Argument.IsNull(propertyProvider);
            
        _productTraverser = productTraverser;
        _ifcMapConfig = ifcMapConfig;
        _familyBuildingProviderFactory = familyBuildingProviderFactory;
        _lifetime = lifetime;
        _mappingProfileProvider = mappingProfileProvider;
        _concurrentProductInstanceIfcExporter = concurrentProductInstanceIfcExporter;
        _instanceRuleMessageCreator = instanceRuleMessageCreator;
        // The property provider is used only to build this comparer and is not kept; the delta
        // builder is reused by every export that this instance handles.
        _propertiesDeltaBuilder = new InstancePropertiesDeltaBuilder(new ExportPropertyValueComparer(propertyProvider));
    }

    protected override bool TryExecute(ExportProductToIfcCommand command, IRepositoryReadAccess readAccess,
        [MaybeNullWhen(false)] out IfcProjectDataTransferObject output, [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        // Disposed when TryExecute returns on any path, including the early failures; the family
        // building provider is created within this lifetime.
        using var lifetimeOfExport = _lifetime.CreateLifetime();

        // A missing product yields one fixed resource message and skips the shared collector
        // entirely.
        if (!readAccess.TryGetProduct(command.ProductId, out var product))
        {
            output = null;
            errorMessages = new[] { RepositoryCommandsResources.CannotAccessProduct };
            return false;
        }

        // Shared by everything created below, so messages from mapping, profile lookup and
        // traversal end up in one list.
        var errors = new UniqueErrorsCollector();
        var ifcMappingRegistry = new IfcDefaultMappingRegistry(_ifcMapConfig, errors, readAccess);
        var ifcExportProfileSettings = Optional<IfcExportProfileSettings>.None;
        
        // Without a profile selection the settings stay None, and the different-rules check at the
        // end is skipped.
        if (command.ExportParameters.ProfileSelection.HasValue)
        {
            // On failure the lookup is expected to have added its reasons to errors, which are
            // returned as they stand.
            if (!_mappingProfileProvider.TryGetMappingProfileForExport(readAccess,
                    command.ExportParameters.ProfileSelection.Value, command.ExportParameters.IfcVersion,
                    errors, out var retrievedIfcExportProfileSettings))
            {
                output = null;
                errorMessages = errors.GetAll();
                
                return false;
            }
            
            ifcExportProfileSettings = retrievedIfcExportProfileSettings;
        }

        var readConnectionAdapter = new RepositoryReadConnectionAdapter(readAccess);
        var ifcFamilyBuildingProvider = _familyBuildingProviderFactory.Create(lifetimeOfExport, ifcExportProfileSettings,
            ifcMappingRegistry, readConnectionAdapter);
        var instanceRuleRegistry = new InstanceClassTranslationRuleRegistry();
        // ExportProduct always returns a transfer object; the messages it adds, such as merged
        // nestings or multiple rule matches, do not by themselves fail the command.
        var dataTransferObject = ExportProduct(readAccess, product, command.ExportParameters.IfcVersion, command.ExportParameters.ExcludedObjects,
            command.ExportParameters.ExcludedSystems, ifcFamilyBuildingProvider, instanceRuleRegistry, errors, command.ProgressReporter);
        var instancesSuitedForDifferentRules = instanceRuleRegistry.GetProductsWithInstancesMatchingDifferentRules();

        // Only fatal when a profile was chosen: with no profile, products whose instances match
        // different rules are still exported successfully.
        if (ifcExportProfileSettings.HasValue && instancesSuitedForDifferentRules.Count > 0)
        {
            output = null;
            var errorMessage = _instanceRuleMessageCreator.CreateProductsWithInstancesMatchingDifferentRulesMessage(instancesSuitedForDifferentRules, ifcExportProfileSettings.Value.Profile);
            errors.Add(errorMessage);
            errorMessages = errors.GetAll();

            return false;
        }
        
        output = dataTransferObject;
        // On success errorMessages is null, so non-fatal messages in the collector are not
        // returned through this out parameter.
        errorMessages = null;

        return true;
    }
    
    private IfcProjectDataTransferObject ExportProduct(IRepositoryReadAccess readAccess, IReadOnlyProduct product,
        IfcVersion ifcVersion, ConstantSet<InstanceId> instancesToExclude, ConstantSet<InstanceId> excludedSystems,
        IFamilyBuildingProvider familyBuildingProvider,
        InstanceClassTranslationRuleRegistry instanceRuleRegistry, IErrorsCollector ifcErrorsCollector, IIfcExportProgressReporter progressReporter)
    {
        // The project GUID is derived from the product id and passed to the builder in its base64
        // string form.
        var ifcProjectGuid = IfcGuid.CreateFromProductId(product.Id);
        var builder = new IfcProjectDataTransferObjectBuilder(new StringIfcGuid(ifcProjectGuid.ToBase64String()), ifcVersion, ifcErrorsCollector);
        var productUntypedId = product.Id.AsUntyped();
        
        // The total reported is the count of all nested instances, while progress ticks below are
        // reported only for top-level instances.
        progressReporter.OnExportStarted(product.NestedInstances.Count());
        
        // Spatial containers are written to the builder before any instance; the returned
        // classifier supplies the root affiliation and is shared with the export context.
        var clssifier = IfcExportSpatialStructure.CreateAndWriteContainers(product, builder);

        if (clssifier.HasMergedNestings)
        {
            ifcErrorsCollector.Add(Resources.Strings.ConstructionsMergedIntoOuterOnExport);
        }
        
        // A new mesh cache and product-to-object-type dictionary are shared by every instance
        // visited in this export.
        var ifcExportContext = new IfcExportContext(readAccess, builder, new IfcExportGraphicMeshCache(),
            new Dictionary<IReadOnlyProduct, BuiltObjectType>(), familyBuildingProvider, ifcErrorsCollector,
            instancesToExclude, excludedSystems, instanceRuleRegistry, clssifier);

        // Root state: identity transform, the product's untyped id as parent, and the classifier's
        // root affiliation context.
        var context = new IfcExportTraverserContext(TransformationMatrix.Identity, productUntypedId, null,
            clssifier.RootAffiliationContext, null);

        // Compositions that are not product instances forward the parent context unchanged and
        // continue into children; product instances go to the exporter, whose return value decides
        // whether and how traversal descends.
        _productTraverser.PreorderTraversal(product, context, traverseFlowController: new((composition, parentContext, builder) =>
        {
            if (composition is not IReadOnlyProductInstance productInstance)
            {
                return builder.SetAdditionalDataToCurrentAndVisitNestedNodes(parentContext);
            }

            if (IsTopLevelInstance(productInstance))
            {
                progressReporter.OnTopLevelInstanceProcessed(productInstance.GetProductInstanceName());
            }

            return _concurrentProductInstanceIfcExporter.Export(productInstance, builder, parentContext,
                ifcExportContext);
        }));

        // Instances matching more than one rule only add a message; both branches return the same
        // transfer object.
        var rules = instanceRuleRegistry.GetInstancesMatchingMultipleRules();

        if (rules.Count > 0)
        {
            var errorMessage = _instanceRuleMessageCreator.CreateInstancesMatchingMultipleRulesMessage(rules);
            ifcErrorsCollector.Add(errorMessage);

            return builder.ToTransferObject(_propertiesDeltaBuilder);
        }

        return builder.ToTransferObject(_propertiesDeltaBuilder);
    }

    /// <summary>
    /// An instance id with an empty context is treated as directly under the product, not nested
    /// inside another instance.
    /// </summary>
    private static bool IsTopLevelInstance(IReadOnlyProductInstance productInstance)
    {
        return productInstance.Id.IsContextEmpty;
    }
}
