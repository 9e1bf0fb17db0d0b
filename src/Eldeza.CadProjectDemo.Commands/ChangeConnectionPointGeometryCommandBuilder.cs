/*
 * Adds one context-menu entry with a localized label that runs the connection-point geometry
 * change command.
 */
using Eldeza.CadContextMenu.Attributes;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class ChangeConnectionPointGeometryCommandBuilder : ConnectionPointCommandBuilder
{
    public override string Name => nameof(ChangeConnectionPointGeometryCommandBuilder);

    protected override IEnumerable<CadContextMenu.MenuCommand> GetContextMenuCommandsInternal()
    {
        // The command name must match the name registered on
        // ChangeConnectionPointGeometryCadCommand for the entry to run it.
        yield return new CadContextMenu.MenuCommand("ELDEZA_CHANGE_CONNECTION_POINT_GEOMETRY", Strings.ChangeConnectionPointGeometryCommand, null, null);
    }
}
