/*
 * Imports an IFC model into a destination product within a repository transaction. It creates or
 * updates the aggregating products that hold the model structure, then, when possible, places an
 * instance of the first one into the destination. Non-model destinations are refused outright. The
 * aggregating product's IFC project id becomes the output even when no insertion follows. A target
 * is needed only if the aggregating product has construction instances, and every validator must
 * accept the insertion. When insertion is skipped, success is still returned, with a not-inserted
 * notice appended to the messages.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Import.Commands;
using Eldeza.Import.CommandHandlers.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.Product;
using Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;
using Eldeza.Functional;
using Eldeza.Constructions;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Import.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCreateProductForIfcModelCommandHandler : ConcurrentRollbackOnFailureProductCommandHandler<ImportedIfcProjectId, CreateProductFromIfcModelCommand>
{
    private readonly IConcurrentIfcModelStructureToRepositoryApplier _ifcModelStructureToRepositoryApplier;
    private readonly IReadOnlyList<IProductInsertionValidator> _insertionValidators;
    private readonly IReadOnlyList<IInsertedProductInstanceModifier> _insertedInstanceModifiers;

    public ConcurrentCreateProductForIfcModelCommandHandler(
        IConcurrentRepository concurrentRepository,
        IConcurrentIfcModelStructureToRepositoryApplier ifcModelStructureToRepositoryApplier,
        IReadOnlyList<IProductInsertionValidator> insertionValidators,
        IReadOnlyList<IInsertedProductInstanceModifier> insertedInstanceModifiers)
        : base(concurrentRepository, new TransactionInfo(TransactionDescription.CreateProductForIfcModelCommandHandler, TransactionMode.Default))
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository);
        Guard.ThrowIf.Argument.IsNull(ifcModelStructureToRepositoryApplier);
        Guard.ThrowIf.Argument.IsNull(insertionValidators);
        Guard.ThrowIf.Argument.IsNull(insertedInstanceModifiers);
            
        _ifcModelStructureToRepositoryApplier = ifcModelStructureToRepositoryApplier;
        _insertionValidators = insertionValidators;
        _insertedInstanceModifiers = insertedInstanceModifiers;
    }

    protected override bool TryExecute(IProduct product, CreateProductFromIfcModelCommand command, RepositoryWriteAccess writeAccess, out ImportedIfcProjectId importedIfcProjectId, out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(product);

        // Set up front so the early failure returns still assign the out parameter.
        importedIfcProjectId = default;

        if(product.ContainsPredefinedFamilies<INonModelProduct>())
        {
            errorMessages = new[] { Strings.NonModelProductDoesNotSupportImportFromIFC };
            return false;
        }

        // On failure, errorMessages is whatever the applier reported.
        if(!_ifcModelStructureToRepositoryApplier.UpdateOrCreateAggregatingProducts(command.ImportIfcModelInfo, writeAccess, command.IfcModelConstructionRootSource, out errorMessages, out var processedAggregatingProducts))
            return false;

        // Only the first processed aggregating product is used, and indexing [0] requires the
        // applier to return at least one on success.
        var aggregatingProduct = processedAggregatingProducts[0];
        importedIfcProjectId = aggregatingProduct.GetPredefinedFamilyOrThrow<IIfcModelAggregatingProduct>().Facade().AggregatedIfcProjectId;

        // False only when the aggregating product has construction instances and no target was
        // given. The import stays, the notice is appended and the result is success.
        if(!TrySelectInsertionDetails(aggregatingProduct, command.InsertionTarget, out var insertionDetailsOrNull))
        {
            errorMessages = errorMessages.Append(DescribeNotInsertedWithoutTarget(product)).ToList();
            return true;
        }

        // A refusal is fatal only when the aggregating product has no construction instances.
        // Otherwise the import stands and the refusal is appended as a not-inserted notice.
        if(!CanInsertIntoDestination(product, aggregatingProduct, insertionDetailsOrNull, out var refusal))
        {
            if(!ConstructionNavigation.ContainsConstructionInstances(aggregatingProduct.AsReadOnly()))
            {
                errorMessages = new[] { refusal };
                return false;
            }

            errorMessages = errorMessages.Append(Strings.ModelNotInserted(refusal)).ToList();
            return true;
        }

        InsertIntoDestination(product, aggregatingProduct, insertionDetailsOrNull);
        return true;
    }

    /// <summary>
    /// Picks the reason from the destination, checked in this order: several root constructions
    /// first, then existing construction instances (no host construction), else no construction
    /// tree.
    /// </summary>
    private static string DescribeNotInsertedWithoutTarget(IProduct destination)
    {
        var destinationProductWithoutInstances = destination.AsReadOnly();
        if(destinationProductWithoutInstances.HasSeveralRootConstructions())
            return Strings.ModelNotInserted(Strings.ModelNotInsertedReasonSeveralRootConstructions);
        return ConstructionNavigation.ContainsConstructionInstances(destinationProductWithoutInstances)
            ? Strings.ModelNotInserted(Strings.ModelNotInsertedReasonNoHostConstruction)
            : Strings.ModelNotInserted(Strings.ModelNotInsertedReasonNoConstructionTree);
    }

    /// <summary>
    /// With no construction instances, no target is needed and the details are Empty, even if a
    /// target was passed. With instances, a missing target gives false, and a present one is
    /// wrapped as a construction insertion target.
    /// </summary>
    private static bool TrySelectInsertionDetails(IProduct aggregatingProduct, Optional<ProductInstanceId> insertionTarget, [MaybeNullWhen(false)] out InsertionDetails insertionDetails)
    {
        if(!ConstructionNavigation.ContainsConstructionInstances(aggregatingProduct.AsReadOnly()))
        {
            insertionDetails = InsertionDetails.Empty;
            return true;
        }

        if(!insertionTarget.HasValue)
        {
            insertionDetails = null;
            return false;
        }

        insertionDetails = InsertionDetails.Empty.With(new ConstructionInsertionTarget(insertionTarget.Value));
        return true;
    }

    private bool CanInsertIntoDestination(IProduct destination, IProduct aggregatingProduct, InsertionDetails insertionDetails, [MaybeNullWhen(true)] out string refusal)
    {
        // Stops at the first validator that refuses, and its message becomes the refusal. An empty
        // validator list accepts.
        foreach(var validator in _insertionValidators.ToReadOnly())
        {
            if(!validator.CanAddProduct(destination.AsReadOnly(), aggregatingProduct.AsReadOnly(), out refusal))
                return false;
        }

        refusal = null;
        return true;
    }

    private void InsertIntoDestination(IProduct destination, IProduct aggregatingProduct, InsertionDetails insertionDetails)
    {
        // The instance is created first. Modifiers then run in list order on it, each getting the
        // destination and the same insertion details.
        var insertedInstance = destination.NewProductInstance(aggregatingProduct);
        foreach(var modifier in _insertedInstanceModifiers.ToReadOnly())
            modifier.Modify(destination, insertedInstance, insertionDetails);
    }
}
