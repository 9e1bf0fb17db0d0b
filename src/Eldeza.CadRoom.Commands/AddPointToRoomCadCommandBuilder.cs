/*
 * Offers the "add point to room" context-menu entry only when the selection resolves to a single
 * product-instance view representation that contains a room drawable family. The entry carries the
 * same id under which the add-point CAD command is registered, so choosing it runs that command.
 */
using System.Collections.Generic;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadRoom.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadRoom.Commands;

[MenuCommandBuilder]
internal sealed class AddPointToRoomCadCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    public override string Name => "AddPointToRoomCadCommandBuilder";

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(
        SelectedCadObjectsCollection objects)
    {
        if (Support(objects))
        {
            // This id must match the registration string of AddPointToRoomCadCommand.
            yield return new MenuCommand("ELDEZA_ADDPOINTTOROOM", Strings.AddPointToRoom);
        }
    }

    private bool Support(SelectedCadObjectsCollection objects)
    {
        // No entry is offered when the selected objects don't yield exactly one such
        // representation.
        if (!ViewRepresentationProvider.TryGetSingleViewRepresentation<ProductInstanceViewRepresentation>(
                objects.CadDbObjects,
                out var viewRepresentation))
        {
            return false;
        }

        return viewRepresentation.ContainsDrawableFamily<IRoom>();
    }
}
