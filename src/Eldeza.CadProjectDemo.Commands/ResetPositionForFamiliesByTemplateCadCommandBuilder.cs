/*
 * Adds the position-reset context-menu entry, which issues
 * ELDEZA_RESET_OPTION_POSITION_TO_TEMPLATED. The entry appears only when every selected top-level
 * CAD object is a family view representation placed by view template.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.CadInterop.Objects;

using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.Editor.Basic.Events;
using Eldeza.ModelsRepository.BasicData;


namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class ResetPositionForFamiliesByTemplateCadCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    public override string Name => "ResetPositionForFamiliesByTemplateCadCommandBuilder";

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal( SelectedCadObjectsCollection objects )
    {
        // Enumerable.All is true for an empty collection, so an empty CadDbObjects passes this
        // check; a single non-matching object hides the entry.
        if ( objects.CadDbObjects.All( selectionItem => HasResettablePosition( selectionItem ) ) )
        {
            yield return
                new MenuCommand
                (
                    commandName:            "ELDEZA_RESET_OPTION_POSITION_TO_TEMPLATED",
                    label:                  Editor.Basic.Events.Resources.Strings.ResetPositionToTemplated
                );
        }
    }

    /// <summary>
    /// Checks for the ByViewTemplate kind, the same kind the command's selector picks.
    /// </summary>
    private static bool HasResettablePosition( ICadDbObject cadDbObject )
    {
        return ViewRepresentationProvider.IsTemplatedFamilyViewRepresentation( cadDbObject, FamilyByTemplateKind.ByViewTemplate );
    }
}
