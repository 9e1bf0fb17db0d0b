/*
 * Applies a batch of cut layouts to tables placed in stamps. Each table id must resolve to an
 * ITableInStamp family owned by a product. Its owning view id then locates the documentation set
 * product. Stored values are compared with the layout so that only changed properties are written.
 * The old and new part counts decide which stamp part families receive defaults, are moved, or are
 * cleared. Tables that cannot be resolved are skipped, and TryExecute always returns true with no
 * error messages.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.FamiliesByTemplate;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.ServerUtils.Documentation;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>
/// Concurrent handler of <see cref="SetTableInStampLayoutsCommand"/>.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSetTableInStampLayoutsCommandHandler : ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, SetTableInStampLayoutsCommand>
{
    public ConcurrentSetTableInStampLayoutsCommandHandler(
        IConcurrentRepository repository)
        : base(repository, TransactionDescription.SetLayouts)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
    }

    protected override bool TryExecute(
        SetTableInStampLayoutsCommand command,
        RepositoryWriteAccess writeAccess,
        out EmptyOutput output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command);

        // An entry whose table cannot be resolved is skipped without an error, so one bad id does
        // not stop the remaining layouts.
        foreach (var (tableId, layout) in command.Layouts)
        {
            if (TryGetTableOnView(writeAccess, tableId, out var table, out var viewId))
            {
                WriteLayoutIfChanged(writeAccess, table, viewId, layout);
            }
        }

        output = default;
        errorMessages = null;

        return true;
    }

    /// <summary>
    /// Fails when the family is missing, is not assignable to ITableInStamp, has an owner kind
    /// other than Product, or has no owner. On failure viewId stays Empty.
    /// </summary>
    private static bool TryGetTableOnView(
        RepositoryWriteAccess writeAccess,
        FamilyId tableId,
        [MaybeNullWhen(false)] out IPredefinedFamily table,
        out ViewId viewId)
    {
        viewId = Eldeza.ModelsRepository.DataProvider.ViewId.Empty;

        if (!writeAccess.TryGetPredefinedFamily(tableId, out table)
            || !table.FamilyDescription.FamilyType.IsAssignableTo(typeof(ITableInStamp))
            || !table.TryGetFamilyOwnerKind(out var ownerKind)
            || (ownerKind != FamilyOwnerKind.Product)
            || !table.TryGetFamilyOwner(out var owner))
        {
            return false;
        }

        // The owner is treated as a product view, and its id gives both the view and, through
        // ModelId, the documentation set product.
        viewId = owner.AsProductView().Id;

        return true;
    }

    private static void WriteLayoutIfChanged(
        RepositoryWriteAccess writeAccess,
        IPredefinedFamily table,
        ViewId viewId,
        TableInStampCutLayout layout)
    {
        // Without the documentation set product, nothing in this layout is applied, including
        // OverflowsFrame and PartCount.
        if (!writeAccess.TryGetProduct(viewId.ModelId, out var documentationSet))
        {
            return;
        }

        var partPlacements = layout.PartPlacements.AsReadOnly();
        var targetCount = partPlacements.Count;
        var tableFacade = table.As<ITableInStamp>();

        if (tableFacade.OverflowsFrame != layout.OverflowsFrame)
        {
            table.AsTransientEditable<ITableInStamp>()
                .SetProperty(facade => facade.OverflowsFrame, layout.OverflowsFrame);
        }

        // This is read before PartCount is overwritten below, so it keeps the previous count that
        // the loop compares against.
        var storedCount = tableFacade.PartCount;
        if (storedCount != targetCount)
        {
            table.AsTransientEditable<ITableInStamp>()
                 .SetProperty(facade => facade.PartCount, targetCount);
        }

        // Part ids are produced up to the larger of the two counts so that surplus parts can be
        // cleared. For example, stored 3 and target 2 yields three ids, and index 2 is cleared.
        // Stored 2 and target 4 yields four ids: indices 2 and 3 get defaults, while 0 and 1 are
        // only checked for placement.
        var parts = StampPartId.OfTable(tableFacade.StampId, table.Id, Math.Max(targetCount, storedCount), viewId);

        for (var index = 0; index < parts.Count; index++)
        {
            // Part ids with no family in the repository are skipped silently.
            if (writeAccess.TryGetPredefinedFamily(parts[index].ToFamilyId(), out var part))
            {
                // Parts past the new count are cleared first. This check comes before the
                // stored-count check, so a shrinking layout never writes defaults.
                if (index >= targetCount)
                {
                    ClearPartDefaults(part);
                    continue;
                }

                // Parts that are new under this layout, between the old and new counts, receive
                // the full set of defaults.
                if (index >= storedCount)
                {
                    WritePartDefaults(part, partPlacements[index], documentationSet);
                    continue;
                }

                // Existing parts get their transformation rewritten only when IsPartInPlace
                // reports that the stored placement differs.
                if (!layout.IsPartInPlace(index, part.As<IStamp>()))
                {
                    part.AsTransientEditable<IStamp>()
                        .SetProperty(stamp => stamp.Transformation, partPlacements[index]);
                }
            }
        }
    }

    /// <summary>
    /// Makes all properties auto-unlockable before setting the Form6 title block, the placement and
    /// empty sheet and page overrides. Numbering formulas are then set from the documentation set.
    /// </summary>
    private static void WritePartDefaults(IPredefinedFamily part, TransformationMatrix placement, IProduct documentationSet)
    {
        part.MakeAllPropertiesAutoUnlockable();

        part.AsTransientEditable<IStamp>()
            .SetProperty(stamp => stamp.TitleBlockForm, StampTitleBlockForm.Form6)
            .SetProperty(stamp => stamp.Transformation, placement)
            .SetProperty(stamp => stamp.SheetNumberOverride, string.Empty)
            .SetProperty(stamp => stamp.PageNumberOverride, string.Empty)
            .SetNumberingFormulas(documentationSet);
    }

    /// <summary>
    /// Undoes the values written for new parts, and also clears SheetNumber and PageNumber, for
    /// parts beyond the new count.
    /// </summary>
    private static void ClearPartDefaults(IPredefinedFamily part)
    {
        part.AsTransientEditable<IStamp>()
            .ClearValue(stamp => stamp.TitleBlockForm)
            .ClearValue(stamp => stamp.Transformation)
            .ClearValue(stamp => stamp.SheetNumberOverride)
            .ClearValue(stamp => stamp.PageNumberOverride)
            .ClearValue(stamp => stamp.SheetNumber)
            .ClearValue(stamp => stamp.PageNumber);
    }
}
