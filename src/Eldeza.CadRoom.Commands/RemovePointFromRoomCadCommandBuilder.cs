/*
 * Adds a "remove point from room" context-menu entry only when the selection resolves to one
 * product view that contains a room family. Choosing it runs the command registered under the same
 * name.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadRoom.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadRoom.Commands;

[MenuCommandBuilder]
internal sealed class RemovePointFromRoomCadCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    public override string Name => nameof(RemovePointFromRoomCadCommandBuilder);

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(SelectedCadObjectsCollection objects)
    {
        if (Support(objects))
            yield return new MenuCommand("ELDEZA_REMOVEPOINTFROMROOM", Strings.RemovePointFromRoom);
    }

    /// <summary>
    /// Returns false when TryGetSingleViewRepresentation fails for the selected objects. Otherwise
    /// it returns whether that representation contains an IRoom family.
    /// </summary>
    private bool Support(SelectedCadObjectsCollection objects)
    {
        if (!ViewRepresentationProvider.TryGetSingleViewRepresentation(
            objects.CadDbObjects,
            out ProductInstanceViewRepresentation? room))
            return false;

        return room.ContainsDrawableFamily<IRoom>();
    }
}
