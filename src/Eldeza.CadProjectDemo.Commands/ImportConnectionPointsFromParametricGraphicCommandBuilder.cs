/*
 * Offers the connection point import command in the context menu for top-level objects. It appears
 * only when the selection resolves to a single product instance view representation with a nested
 * parametric graphic. The command checks similar conditions again before it runs.
 */
using System.Collections.Generic;
using Eldeza.CadViewDocuments;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class ImportConnectionPointsFromParametricGraphicCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    public override string Name => nameof(ImportConnectionPointsFromParametricGraphicCommandBuilder);

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(SelectedCadObjectsCollection objects)
    {
        if (Support(objects))
        {
            // This name must match the one registered on
            // ImportConnectionPointsFromParametricGraphicCadCommand.
            yield return new MenuCommand("ELDEZA_IMPORT_CONNECTION_POINTS_FROM_PARAMETRIC_GRAPHIC", Strings.ImportConnectionPointsFromParametricGraphic);
        }
    }

    private bool Support(SelectedCadObjectsCollection objects)
    {
        if (!ViewRepresentationProvider.TryGetSingleViewRepresentation<ProductInstanceViewRepresentation>(objects.CadDbObjects, out var representation))
        {
            return false;
        }

        return representation.HasNestedViewRepresentation<ParametricGraphicViewRepresentation>();
    }
}
