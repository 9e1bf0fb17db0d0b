/*
 * Replaces the table template and marker cells stored on a stamp template product while handling
 * SetStampTableTemplateCommand. The base handler calls TryExecute with repository write access
 * under the SettingTableTemplate transaction description. TryExecute checks that the product
 * exists and carries stamp template families. It then deletes the old template and marker cell
 * families and writes the new ones. Each new marker cell is linked to the family id returned for
 * the freshly written template.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.Editor.Basic.Reactors.Tables;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;
using CommandResources = Eldeza.RepositoryCommands.Base.Resources.Strings;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>
/// Handles concurrent commands that replace the table template and marker cells of an existing stamp template.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSetStampTableTemplateCommandHandler : ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, SetStampTableTemplateCommand>
{
    public ConcurrentSetStampTableTemplateCommandHandler(
        IConcurrentRepository repository)
        : base(repository, TransactionDescription.SettingTableTemplate)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
    }

    protected override bool TryExecute(
        SetStampTableTemplateCommand command,
        RepositoryWriteAccess writeAccess,
        out EmptyOutput output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command);

        output = default;
        errorMessages = null;

        // The product is looked up by the stamp template id. If it is missing, the method returns
        // one error message and writes nothing.
        if (!writeAccess.TryGetProduct(command.StampTemplateId, out var templateProduct))
        {
            errorMessages = [CommandResources.CannotAccessProduct];
            return false;
        }

        // Rejects products without IStampTemplate predefined families, so template data is written
        // only onto stamp templates.
        if (!templateProduct.ContainsPredefinedFamilies<IStampTemplate>())
        {
            errorMessages = [Resources.Strings.ProductIsNotStampTemplate];
            return false;
        }

        // The old template and cells are removed before anything is written, so the product ends
        // up holding only the new set. The old marker cells go too, because they store the old
        // template id.
        TableTemplateFamilies.Remove(templateProduct);
        RemoveMarkerCells(templateProduct);

        // Write returns the family id of the new template, and WriteMarkerCells stores that id as
        // each cell's TemplateId.
        var tableTemplateId = TableTemplateFamilies.Write(templateProduct, command.Template);
        WriteMarkerCells(templateProduct, tableTemplateId, command.MarkerCells);

        return true;
    }

    private static void RemoveMarkerCells(IProduct product)
    {
        // ToList copies the facades first, so the loop does not enumerate the product's families
        // while it removes them.
        foreach (var markerCell in product.GetPredefinedFacades<IStampTemplateMarkerCell>().ToList())
        {
            product.TryRemoveFamily(markerCell.FamilyId.DataObjectId);
        }
    }

    private static void WriteMarkerCells(IProduct product, FamilyId templateId, ConstantList<StampTemplateMarkerCell> markerCells)
    {
        foreach (var markerCell in markerCells)
        {
            // Adds one predefined family per cell, holding its section, row within section, column
            // and marker number. An empty list leaves the template with no marker cells.
            product.AddPredefinedFamily<IStampTemplateMarkerCell>().EditableFacade()
                .SetProperty(family => family.TemplateId, templateId)
                .SetProperty(family => family.SectionIndex, markerCell.Address.SectionIndex)
                .SetProperty(family => family.RowIndexWithinSection, markerCell.Address.RowIndexWithinSection)
                .SetProperty(family => family.ColumnIndex, markerCell.Address.ColumnIndex)
                .SetProperty(family => family.MarkerNumber, markerCell.MarkerNumber);
        }
    }
}
