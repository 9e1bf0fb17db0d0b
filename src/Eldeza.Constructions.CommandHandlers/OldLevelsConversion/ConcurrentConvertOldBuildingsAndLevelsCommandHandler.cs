/*
 * Converts products that contain old buildings or levels inside one repository write access, with
 * TryExecute reached through the base handler. The products are selected first, and then one of
 * two paths is chosen. If the command names no new top constructions and no supplemented existing
 * ones, only reference rewriting and cleanup run. Otherwise converted constructions are created,
 * instances are mapped onto them, references are rewritten, custom options are transferred, and
 * replaced instances are removed. One ConversionSummary and one OldOrNewConstructionKindCache are
 * passed through every step, so messages and kind lookups build up across the whole run.
 */
namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands.OldLevelsConversion;
using Eldeza.Constructions.OldLevelsConversion;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Reactors.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentConvertOldBuildingsAndLevelsCommandHandler :
    ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, ConvertOldBuildingsAndLevelsCommand>
{
    private readonly IConcurrentDwgViewCreator _viewCreator;
    private readonly IConcurrentFamilyFacadeFieldIdProvider _fieldIdProvider;
    private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;
    private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;
    private readonly OldBuildingAndLevelFieldReplacements _fieldReplacements;

    public ConcurrentConvertOldBuildingsAndLevelsCommandHandler(
        IConcurrentRepository concurrentRepository, IConcurrentDwgViewCreator viewCreator,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider, IConcurrentFamilyFacadeSchema familyFacadeSchema,
        IConcurrentBackwardReferenceProvider backwardReferenceProvider) : base(concurrentRepository,
        new TransactionInfo(TransactionDescription.ConvertPredefinedBuildingAndLevelsToSupplemented,
            TransactionMode.ModifyingEvenIfEmpty))
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
        Guard.ThrowIf.Argument.IsNull(viewCreator, nameof(viewCreator));
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
        Guard.ThrowIf.Argument.IsNull(backwardReferenceProvider, nameof(backwardReferenceProvider));

        _viewCreator = viewCreator;
        _fieldIdProvider = fieldIdProvider;
        _familyFacadeSchema = familyFacadeSchema;
        _backwardReferenceProvider = backwardReferenceProvider;
        // The replacements depend only on the schema and the field id provider. They are built
        // once here and shared by the reference rewriter and the options transfer for every
        // command this handler runs.
        _fieldReplacements = new OldBuildingAndLevelFieldReplacements(familyFacadeSchema, fieldIdProvider);
    }

    protected override bool TryExecute(ConvertOldBuildingsAndLevelsCommand command, RepositoryWriteAccess writeAccess,
        out EmptyOutput output, [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        // The output is assigned before either return, so the out parameter is set on the failure
        // path too.
        output = new();

        var summary = new ConversionSummary();
        var productKinds = new OldOrNewConstructionKindCache();
        // The product list is built once, before anything is rewritten. Every later step works on
        // the same selection, even after earlier steps have changed those products.
        var productIds = SelectProductsContainingOldBuildingsOrLevels(writeAccess, productKinds).ToReadOnly();

        // Example: zero new top constructions and zero supplemented constructions take the
        // cleanup-only path; a count of one in either takes the full conversion.
        if (command.NewTopConstructions.Count == 0 && command.SupplementedExistingConstructions.Count == 0)
        {
            ExecuteCleanupOnly(writeAccess, productIds, productKinds, summary);
        }
        else
        {
            if (!TryExecuteConversion(command, writeAccess, productIds, productKinds, summary, out var errorDescription))
            {
                // The single error description from conversion becomes the only message, and
                // returning false marks the whole run as failed.
                errorMessages = new[] { errorDescription };
                return false;
            }
        }

        // A successful run can still return messages: errorMessages holds the summary lines when
        // there are any, and is null otherwise.
        errorMessages = summary.TryDescribe(out var summaryLines) ? summaryLines : null;
        return true;
    }

    private void ExecuteCleanupOnly(RepositoryWriteAccess writeAccess,
        ReadOnlyList<IProduct> productsContainingOldBuildingsOrLevels, OldOrNewConstructionKindCache productKinds,
        ConversionSummary summary)
    {
        // With no converted constructions and no instances reported as not aligned, rewriting has
        // no new construction to bind references to.
        var constructions = ConvertedConstructions.Empty(productKinds);
        var hostConstructionsOfInstancesReportedAsInvalid = ConstantSet<ProductInstanceId>.Empty;

        var formulas = RewriteReferencesToOldBuildingsAndLevels(writeAccess, constructions,
            hostConstructionsOfInstancesReportedAsInvalid, productKinds, summary,
            out _ /* irrelevant in cleanup */);

        // Option values are rewritten only after the reference rewrite, because the formulas
        // object comes from that step.
        formulas.RewriteValuesReferringToOldOptions();

        OldBuildingsAndLevelsCleanup.ReportNotReplacedInstancesAndDeprecateNotInsertedProducts(writeAccess,
            productsContainingOldBuildingsOrLevels, productKinds, summary);
    }

    private bool TryExecuteConversion(ConvertOldBuildingsAndLevelsCommand command, RepositoryWriteAccess writeAccess,
        ReadOnlyList<IProduct> productsContainingOldBuildingsOrLevels, OldOrNewConstructionKindCache productKinds,
        ConversionSummary summary, [MaybeNullWhen(true)] out string errorDescription)
    {
        // The same cache is filled while constructions are created and read again by the insertion
        // mappings, so root construction lookups are shared.
        var rootConstructionProducts = new RootConstructionProductCache();

        if (!ConvertedConstructionsCreator.TryCreate(writeAccess, _viewCreator, _backwardReferenceProvider, productKinds,
                rootConstructionProducts, command, out var constructions, out errorDescription))
        {
            return false;
        }

        // The ids of instances reported here as not aligned are passed on to the bindings, so
        // those instances are handled separately during rewriting.
        var instancesReportedAsNotAligned = ConversionInsertionMappings.MapAlignedAndReportNotAlignedInstances(
            productsContainingOldBuildingsOrLevels, constructions, rootConstructionProducts, summary);

        var formulas = RewriteReferencesToOldBuildingsAndLevels(writeAccess, constructions,
            instancesReportedAsNotAligned, productKinds, summary, out var existingFieldsWithInsertionValues);

        // The transient family id for additional new level parameters is passed to the options
        // transfer as the root entry field above existing levels.
        var rootEntryAboveExistingLevelsInstanceFieldId = _familyFacadeSchema.GetPredefinedTransientFamilyId<
            Eldeza.ModelsRepository.BasicData.Constructions.IAdditionalNewLevelParameters>();

        OldBuildingAndLevelCustomOptions.TransferToConstructions(constructions, _fieldReplacements,
            rootEntryAboveExistingLevelsInstanceFieldId, existingFieldsWithInsertionValues, summary);

        // Rewriting values that refer to old options has to wait until custom options have been
        // transferred into the constructions.
        formulas.RewriteValuesReferringToOldOptions();

        NotTransferredOldBuildingAndLevelOptions.Report(constructions, summary);

        // Replaced instances are removed last, once every reference to them has been rewritten and
        // every option has been reported or transferred.
        OldBuildingsAndLevelsCleanup.RemoveReplacedInstances(writeAccess, productsContainingOldBuildingsOrLevels,
            constructions, productKinds, summary);

        return true;
    }

    private OldBuildingAndLevelFormulas RewriteReferencesToOldBuildingsAndLevels(RepositoryWriteAccess writeAccess,
        ConvertedConstructions constructions, ConstantSet<ProductInstanceId> instancesReportedAsNotAligned,
        OldOrNewConstructionKindCache productKinds, ConversionSummary summary,
        out ExistingLevelFieldsWithInsertionValues existingLevelFieldsWithInsertionValues)
    {
        var bindings = new OldBuildingAndLevelBindings(constructions, instancesReportedAsNotAligned,
            _fieldIdProvider, summary);

        // This is filled by the rewriter from the insertions of existing levels. The cleanup path
        // discards it, while the conversion path hands it to the options transfer.
        existingLevelFieldsWithInsertionValues = new(constructions.InsertionsOfExistingLevels);

        var formulas = OldBuildingAndLevelReferencesRewriter.RewriteAndPassInstanceValues(writeAccess,
            _fieldReplacements, productKinds, _familyFacadeSchema, _fieldIdProvider, constructions,
            bindings, existingLevelFieldsWithInsertionValues, summary);

        // Current levels and buildings are replaced only after the rewriter has used the bindings
        // to pass instance values.
        bindings.ReplaceCurrentLevelsAndBuildings();

        return formulas;
    }

    /// <summary>
    /// The selection runs on read-only products, and each selected product is then fetched again by
    /// id through the write access so that later steps can modify it. The list capacity is set to
    /// the selection count.
    /// </summary>
    private static List<IProduct> SelectProductsContainingOldBuildingsOrLevels(RepositoryWriteAccess writeAccess,
        OldOrNewConstructionKindCache productKinds)
    {
        var productsContainingOldBuildingsOrLevels = ProductsForConversion
            .Select(writeAccess.ReadAccess.GetProducts().ToReadOnly(), productKinds).ContainingOldBuildingsOrLevels;

        var productIds = new List<IProduct>(productsContainingOldBuildingsOrLevels.Count);

        foreach (var product in productsContainingOldBuildingsOrLevels)
        {
            productIds.Add(writeAccess.GetProduct(product.Id));
        }

        return productIds;
    }
}
