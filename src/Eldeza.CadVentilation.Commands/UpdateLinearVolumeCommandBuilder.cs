/*
 * Adds an "ELDEZA_UPDATE_LINEAR_VOLUME" entry to the context menu for top-level objects, but only
 * when the selection is exactly one linear volume space entity.
 */
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Ventilation.Commands.Resources;
using Prisarix.CadInterop.Objects;

namespace Eldeza.CadVentilation.Commands;

[MenuCommandBuilder]
internal sealed class UpdateLinearVolumeCommandBuilder : CommandBuilderForTopLevelObjectsOnly
{
    public override string Name => "UpdateLinearVolumeCommandBuilder";

    protected override IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(
        SelectedCadObjectsCollection objects)
    {
        if (Support(objects))
        {
            yield return new MenuCommand("ELDEZA_UPDATE_LINEAR_VOLUME",
                Strings.UpdateLinearVolumeCommand);
        }
    }

    /// <summary>
    /// True only for a single selected SpaceRigidViewEntity whose mediator's view representation is
    /// a SpaceFamilyViewRepresentationBase&lt;ILinearVolume&gt;. For example, two selected objects
    /// give false, and so does a null mediator, because the is-pattern fails on null.
    /// </summary>
    private bool Support(SelectedCadObjectsCollection objects)
    {
        return objects.CadDbObjects.Count() == 1 && objects.CadDbObjects.First() is SpaceRigidViewEntity spaceRigidViewEntity &&
               spaceRigidViewEntity.RepresentationMediator?.ViewRepresentation is
               SpaceFamilyViewRepresentationBase<ILinearVolume>;
    }
}
