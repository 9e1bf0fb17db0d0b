/*
 * Adds the add-point and remove-point commands for view clip references to the context menu. They
 * are offered only when TryGetSingleViewRepresentation finds a ViewClipReferenceRepresentation
 * among the selected objects, and otherwise the sequence is empty.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;

using Prisarix.CadInterop.Objects;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences;

[MenuCommandBuilder]
internal sealed class ViewClipReferencePointsCadCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    public override string Name => nameof(ViewClipReferencePointsCadCommandBuilder);

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(SelectedCadObjectsCollection objects)
    {
        if (!ViewRepresentationProvider.TryGetSingleViewRepresentation<ViewClipReferenceRepresentation>(objects.CadDbObjects, out _))
            yield break;

        // These names must match the names registered on the CAD commands, as the remove name
        // matches RemovePointFromViewClipReferenceCadCommand. Neither entry passes any parameters.
        yield return new MenuCommand("ELDEZA_ADD_POINT_TO_VIEW_CLIP_REFERENCE", Strings.AddPointToViewClipReference, parameters: null);
        yield return new MenuCommand("ELDEZA_REMOVE_POINT_FROM_VIEW_CLIP_REFERENCE", Strings.RemovePointFromViewClipReference, parameters: null);
    }
}
