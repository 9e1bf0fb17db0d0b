/*
 * Context-menu builder for top-level CAD objects that offers two commands, opening the clip source
 * view and selecting it in the project manager. They appear only when the selection resolves to a
 * single view clip reference representation.
 */
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences;

[MenuCommandBuilder]
internal sealed class ClipSourceViewNavigationCadCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    // Properties -----------------------------

    public override string Name => nameof(ClipSourceViewNavigationCadCommandBuilder);

    // Methods --------------------------------

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(
        SelectedCadObjectsCollection objects)
    {
        // Only the presence of a single clip reference matters here, so the representation is
        // discarded. Otherwise no commands are yielded.
        if (!ViewRepresentationProvider.TryGetSingleViewRepresentation(
                objects.CadDbObjects,
                out ViewClipReferenceRepresentation? _))
        {
            yield break;
        }

        // The first argument is the CAD command name; it matches the name in the command attribute
        // of OpenClipSourceViewCadCommand.
        yield return new MenuCommand(
            "ELDEZA_OPEN_CLIP_SOURCE_VIEW",
            Strings.OpenClipSourceView);

        yield return new MenuCommand(
            "ELDEZA_SELECT_CLIP_SOURCE_VIEW_IN_PROJECT_MANAGER",
            Strings.SelectClipSourceView);
    }
}
