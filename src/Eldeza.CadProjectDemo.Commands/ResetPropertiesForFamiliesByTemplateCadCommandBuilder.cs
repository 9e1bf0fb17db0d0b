/*
 * Adds the properties-reset context-menu entry, which issues
 * ELDEZA_RESET_OPTION_PROPERTIES_TO_TEMPLATED. The entry appears only when every selected
 * top-level CAD object is a templated family view representation of the leader-template kind.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.CadInterop.Objects;

using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadProjectDemo.Commands;

[MenuCommandBuilder]
internal sealed class ResetPropertiesForFamiliesByTemplateCadCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    public override string Name => "ResetPropertiesForFamiliesByTemplateCadCommandBuilder";

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal( SelectedCadObjectsCollection objects )
    {
        // Enumerable.All is true for an empty collection, so an empty CadDbObjects passes. One
        // non-matching object in a mixed selection hides the entry.
        if ( objects.CadDbObjects.All( selectionItem => IsFamilyByTemplate( selectionItem ) ) )
        {
            yield return
                new MenuCommand
                (
                    commandName:            "ELDEZA_RESET_OPTION_PROPERTIES_TO_TEMPLATED",
                    label:                  Editor.Basic.Events.Resources.Strings.ResetSettingsToTemplated
                );
        }
    }

    /// <summary>
    /// Despite the general name, this accepts only the ByLeaderTemplate kind. Families placed by
    /// view template return false here and belong to the position builder instead.
    /// </summary>
    private static bool IsFamilyByTemplate( ICadDbObject cadDbObject )
    {
        return ViewRepresentationProvider.IsTemplatedFamilyViewRepresentation( cadDbObject, FamilyByTemplateKind.ByLeaderTemplate );
    }
}
